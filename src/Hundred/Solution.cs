/*
 * Holds a solution text in two languages plus a price; Get returns ru when the current language
 * code is "ru" and en otherwise.
 */
using System;
using I2.Loc;

namespace Hundred
{
  [Serializable]
  public class Solution
  {
    public string en;
    public string ru;
    public int price;

    public string Get()
    {
      return LocalizationManager.CurrentLanguageCode == "ru" ? ru : en;
    }
  }
}
