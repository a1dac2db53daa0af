using System;
using System.Collections.Generic;
using System.Linq;
using Billing;
using UnityEngine;

namespace Store.Soomla {
  /// <summary>
  /// The game's store: counts of goods (the currency among them) are kept in PlayerPrefs, goods
  /// are bought with the currency and currency packs with money through the billing service. Its
  /// events go to the PlayMaker FSM on the object tagged "MainController".
  /// </summary>
  public class SoomlaShop : ShopRealization
  {
    const string countKey = "Store.Count.";
    const string vipKey = "Store.Vip";
    const string firstRunKey = "Store.FirstRun";

    /// <summary>
    /// Prices given by SetPrice, by id; other items keep their catalog price.
    /// </summary>
    Dictionary<string, double> prices = new Dictionary<string, double> ();

    void Start ()
    {
      if (!PlayerPrefs.HasKey (firstRunKey)) {
        PlayerPrefs.SetInt (firstRunKey, 1);
        Send (FirstRunEvent ());
      }
      Send (EveryTimeEvent ());
    }

    void Send (string fsmEvent)
    {
      GameObject.FindGameObjectWithTag ("MainController").GetComponent<PlayMakerFSM> ().SendEvent (fsmEvent);
    }

    void Save (GoodsItem item, int count)
    {
      PlayerPrefs.SetInt (countKey + item.id, count);
      if (item.id == Goods.CURRENCY.id) {
        Send (UpdateCurrencyEvent ());
      }
    }

    public override string UpdateCurrencyEvent ()
    {
      return "onCurrencyUpdate";
    }

    public override string InsufficientFundsEvent ()
    {
      return "onInsufficientFunds";
    }

    public override string FirstRunEvent ()
    {
      return "onFirstRun";
    }

    public override string EveryTimeEvent ()
    {
      return "onEveryTime";
    }

    public override GoodsItem[] Bought ()
    {
      return Array.FindAll (GoodsList (), item => Count (item) > 0);
    }

    public override GoodsItem[] Selling ()
    {
      return Goods.list.Concat (Goods.packs).ToArray ();
    }

    public override GoodsItem[] GoodsList ()
    {
      return new[] { Goods.CURRENCY }.Concat (Selling ()).ToArray ();
    }

    public override void Give (GoodsItem item, int quantity)
    {
      Save (item, Count (item) + quantity);
    }

    public override void Take (GoodsItem item, int quantity)
    {
      Save (item, Count (item) - quantity);
    }

    /// <summary>
    /// With initiate, only a count never saved before is set, so a default does not overwrite
    /// what the player has.
    /// </summary>
    public override void Set (GoodsItem item, int quantity, bool initiate)
    {
      if (initiate && PlayerPrefs.HasKey (countKey + item.id)) {
        return;
      }
      Save (item, quantity);
    }

    public override void SetPrice (GoodsItem item, double value)
    {
      prices[item.id] = value;
    }

    public override int Count (GoodsItem item)
    {
      return PlayerPrefs.GetInt (countKey + item.id);
    }

    public override double Price (GoodsItem item)
    {
      double price;
      return prices.TryGetValue (item.id, out price) ? price : item.price;
    }

    public override void Vip (bool vip)
    {
      PlayerPrefs.SetInt (vipKey, vip ? 1 : 0);
    }

    public override bool CanAfford (GoodsItem item)
    {
      return Balance () >= Price (item);
    }

    public override int Balance ()
    {
      return Count (Goods.CURRENCY);
    }

    public override void Buy (GoodsItem item)
    {
      Buy (item, null);
    }

    /// <summary>
    /// A currency pack is paid in money through the billing service and gives its quantity of
    /// currency once paid; any other item is paid in currency, or the insufficient funds event is
    /// sent. handler runs only after a purchase.
    /// </summary>
    public override void Buy (GoodsItem item, Action<GoodsItem> handler)
    {
      AnalyticsManager.BuyRequest (item.id);
      if (Goods.packs.Contains (item)) {
        BillingService.Purchase (item.id, Price (item), (paid, receipt, signature) => {
          if (paid) {
            Give (Goods.CURRENCY, item.quantity);
            AnalyticsManager.BuySuccess (item, "USD", Price (item), receipt, signature);
            if (handler != null) {
              handler (item);
            }
          }
        });
      } else if (CanAfford (item)) {
        Take (Goods.CURRENCY, (int)Price (item));
        Give (item, 1);
        AnalyticsManager.BuySuccess (item.id);
        if (handler != null) {
          handler (item);
        }
      } else {
        Send (InsufficientFundsEvent ());
      }
    }

    public override bool IsVip ()
    {
      return PlayerPrefs.GetInt (vipKey) == 1;
    }

    /// <summary>
    /// Each restored id that names goods not owned is given once.
    /// </summary>
    public override void Restore ()
    {
      BillingService.Restore (ids => {
        foreach (string id in ids) {
          GoodsItem item = Goods.Get (id);
          if (item != null && Count (item) == 0) {
            Give (item, 1);
          }
        }
      });
    }
  }
}
