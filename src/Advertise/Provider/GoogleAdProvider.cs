/*
 * Serves Google interstitial ads. Initialize loads the first ad, and Show displays it only if it
 * has loaded, otherwise reporting failure and then completion. Each close or failed load reports
 * completion under the first configured kind. On close, the spent ad is unhooked, destroyed and
 * replaced by a fresh load.
 */
using Advertise.Provider;
using UnityEngine;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;

namespace Advertise.Provider
{
	public class GoogleAdProvider : AdProvider
	{
		private AdRequest adRequest;

		private InterstitialAd interstitial;

		private const string id = "Google";

		[SerializeField]
		private bool childDirectedTreatment = true;

		public override string Id() { return id; }

        public override void Initialize()
		{
			LoadAd();
		}

        public override bool Show(AdKind kind)
		{
			// It returns true once the ad is displayed, and onSuccess fires straight away rather
			// than when the ad closes.
			if( interstitial.IsLoaded() )
			{
				interstitial.Show();
				onSuccess( this, kind, null );
				return true;
			}
			else
			{
				onFail( this, kind, "NoInterstitial" );	
				onDone( this, kind, "Failed" );	
				return false;
			}
		}

		private void LoadAd()
		{
			adRequest = new AdRequest.Builder()
				.TagForChildDirectedTreatment(childDirectedTreatment)
				.AddTestDevice("YOUR_TEST_DEVICE_ID")
				.Build();
			interstitial = new InterstitialAd( ConstHolder.googleAdInterstitial );
			interstitial.OnAdClosed += OnAdClosed;
			interstitial.OnAdFailedToLoad += OnAdFailed;
			interstitial.LoadAd( adRequest );
		}

		private void OnAdFailed (object sender, AdFailedToLoadEventArgs args)
		{
			// This relies on kind[0], so the kind list needs at least one entry, and no new load
			// starts here.
			onDone( this, kind[0], string.Empty );
		}

		/// <summary>
		/// Unhook and destroy the spent ad before loading a fresh one, so the next Show has an ad
		/// and old handlers do not fire twice.
		/// </summary>
		private void OnAdClosed (object sender, EventArgs args)
		{
			onDone( this, kind[0], string.Empty );
			if( interstitial != null )
			{
				interstitial.OnAdClosed -= OnAdClosed;
				interstitial.OnAdFailedToLoad -= OnAdFailed;
				interstitial.Destroy();
				interstitial = null;
			}
			LoadAd();
		}
	}
}
