using System.Collections.Generic;
using System.Text.Json;
using I2.Loc;
using UnityEngine;

namespace Utils.Localizations
{
  public static class Localization
  {
    /// <summary>
    /// Resources/Localization: key -> language code -> text. Read once.
    /// </summary>
    private static Dictionary<string, Dictionary<string, string>> table;

    /// <summary>
    /// The text of key in the current language: "ru", else English. An unknown key comes back
    /// as itself.
    /// </summary>
    public static string Get(string key)
    {
      if (table == null)
      {
        table = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(Resources.Load<TextAsset>("Localization").text);
      }
      Dictionary<string, string> texts;
      if (!table.TryGetValue(key, out texts))
      {
        return key;
      }
      return texts[LocalizationManager.CurrentLanguageCode == "ru" ? "ru" : "en"];
    }
  }
}
