using Advertise.Provider;
using UnityEngine;

namespace Advertise
{
	/// <summary>
	/// Static front for the ad providers: Show serves an ad (none for a VIP) and tells the caller
	/// when it is done (closed, rewarded or failed); Paid serves one whose reward is given in the
	/// currency.
	/// </summary>
	public class AdManager : MonoBehaviour
	{
		[SerializeField]
		private AdProvider[] providers;

		/// <summary>
		/// The caller of Show waiting for its ad to end.
		/// </summary>
		private System.Action done;

		private static AdManager instance;

		private static AdManager Instance()
		{
			if( instance == null )
			{
				instance = FindObjectOfType<AdManager>();
			}
			return instance;
		}

		/// <summary>
		/// Wires the providers before any Start, so a Show in the first frame finds them.
		/// </summary>
		private void Awake()
		{
			// Falls back to providers on the same GameObject when none were assigned in the
			// inspector.
			if( providers == null || providers.Length == 0 )
			{
				providers = GetComponents<AdProvider>();
			}

			foreach( AdProvider provider in providers )
			{
				provider.onReward = OnReward;
				provider.onSuccess = OnSuccess;
				provider.onFail = OnFail;
				provider.onDone = OnDone;
				provider.Initialize();
			}
		}

		public static void Show( AdKind kind, System.Action onDone )
		{
			if( Store.Shop.IsVip() )
			{
				onDone();
				return;
			}

			AdManager manager = Instance();
			manager.done = onDone;
			if( !manager.Request( kind ) )
			{
				manager.done = null;
				onDone();
			}
		}

		public static void Paid( AdKind kind )
		{
			Instance().Request( kind );
		}

		/// <summary>
		/// The first provider of that kind shows it; false when no provider serves that kind.
		/// </summary>
		private bool Request( AdKind kind )
		{
			AnalyticsManager.AdvertiseRequest( kind.ToString() );
			foreach( AdProvider provider in providers )
			{
				if( provider.IsKind( kind ) )
				{
					provider.Show( kind );
					return true;
				}
			}
			return false;
		}

		private void OnReward( AdProvider provider, AdKind kind, int amount )
		{
			Store.Shop.GiveCurrency( amount );
			AnalyticsManager.AdvertiseReward( provider.Id() + ":" + kind );
			OnDone( provider, kind, null );
		}

		private void OnSuccess( AdProvider provider, AdKind kind, string message )
		{
			AnalyticsManager.AdvertiseSuccess( provider.Id() + ":" + kind );
		}

		private void OnFail( AdProvider provider, AdKind kind, string message )
		{
			AnalyticsManager.AdvertiseFail( provider.Id() + ":" + kind );
			OnDone( provider, kind, message );
		}

		private void OnDone( AdProvider provider, AdKind kind, string message )
		{
			System.Action action = done;
			done = null;
			if( action != null )
			{
				action();
			}
		}
	}
}
