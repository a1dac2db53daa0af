/*
 * Abstract store back end that Shop forwards to: it names the FSM events sent to the main
 * controller, keeps counts of goods (the currency among them) and prices, and buys goods. In
 * SoomlaShop, counts live in PlayerPrefs, goods are paid in currency and packs in money through
 * the billing service.
 */
using System;
using UnityEngine;

namespace Store {
  /// <summary>
  /// A store back end; Shop forwards every static call to the one on its object.
  /// </summary>
  public abstract class ShopRealization : MonoBehaviour
  {
    public abstract string UpdateCurrencyEvent ();

    public abstract string InsufficientFundsEvent ();

    public abstract string FirstRunEvent ();

    public abstract string EveryTimeEvent ();

    public abstract GoodsItem[] Bought ();

    public abstract GoodsItem[] Selling ();

    public abstract GoodsItem[] GoodsList ();

    public abstract void Give (GoodsItem item, int quantity);

    public abstract void Take (GoodsItem item, int quantity);

    /// <summary>
    /// In SoomlaShop, initiate leaves an already saved count alone.
    /// </summary>
    public abstract void Set (GoodsItem item, int quantity, bool initiate);

    public abstract void SetPrice (GoodsItem item, double value);

    public abstract int Count (GoodsItem item);

    public abstract double Price (GoodsItem item);

    public abstract void Vip (bool vip);

    public abstract bool CanAfford (GoodsItem item);

    public abstract int Balance ();

    public abstract void Buy (GoodsItem item);

    /// <summary>
    /// In SoomlaShop, handler runs only after a completed purchase; an unaffordable item sends
    /// InsufficientFundsEvent instead.
    /// </summary>
    public abstract void Buy (GoodsItem item, Action<GoodsItem> handler);

    public abstract bool IsVip ();

    public abstract void Restore ();
  }
}
