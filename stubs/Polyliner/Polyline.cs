// Stand-in for Polyliner: the Polyline behaviour that holds a line's nodes.
using System.Collections.Generic;
using UnityEngine;

namespace Polyliner
{
	public class Polyline : MonoBehaviour
	{
		public List<Vector3> nodes = new List<Vector3>();
	}
}
