// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): logs each event and keeps it in Events;
// while a test sets Fail, every call throws.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		/// <summary>
		/// Events sent: a design event as its name, a business event as
		/// "Business:currency:amount:itemType:itemId:cartType".
		/// </summary>
		public static readonly List<string> Events = new List<string>();

		public static bool Fail;

		static GameAnalytics()
		{
			Host.Cleared += () =>
			{
				Events.Clear();
				Fail = false;
			};
		}

		public static void NewDesignEvent(string eventName)
		{
			Send( eventName );
		}

		public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
		{
			Send( string.Join( ":", "Business", currency, amount.ToString(), itemType, itemId, cartType ) );
		}

		private static void Send(string e)
		{
			if( Fail )
			{
				throw new InvalidOperationException( "GameAnalytics: failed to send " + e );
			}
			Events.Add( e );
			Debug.Log( "GameAnalytics: " + e );
		}
	}
}
