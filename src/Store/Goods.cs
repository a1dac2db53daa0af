using System.Collections.Generic;

namespace Store {
  /// <summary>
  /// The catalog: goods are priced in coins (the currency), packs in money and hold a quantity of
  /// coins.
  /// </summary>
  public static class Goods
  {
    public static readonly GoodsItem CURRENCY = new GoodsItem ("currency");

    /// <summary>
    /// The first three are hint, clue and solution, in that order: HundredHints turns the index
    /// into its bit.
    /// </summary>
    public static readonly List<GoodsItem> list = new List<GoodsItem> {
      new GoodsItem ("hint", 30),
      new GoodsItem ("clue", 60),
      new GoodsItem ("solution", 90)
    };

    public static readonly List<GoodsItem> packs = new List<GoodsItem> {
      new GoodsItem ("pack_currency_small", 0.99, 100),
      new GoodsItem ("pack_currency_medium", 2.99, 350),
      new GoodsItem ("pack_currency_large", 4.99, 700)
    };

    /// <summary>
    /// Null for an id not in list.
    /// </summary>
    public static GoodsItem Get (string id)
    {
      return list.Find (item => item.id == id);
    }

    /// <summary>
    /// Null for an id not in packs.
    /// </summary>
    public static GoodsItem CurrencyPack (string id)
    {
      return packs.Find (item => item.id == id);
    }
  }
}
