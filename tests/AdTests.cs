using System;
using System.Collections.Generic;
using Advertise;
using Advertise.Banners;
using Advertise.Provider;
using GameAnalyticsSDK;
using GoogleMobileAds.Api;
using Hundred;
using Hundred.PlayMaker;
using Hundred.Windows;
using Store;
using Store.OIAB;
using UnityEngine;
using Utils;
using Xunit;

public class AdTests
{
    readonly PlayMakerFSM main;
    readonly GameObject ads;

    public AdTests()
    {
        Host.Reset();
        main = Build.Fsm("MainController", "onCurrencyUpdate", "onInsufficientFunds", "onFirstRun", "onEveryTime", "onShop");
        var s = new GameObject("Store");
        s.AddComponent<Shop>();
        s.AddComponent<OpenIABShop>();
        ads = new GameObject("Ads");
        ads.AddComponent<AdManager>();
    }

    void With<T>(params AdKind[] k) where T : AdProvider => Build.On<T>(ads, "kind", new List<AdKind>(k));

    static int Count(string e) => GameAnalytics.Events.FindAll(x => x == e).Count;

    [Fact]
    public void ShowServesInterstitialReloadsAndSkipsVip()
    {
        With<GoogleAdProvider>(AdKind.Interstitial);
        Host.Frame();
        var n = 0;
        AdManager.Show(AdKind.Interstitial, () => n++);
        AdManager.Show(AdKind.Interstitial, () => n++);
        Assert.Equal(2, n);
        Assert.Equal(2, Count("AdvertiseSuccess:Google:Interstitial"));
        AdManager.Show(AdKind.Video, () => n++);
        Shop.SetVip(true);
        AdManager.Show(AdKind.Interstitial, () => n++);
        Assert.Equal(4, n);
        Assert.Equal(2, Count("AdvertiseRequest:Interstitial"));
    }

    [Fact]
    public void FailedLoadStillEndsInOnDone()
    {
        AdService.FailLoads = true;
        With<GoogleAdProvider>(AdKind.Interstitial);
        Host.Frame();
        var n = 0;
        AdManager.Show(AdKind.Interstitial, () => n++);
        Assert.Equal(1, n);
        Assert.Equal(1, Count("AdvertiseFail:Google:Interstitial"));
    }

    [Fact]
    public void ShowAdFinishesAfterTheAdAndPaidAtOnce()
    {
        With<GoogleAdProvider>(AdKind.Interstitial);
        With<SuperSonicAdProvider>(AdKind.Video, AdKind.Apps);
        // On an object made before the ads object, so the first state starts before AdManager's.
        var f = main.gameObject.AddComponent<PlayMakerFSM>().Fsm;
        f.AddState("Ad").AddAction(new ShowAd()).kind = AdKind.Interstitial;
        f.AddState("Video").AddAction(new ShowAd()).kind = AdKind.Video;
        f.AddState("Apps").AddAction(new ShowAd()).kind = AdKind.Apps;
        var p = f.AddState("Paid").AddAction(new ShowAd());
        p.kind = AdKind.Video;
        p.paid = true;
        f.AddState("Done");
        f.AddTransition("Ad", "FINISHED", "Video");
        f.AddTransition("Video", "FINISHED", "Apps");
        f.AddTransition("Apps", "FINISHED", "Paid");
        f.AddTransition("Paid", "FINISHED", "Done");
        Host.Frame();
        Assert.Equal("Done", f.ActiveStateName);
        Assert.Equal(80, Shop.Balance());
        Assert.Equal(1, Count("AdvertiseSuccess:Google:Interstitial"));
    }

    [Fact]
    public void ShopWatchAndInstallGoThroughSuperSonic()
    {
        With<SuperSonicAdProvider>(AdKind.Video, AdKind.Apps);
        var shop = Build.Add<HundredShop>("packs", new string[0]);
        Host.Frame();
        shop.Watch();
        Assert.Equal(40, Shop.Balance());
        Assert.Equal("onCurrencyUpdate", main.Fsm.ActiveStateName);
        shop.Install();
        Assert.Equal(1, Count("AdvertiseFail:SuperSonic:Apps"));
        SupersonicEvents.Credit("25");
        Assert.Equal(65, Shop.Balance());
    }

    [Fact]
    public void UnityProviderRefuses()
    {
        With<UnityAdProvider>(AdKind.Video);
        Host.Frame();
        var e = Assert.Throws<Exception>(() => AdManager.Paid(AdKind.Video));
        Assert.Contains("Enable a unity ads", e.Message);
    }

    [Fact]
    public void InsufficientButtons()
    {
        With<SuperSonicAdProvider>(AdKind.Video, AdKind.Apps);
        var w = Build.Fsm("Window", "Close", "Open");
        var ins = Build.On<HundredInsufficient>(w.gameObject);
        Host.Frame();
        ins.Video();
        ins.Apps();
        Assert.Equal(40, Shop.Balance());
        Assert.Equal(1, Count("AdvertiseFail:SuperSonic:Apps"));
        ins.Close();
        Assert.Equal("Close", w.Fsm.ActiveStateName);
        w.SendEvent("Open");
        ins.Shop();
        Assert.Equal("Close", w.Fsm.ActiveStateName);
        Host.Run(1f);
        Assert.NotEqual("onShop", main.Fsm.ActiveStateName);
        Host.Run(0.2f);
        Assert.Equal("onShop", main.Fsm.ActiveStateName);
        Assert.Equal(new[] { "Open", "Video", "Apps", "Close", "Shop" },
            GameAnalytics.Events.FindAll(e => e.StartsWith("Insufficient:")).ConvertAll(e => e.Substring(13)));
    }

    // The next network has an ad where the first had none.
    class Next : GoogleBanner
    {
        public override void Initialize()
        {
            AdService.FailLoads = false;
            base.Initialize();
        }
    }

    // A network that has no banner to show.
    class Empty : BannerProvider
    {
        public override void Initialize()
        {
            initialized = true;
            Show();
        }

        public override void Show() => onUnavailable(this);

        public override void Hide() { }
    }

    static BannerView View(BannerProvider b) => Host.Get<BannerView>(b, "bannerView");

    [Fact]
    public void BannerShowsAndMakesRoomOnceButNotForVip()
    {
        var rect = Build.Ui<PixelSpace>().GetComponent<RectTransform>();
        var m = ads.AddComponent<BannerManager>();
        var g = ads.AddComponent<GoogleBanner>();
        Shop.SetVip(true);
        Host.Frame();
        Assert.Null(View(g));
        Shop.SetVip(false);
        m.Show();
        Assert.True(View(g).IsShown);
        Assert.Equal(50f, rect.offsetMin.y);
        rect.offsetMin = Vector2.zero;
        m.Show();
        Assert.True(View(g).IsShown);
        Assert.Equal(0f, rect.offsetMin.y);
    }

    [Fact]
    public void EmptyAndFailingBannersFallBackToNext()
    {
        var rect = Build.Ui<PixelSpace>().GetComponent<RectTransform>();
        ads.AddComponent<BannerManager>();
        ads.AddComponent<Empty>();
        var bad = ads.AddComponent<GoogleBanner>();
        var next = ads.AddComponent<Next>();
        AdService.FailLoads = true;
        Host.Frame();
        Assert.True(bad.HasError);
        Assert.False(View(bad).IsShown);
        Assert.True(View(next).IsShown);
        Assert.Equal(50f, rect.offsetMin.y);
    }
}
