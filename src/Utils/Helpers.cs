using UnityEngine;

namespace Utils
{
	public static class Helpers
	{
		/// <summary>
		/// The T in the scene, else a new object named after T, under parent, holding a new T.
		/// </summary>
		public static T InstantiateIfNotExists<T>( Transform parent ) where T : Component
		{
			T found = Object.FindObjectOfType<T>();
			if( found != null )
			{
				return found;
			}
			GameObject holder = new GameObject( typeof( T ).Name );
			holder.transform.SetParent( parent, false );
			return holder.AddComponent<T>();
		}
	}
}
