// Stand-in for I2 Localization (I2.Loc): only the current language code, "en" until set.
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		public static string CurrentLanguageCode = "en";

		static LocalizationManager()
		{
			Host.Cleared += () => CurrentLanguageCode = "en";
		}
	}
}
