// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): serves test ads at once; a load
// succeeds and a shown interstitial is closed, unless a test sets AdService.FailLoads.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// The test switch: while FailLoads is set, every LoadAd raises OnAdFailedToLoad.
	/// </summary>
	public static class AdService
	{
		public static bool FailLoads;

		static AdService()
		{
			Host.Cleared += () => FailLoads = false;
		}
	}

	/// <summary>
	/// The test ads ignore what the request asks for.
	/// </summary>
	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;

			public Builder TagForChildDirectedTreatment(bool value) => this;

			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Bottom }

	/// <summary>
	/// What banners and interstitials share: loading a test ad.
	/// </summary>
	public abstract class Ad
	{
		private readonly string adUnitId;

		protected bool loaded;

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		protected Ad(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = !AdService.FailLoads;
			Debug.Log( "GoogleMobileAds: " + (loaded ? "test ad loaded for " : "no ad for ") + adUnitId );
			if( loaded )
			{
				Loaded();
			}
			else
			{
				OnAdFailedToLoad?.Invoke( this, new AdFailedToLoadEventArgs { Message = "No fill" } );
			}
		}

		protected virtual void Loaded() { }
	}

	public class BannerView : Ad
	{
		private bool visible;

		public event EventHandler<EventArgs> OnAdLoaded;

		public BannerView(string adUnitId, AdSize size, AdPosition position) : base( adUnitId ) { }

		/// <summary>
		/// An ad is on screen once the view is shown and has loaded one.
		/// </summary>
		public bool IsShown { get { return visible && loaded; } }

		protected override void Loaded() => OnAdLoaded?.Invoke( this, EventArgs.Empty );

		public void Show() => visible = true;

		public void Hide() => visible = false;
	}

	public class InterstitialAd : Ad
	{
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) : base( adUnitId ) { }

		public bool IsLoaded() => loaded;

		/// <summary>
		/// The loaded test ad is watched and closed at once; each ad shows once.
		/// </summary>
		public void Show()
		{
			if( loaded )
			{
				loaded = false;
				OnAdClosed?.Invoke( this, EventArgs.Empty );
			}
		}

		public void Destroy() => loaded = false;
	}
}
