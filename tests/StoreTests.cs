/*
 * Exercises the shop layer against a scripted host, checking balance, item counts, prices, VIP
 * state, purchase UI and analytics. Every test starts from a cleared host. Scene builds a
 * "MainController" FSM that knows only the listed events, adds a Shop with an OpenIABShop beside
 * it, and runs one frame so the shop starts. Tests then call the static Shop API or the hint and
 * pack windows. They judge the result by the FSM's active state, Text contents, recorded
 * GameAnalytics events and the billing switch BillingService.Pays.
 */
using System;
using System.Linq;
using Billing;
using GameAnalyticsSDK;
using Hundred;
using Hundred.Windows;
using Store;
using Store.OIAB;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
    public StoreTests()
    {
        // xUnit builds a new instance per test, so this reset runs before each one and keeps
        // shops, FSMs and stored values from leaking between tests.
        Host.Reset();
    }

    /// <summary>
    /// Looked up by id each time; the assertions below rely on its price being 30.
    /// </summary>
    static GoodsItem Hint => Goods.Get("hint");

    static PlayMakerFSM Scene(params string[] events)
    {
        var f = Build.Fsm("MainController", events);
        Build.On<OpenIABShop>(Build.Add<Shop>().gameObject);
        // One frame lets the shop start and send its startup events. The FSM ends on the last of
        // them that it knows, so the default scene lands on "onEveryTime" and a scene knowing only
        // "onFirstRun" lands there.
        Host.Frame();
        return f;
    }

    static PlayMakerFSM Scene() => Scene("onCurrencyUpdate", "onInsufficientFunds", "onFirstRun", "onEveryTime");

    static Text[] Texts(int n) => Enumerable.Range(0, n).Select(i => Build.Ui<Text>()).ToArray();

    [Fact]
    public void ShopKeepsCountsBalancePricesAndVip()
    {
        var f = Scene();
        Assert.Equal("onEveryTime", f.Fsm.ActiveStateName);
        Shop.GiveCurrency(100);
        Shop.TakeCurrency(40);
        Assert.Equal(60, Shop.Balance());
        // Any change to the coin balance is expected to send "onCurrencyUpdate".
        Assert.Equal("onCurrencyUpdate", f.Fsm.ActiveStateName);
        var clue = Goods.Get("clue");
        Shop.Set(Hint, 2);
        // The flagged call leaves the hint at 2 yet sets clue to 3, so the flag writes a count
        // only where none was set before.
        Shop.Set(Hint, 5, true);
        Shop.Set(clue, 3, true);
        Assert.Equal(2, Shop.Count(Hint));
        Assert.Equal(3, Shop.Count(clue));
        // Bought lists currency first, then items in the order their counts were first set.
        Assert.Equal(new[] { "currency", "hint", "clue" }, Shop.Bought().Select(g => g.id));
        Shop.SetPrice(clue, 61);
        Assert.Equal(30, Shop.Price(Hint));
        // Clue now costs 61 against a balance of 60, so it is not affordable.
        Assert.False(Shop.CanAfford(clue));
        Assert.False(Shop.IsVip());
        Shop.SetVip(true);
        Assert.True(Shop.IsVip());
    }

    [Fact]
    public void ShopNeedsAnActiveShopWithARealization()
    {
        // Calls fail with no Shop at all and still fail when a Shop exists without its OpenIABShop
        // realization.
        Assert.Throws<Exception>(() => Shop.Balance());
        Build.Add<Shop>();
        Assert.Throws<Exception>(() => Shop.Balance());
    }

    [Fact]
    public void BuyingHintsTakesCoinsAndShowsTheirClues()
    {
        Build.Stage();
        var v = new HintVariant[3];
        for (var i = 0; i < 3; i++)
        {
            v[i] = Build.Add<HintVariant>("shop", new GameObject(), "icon", Build.Ui<Image>(), "clue", new GameObject(),
                "heading", Build.Ui<Text>(), "description", Build.Ui<Text>(), "price", Build.Ui<Text>(),
                "clueHeading", Build.Ui<Text>(), "solution", Build.Ui<Text>());
        }
        var h = Build.Add<HundredHints>("icons", new Sprite[3], "variants", v);
        Scene();
        // Variant 1's price text is filled during the scene's first frame.
        Assert.Equal("60", Host.Get<Text>(v[1], "price").text);
        Shop.GiveCurrency(200);
        h.BuyHint(0);
        h.BuyHint(2);
        // From 200 coins, buying variants 0 and 2 together takes 120 and leaves 80.
        Assert.Equal(80, Shop.Balance());
        Assert.Equal(1, Shop.Count(Hint));
        Assert.Equal("Hint", Host.Get<Text>(v[0], "clueHeading").text);
        Assert.Equal("hint 1-1", Host.Get<Text>(v[0], "solution").text);
        Assert.Equal("solution 1-1", Host.Get<Text>(v[2], "solution").text);
        // Variant 1 was not bought, so its shop panel stays shown and its clue panel stays hidden.
        Assert.False(Host.Get<GameObject>(v[1], "clue").activeSelf);
        Assert.True(Host.Get<GameObject>(v[1], "shop").activeSelf);
        Assert.Contains("HintFor:1_1:solution", GameAnalytics.Events);
    }

    [Fact]
    public void BuyingWithoutEnoughCoinsSendsInsufficientFunds()
    {
        var f = Scene();
        Shop.GiveCurrency(29);
        var ran = false;
        // With 29 coins against a price of 30, the purchase is refused: the balance and count are
        // unchanged, the callback never runs and the FSM receives "onInsufficientFunds".
        Shop.Buy(Hint, g => ran = true);
        Assert.Equal(29, Shop.Balance());
        Assert.Equal(0, Shop.Count(Hint));
        Assert.False(ran);
        Assert.Equal("onInsufficientFunds", f.Fsm.ActiveStateName);
    }

    [Fact]
    public void HundredShopShowsPacksAndGivesOnlyPaidOnes()
    {
        var s = Build.Add<HundredShop>("packs", new[] { "pack_currency_small", "pack_currency_medium" },
            "prices", Texts(2), "quantity", Texts(2));
        Scene();
        var p = Host.Get<Text[]>(s, "prices");
        var q = Host.Get<Text[]>(s, "quantity");
        Assert.Equal(new[] { "$0.99", "$2.99" }, p.Select(t => t.text));
        Assert.Equal(new[] { "x100", "x350" }, q.Select(t => t.text));
        // Until BillingService.Pays is set, a pack purchase grants nothing, and Restore finds
        // nothing to bring back either.
        s.Buy(1);
        Shop.Restore();
        Assert.Empty(Shop.Bought());
        BillingService.Pays = true;
        s.Buy(1);
        Assert.Equal(350, Shop.Balance());
    }

    [Fact]
    public void PauseAppsBuysTheLargePackReportingCents()
    {
        var pause = Build.Add<HundredPause>();
        Scene();
        // The price 0.29 is reported in the business event as 29 cents.
        Shop.SetPrice(Goods.CurrencyPack("pack_currency_large"), 0.29);
        BillingService.Pays = true;
        pause.Apps();
        Assert.Equal(700, Shop.Balance());
        Assert.Contains("Business:USD:29:buyable:pack_currency_large:default", GameAnalytics.Events);
    }

    [Fact]
    public void FirstRunEventArrivesOnlyOnce()
    {
        var f = Scene("onFirstRun");
        Assert.Equal("onFirstRun", f.Fsm.ActiveStateName);
        GameObject.Destroy(f.gameObject);
        GameObject.Destroy(GameObject.FindObjectOfType<Shop>().gameObject);
        // After both objects are destroyed, a rebuilt scene stays "Idle", so the first-run mark
        // outlives the Shop instance.
        Assert.Equal("Idle", Scene("onFirstRun").Fsm.ActiveStateName);
    }
}
