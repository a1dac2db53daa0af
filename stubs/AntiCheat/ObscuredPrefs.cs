// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes): values are
// kept through PlayerPrefs as they are; it obscures nothing and decodes nothing.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static int GetInt(string key, int defaultValue = 0)
		{
			return PlayerPrefs.GetInt( key, defaultValue );
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt( key, value );
		}
	}
}
