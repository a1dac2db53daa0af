/*
 * Wraps the Supersonic SDK for offerwall and rewarded-video ads. Initialize ensures the events
 * object exists and subscribes to reward, credit and failure events. Start starts the agent and
 * initializes only the kinds listed in the inspector. Show records the requested kind so that
 * later events report against it, and pause and resume are forwarded to the agent.
 */
using Advertise.Provider;
using UnityEngine;
using System.Collections.Generic;
using Utils;

namespace Advertise.Provider
{
	public class SuperSonicAdProvider : AdProvider
	{
		private AdKind current;

		private const string ID = "SuperSonic";

        public override string Id() { return ID; }

        public override void Initialize()
		{
			Helpers.InstantiateIfNotExists<SupersonicEvents>( transform );
			SupersonicEvents.onRewardedVideoAdRewardedEvent += OnRewardedVideoAdRewardedEvent;
			// A failed video init goes to the same handler as a failed offerwall show, so both
			// surface as onFail with the error code.
			SupersonicEvents.onRewardedVideoInitFailEvent += OnOfferwallShowFailEvent;
			SupersonicEvents.onOfferwallAdCreditedEvent += OnOfferwallAdCreditedEvent;
			SupersonicEvents.onOfferwallShowFailEvent += OnOfferwallShowFailEvent;
		}

		private void Start()
		{
			Supersonic.Agent.start();
			SupersonicConfig.Instance.setClientSideCallbacks(true);

			// The device identifier serves as the user id for both ad kinds.
			var userId = SystemInfo.deviceUniqueIdentifier;
			var key = "YOUR_SUPERSONIC_APP_KEY";

			if( kind.Contains( AdKind.Apps ) )
			{
				Supersonic.Agent.initOfferwall( key, userId );
			}

			if( kind.Contains( AdKind.Video ) )
			{
				Supersonic.Agent.initRewardedVideo( key, userId );
			}
		}

		void OnApplicationPause(bool isPaused)
		{
			// Any exception thrown during pause or resume is swallowed.
			try
			{
				Supersonic supersonic = Supersonic.Agent;
				if (supersonic != null)
				{
					if (isPaused)
					{
						supersonic.onPause();
					}
					else
					{
						supersonic.onResume();
					}
				}
			}
			catch( System.Exception )
			{
			}
		}
        public override bool Show(AdKind kind)
		{
			// The kind is stored first because the reward and failure events carry no kind of
			// their own.
			current = kind;
			if( kind.Equals( AdKind.Apps ) )
			{
				Supersonic.Agent.showOfferwall();
                return true;
			}
			
			if( kind.Equals( AdKind.Video ) )
			{
				Supersonic.Agent.showRewardedVideo();
                return true;
			}

			throw new System.Exception( string.Format( "SuperSonicAdProvider: Unsupported kind of add <{0}>.", kind ) );
		}

		void OnRewardedVideoAdRewardedEvent(SupersonicPlacement placement)
		{
			Trace.Out( "SuperSonicAdProvider:" + placement );
			// A rewarded video always grants 40, whatever the placement holds.
			onReward( this, current, 40 );
		}

		void OnOfferwallAdCreditedEvent(Dictionary<string,object> result)
		{
			Trace.Out( "SuperSonicAdOnOfferwallAdCreditedEvent" + result );
			// Credits arrive as a string in the result dictionary, so "15" becomes 15.
			onReward( this, current, int.Parse( (string)result["credits"] ) );
		}

        void OnOfferwallShowFailEvent(SupersonicError error)
		{
			Trace.Out( "SuperSonicAdOnOfferwallShowFailEvent" + error );
			onFail( this, current, string.Format( "Code #{0}", error.getCode() ) );
		}
	}
}
