/*
 * Calls a method on an Android Java class through Unity's Android bridge when the object starts.
 */
using UnityEngine;

namespace Advertise
{
	public class Carambolla : MonoBehaviour
	{
		void Start ()
		{
			CallShareApp ();
		}

		public void CallShareApp()
		{
			AndroidJavaClass carambollaUnityPlugin = new AndroidJavaClass("org.carambolla.juicy.FruitActivity");
			carambollaUnityPlugin.Call ("makeACupOfJuice");
		}

	}

}
