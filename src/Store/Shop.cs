/*
 * Static facade that routes store queries and operations to a ShopRealization component on the
 * same GameObject as the scene's Shop. Instance finds that Shop once, caches it in a static field,
 * and runs Start itself if the realization is not yet fetched, so static calls work before Unity
 * calls Start. Each public method forwards its arguments unchanged and returns the realization's
 * result. The currency helpers pass Goods.CURRENCY as the item.
 */
using System;
using UnityEngine;

namespace Store {
  public class Shop : MonoBehaviour
  {
    ShopRealization realization;

    void Start ()
    {
      // If no realization component is attached, Start throws, so the shop cannot run without one.
      realization = GetComponent<ShopRealization> ();
      if (realization == null) {
        throw new System.Exception (
          "Shop realization should not be empty. Add component with realization to this object.");
      }
    }

    /// <summary>
    /// Filled on the first Instance call and reused afterward.
    /// </summary>
    static Shop shop;

    static Shop Instance ()
    {
      // The scene search runs only while the cache is empty.
      if (shop == null) {
        shop = UnityEngine.Object.FindObjectOfType<Shop> ();
      }
      if (shop == null) {
        throw new System.Exception (
          "Add or activate instance of Shop onto stage.");
      }

      // A static call may arrive before Unity has invoked Start, for example from another
      // component's Awake; calling Start here fills realization on demand, or throws if none is
      // attached.
      if (shop.realization == null) {
        shop.Start();
      }

      return shop;
    }

    public static string UpdateCurrencyEvent ()
    {
      return Instance ().realization.UpdateCurrencyEvent ();
    }

    public static string InsufficientFundsEvent ()
    {
      return Instance ().realization.InsufficientFundsEvent ();
    }

    public static string FirstRunEvent () {
      return Instance ().realization.FirstRunEvent ();
    }

    public static string EveryTimeEvent () {
      return Instance ().realization.EveryTimeEvent ();
    }

    public static GoodsItem[] Bought ()
    {
      return Instance ().realization.Bought();
    }

    public static GoodsItem[] Selling ()
    {
      return Instance ().realization.Selling();
    }

    public static GoodsItem[] GoodsList ()
    {
      return Instance ().realization.GoodsList();
    }

    public static void Give (GoodsItem item, int quantity)
    {
      Instance ().realization.Give(item, quantity);
    }

    public static void GiveCurrency (int quantity)
    {
      // Currency goes through the same Give and Take path as any other goods item.
      Instance().realization.Give (Goods.CURRENCY, quantity);
    }

    public static void TakeCurrency (int quantity)
    {
      Instance().realization.Take (Goods.CURRENCY, quantity);
    }

    public static void Take (GoodsItem item, int quantity)
    {
      Instance ().realization.Take(item, quantity);
    }

    /// <summary>
    /// The initiate flag is passed through unchanged.
    /// </summary>
    public static void Set (GoodsItem item, int quantity, bool initiate = false)
    {
      Instance ().realization.Set(item, quantity, initiate);
    }

    public static void SetPrice (GoodsItem item, double value)
    {
      Instance ().realization.SetPrice(item, value);
    }

    public static int Count (GoodsItem item)
    {
      return Instance ().realization.Count(item);
    }

    public static double Price (GoodsItem item)
    {
      return Instance ().realization.Price(item);
    }

    public static void SetVip (bool vip)
    {
      // Forwards to the realization's Vip method.
      Instance().realization.Vip (vip);
    }

    public static bool CanAfford(GoodsItem item) {
      return Instance().realization.CanAfford(item);
    }

    public static int Balance() {
      return Instance().realization.Balance();
    }

    public static void Buy (GoodsItem item)
    {
      Instance().realization.Buy(item);
    }

    public static void Buy (GoodsItem item, Action<GoodsItem> handler)
    {
      Instance().realization.Buy(item, handler);
    }

    public static bool IsVip() {
      return Instance().realization.IsVip();
    }

    public static void Restore() {
      Instance().realization.Restore();
    }
  }
}
