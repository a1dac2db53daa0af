/*
 * Checks that the analytics layer sends design events to GameAnalytics and Flurry in their own
 * formats, sends business events with the price in cents, turns manager calls into named events,
 * and logs a failing send to the console instead of throwing. Each test captures Console output in
 * log so the logged text can be searched.
 */
using System;
using System.IO;
using System.Reflection;
using Advertise;
using Analytics;
using GameAnalyticsSDK;
using Store;
using UnityEngine;
using Xunit;

public class AnalyticsTests
{
    readonly StringWriter log = new StringWriter();

    public AnalyticsTests()
    {
        Host.Reset();
        Console.SetOut(log);
    }

    [Fact]
    public void DesignSendsKeyOrKeyValueAndLogsErrors()
    {
        AnalyticsBase.Design("K");
        AnalyticsBase.Design("K", "v");
        // GameAnalytics joins key and value with a colon, while Flurry appends " Value=" and the
        // value; a call without a value sends the bare key to both.
        Assert.Equal(new[] { "K", "K:v" }, GameAnalytics.Events);
        Assert.Equal(new[] { "K", "K Value=v" }, Flurry.Events);
        // From here on GameAnalytics throws InvalidOperationException, and Design must catch it
        // for the next assertion to run at all.
        GameAnalytics.Fail = true;
        AnalyticsBase.Design("K", "w");
        Assert.Contains("Error: System.InvalidOperationException", log.ToString());
    }

    [Fact]
    public void BusinessSendsRoundedCentsAndLogsErrors()
    {
        // 0.29 dollars arrives as 29 cents, and BuySuccess adds its own design event after the
        // business one.
        AnalyticsManager.BuySuccess(Goods.packs[0], "USD", 0.29, "r", "s");
        Assert.Equal(new[] { "Business:USD:29:buyable:pack_currency_small:default", "BuySuccess:pack_currency_small" }, GameAnalytics.Events);
        GameAnalytics.Fail = true;
        AnalyticsBase.Business("USD", 1, "t", "i", "c", "r", "s");
        Assert.Contains("Error: System.InvalidOperationException", log.ToString());
    }

    [Fact]
    public void ManagerEvents()
    {
        // "1-2" is sent as "1_2". Only the first Colorize after BuyRequest adds
        // ColorizeAfterBuying with the pack, so img6 gets none. PaletteUse reports Random until
        // PaletteView names a palette.
        AnalyticsManager.HintFor("1-2", "h3");
        AnalyticsManager.BuyRequest("pack1");
        AnalyticsManager.Colorize("img5");
        AnalyticsManager.Colorize("img6");
        AnalyticsManager.PaletteUse();
        AnalyticsManager.PaletteView("Sea");
        AnalyticsManager.PaletteUse();
        Assert.Equal(new[] { "HintFor:1_2:h3", "BuyRequest:pack1", "Colorize:img5", "ColorizeAfterBuying:pack1_img5",
            "Colorize:img6", "PaletteUse:Random", "PaletteView:Sea", "PaletteUse:Sea" }, GameAnalytics.Events);
    }

    [Fact]
    public void GenerateLogsAWrapperPerKey()
    {
        var a = Build.Add<AnalyticsManager>();
        // Generate is a non-public instance method reached by reflection; it prints one wrapper
        // per key, counted by splitting on "public static void".
        typeof(AnalyticsBase).GetMethod("Generate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(a, null);
        var s = log.ToString();
        Assert.Equal(8, s.Split("public static void").Length - 1);
        Assert.Contains("public static void AdvertiseRequest(string identifier) {\n\tDesign( \"AdvertiseRequest\", identifier);\n}", s);
    }

    [Fact]
    public void FlurryStartsSessionInAwake()
    {
        var f = Build.Add<FlurryAnalytics>();
        // Deactivated right after creation, the component has not started a session; activating
        // the object starts it.
        f.gameObject.SetActive(false);
        Host.Frame();
        Assert.False(Flurry.SessionStarted);
        f.gameObject.SetActive(true);
        Assert.True(Flurry.SessionStarted);
    }

    [Fact]
    public void CarambollaCallsItsJavaClass()
    {
        Build.Add<Carambolla>();
        Host.Frame();
        Assert.Contains("org.carambolla.juicy.FruitActivity.makeACupOfJuice()", log.ToString());
    }
}
