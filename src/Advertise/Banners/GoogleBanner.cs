/*
 * Shows a Google Mobile Ads banner at the bottom of the screen. Initialize creates the view, wires
 * a successful load to onShow and a failed load to the error flag plus onError, marks itself
 * initialized and shows at once. Show builds and loads the request only on its first call, so
 * later calls only unhide the view.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

namespace Advertise.Banners
{
	public class GoogleBanner : BannerProvider
	{
		private BannerView bannerView;

		private AdRequest adRequest;

		[SerializeField]
		private bool childDirectedTreatment = true;

		public override void Initialize()
		{
			bannerView = new BannerView(
				ConstHolder.googleAdBanner, 
				AdSize.Banner, 
				AdPosition.Bottom
			);
			bannerView.OnAdLoaded += ( sender, args ) => onShow( this );
			bannerView.OnAdFailedToLoad += ( sender, args ) => { error = true; onError( this ); };
			initialized = true;
            Show();
		}

		public override void Show()
		{
			if( adRequest == null )
			{
                adRequest = new AdRequest.Builder()
                .AddTestDevice("YOUR_TEST_DEVICE_ID")
                .TagForChildDirectedTreatment(childDirectedTreatment)
                .Build();
				bannerView.LoadAd(adRequest);
			}
			bannerView.Show();
		}

		public override void Hide()
		{
			bannerView.Hide();
		}
	}
}
