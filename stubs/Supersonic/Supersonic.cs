// Stand-in for the Supersonic ads SDK: a shown rewarded video is watched to its end and rewarded;
// the offer wall has nothing to offer and reports a show failure; a test may call
// SupersonicEvents.Credit to make an offer-wall credit arrive.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Supersonic
{
	public static Supersonic Agent { get; } = new Supersonic();

	public void start() => Debug.Log( "Supersonic: start" );

	public void initOfferwall(string appKey, string userId) => Debug.Log( "Supersonic: offer wall for " + userId );

	public void initRewardedVideo(string appKey, string userId) => Debug.Log( "Supersonic: rewarded video for " + userId );

	public void showOfferwall()
	{
		SupersonicEvents.OfferwallShowFail( new SupersonicError( 509, "No offers to show" ) );
	}

	public void showRewardedVideo()
	{
		SupersonicEvents.RewardedVideoAdRewarded( new SupersonicPlacement( "DefaultRewardedVideo" ) );
	}

	public void onPause() { }

	public void onResume() { }
}

public class SupersonicConfig
{
	public static SupersonicConfig Instance { get; } = new SupersonicConfig();

	public void setClientSideCallbacks(bool value) => Debug.Log( "Supersonic: client side callbacks " + value );
}

public class SupersonicPlacement
{
	private readonly string name;

	public SupersonicPlacement(string name)
	{
		this.name = name;
	}

	public override string ToString() => name;
}

public class SupersonicError
{
	private readonly int code;

	private readonly string description;

	public SupersonicError(int code, string description)
	{
		this.code = code;
		this.description = description;
	}

	public int getCode() => code;

	public override string ToString() => code + ": " + description;
}

/// <summary>
/// The SDK's event receiver; Host.Cleared empties its static events.
/// </summary>
public class SupersonicEvents : MonoBehaviour
{
	public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;

#pragma warning disable CS0414 // never raised: the test video always initialises
	public static event Action<SupersonicError> onRewardedVideoInitFailEvent;
#pragma warning restore CS0414

	public static event Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;

	public static event Action<SupersonicError> onOfferwallShowFailEvent;

	static SupersonicEvents()
	{
		Host.Cleared += () =>
		{
			onRewardedVideoAdRewardedEvent = null;
			onRewardedVideoInitFailEvent = null;
			onOfferwallAdCreditedEvent = null;
			onOfferwallShowFailEvent = null;
		};
	}

	/// <summary>
	/// For tests: an offer-wall credit arrives, with credits as the SDK sends them (a string).
	/// </summary>
	public static void Credit(string credits)
	{
		Debug.Log( "Supersonic: offer wall credits " + credits );
		onOfferwallAdCreditedEvent?.Invoke( new Dictionary<string, object> { { "credits", credits } } );
	}

	internal static void RewardedVideoAdRewarded(SupersonicPlacement placement)
	{
		Debug.Log( "Supersonic: rewarded video watched at " + placement );
		onRewardedVideoAdRewardedEvent?.Invoke( placement );
	}

	internal static void OfferwallShowFail(SupersonicError error)
	{
		Debug.Log( "Supersonic: offer wall failed, " + error );
		onOfferwallShowFailEvent?.Invoke( error );
	}
}
