/*
 * Sends each message to the Unity console through Debug.Log.
 */
using UnityEngine;

namespace Utils
{
	public static class Trace
	{
		public static void Out( string message )
		{
			Debug.Log( message );
		}
	}
}
