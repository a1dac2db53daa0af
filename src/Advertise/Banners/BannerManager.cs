using Advertise.Banners;
using UnityEngine;

namespace Advertise.Banners
{
	/// <summary>
	/// Shows a bottom banner from the first working provider and moves to the next one when the
	/// current provider errors or has nothing to show.
	/// </summary>
	public class BannerManager : MonoBehaviour
	{
		[SerializeField]
		private BannerProvider[] bannerProviders;

		private bool showing;
		
		private int provider;

		private bool allow = true;

		/// <summary>
		/// Null once every provider has been tried, which makes Show do nothing.
		/// </summary>
		private BannerProvider Provider { get{ return provider < bannerProviders.Length ? bannerProviders[provider] : null; } }

		private void Start()
		{
			// Falls back to providers on the same GameObject when none were assigned in the
			// inspector.
			if( bannerProviders == null || bannerProviders.Length == 0 )
			{
				bannerProviders = GetComponents<BannerProvider>();
			}

			Show();
		}

		public void Show()
		{
			// VIP players never get a banner.
			if( !Store.Shop.IsVip() && Provider != null )
			{
				if( !Provider.HasInitialized )
				{
					// Callbacks are wired only on a provider's first use, so each provider gets
					// them once.
					Provider.onError = OnError;	
					Provider.onUnavailable = OnUnavailable;	
					Provider.onShow = OnShow;
					Provider.enabled = true;
					Provider.Initialize();
				}
				else if( this.Provider.HasError || !this.Provider.enabled )
				{
					// Skip a provider that failed or had nothing to show, and retry; the recursion
					// stops once the index passes the last entry.
					provider++;
					if( provider < bannerProviders.Length )
					{
						Show();
					}
				}
				else
				{
					Provider.Show();	
				}
			}
		}

		private void OnError(BannerProvider provider)
		{
			// The enabled check makes repeated failures from one provider trigger only one
			// fallback.
			if( provider.enabled )
			{
				provider.enabled = false;
				Show();
			}
		}

		private void OnUnavailable(BannerProvider provider)
		{
			if( provider.enabled )
			{
				provider.enabled = false;
				Show();
			}
		}

		private void OnShow(BannerProvider provider)
		{
			// A provider other than the current one reported showing, so hide the current one (if
			// any) and adopt the one that showed; the index stays unchanged if it is not in the list.
			if( provider != Provider )
			{
				if( Provider != null )
				{
					Provider.Hide();
					Provider.enabled = true;
				}
				for( int i=0, c = bannerProviders.Length; i < c; i++ )
				{
					if( provider == bannerProviders[i] )
					{
						this.provider = i;
						break;
					}
				}
			}
			AddSpace();
		}

		[ContextMenu("AddSpace")]
		private void AddSpace()
		{
			FindObjectOfType<Utils.PixelSpace>().Add();
		}
	}
}
