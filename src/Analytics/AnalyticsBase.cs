/*
 * Static helpers that send analytics events. Business forwards a Google Play purchase to
 * GameAnalytics, Design sends an event to both GameAnalytics and Flurry, and Warning and Info only
 * write to the Unity log. SDK calls are wrapped so that exceptions are logged instead of thrown. A
 * context-menu command prints method stubs built from a list of event names.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using Analytics;

namespace Analytics
{
	public abstract class AnalyticsBase : MonoBehaviour
	{
		[ContextMenu("Generate Manager Methods")]
		private void Generate()
		{
			var keys = new string[] {
				"Buy Success",
				"Buy Request",
				"Rate Select",
				"Advertise Request",
				"Advertise Success",
				"Advertise Fail",
				"Advertise Reward",
				"Share",
			};

			var str1 = new StringBuilder ();
			var str2 = new StringBuilder ();
			foreach (var key in keys)
			{
				// Each name is lowercased, split on spaces and has each word capitalized, so "Buy
				// Success" becomes "BuySuccess".
				var words = key.ToLower ().Split (' ');
				var name = string.Empty;
				foreach( var word in words )
				{
					name += word.Remove(1).ToUpper() + word.Substring(1);
				}
				Debug.Log( name );
				// Square brackets stand in for braces so that string.Format does not read them as
				// placeholders, and they are swapped back afterwards.
				str2.Append (
					string.Format ( "public static void {0}(string identifier) [\n\tDesign( \"{0}\", identifier);\n]\n", name )
						.Replace('[', '{').Replace(']','}')
				);
			}
			Debug.Log ( str1.ToString () + "\n" + str2.ToString() );
		}


		public static void Business( string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature )
		{
			try
			{
				GameAnalyticsSDK.GameAnalytics.NewBusinessEventGooglePlay( currency, amount, itemType, itemId, cartType, receipt, signature );	
			}
			catch (System.Exception ex)
			{
				Debug.LogError( ex );	
			}
		}

		public static void Design(string key, string value = "")
		{

			try
			{
				// With a value, GameAnalytics receives "key:value" and Flurry receives the key
				// with a Value parameter, so Design("Level", "3") sends "Level:3".
				if (value != string.Empty )
				{
					GameAnalyticsSDK.GameAnalytics.NewDesignEvent( key + ":" + value );

					var parameters = new Dictionary<string, string>();
					parameters.Add( "Value", value );

					MonoSingleton<Flurry>.Instance.LogEvent( key, parameters );
				}
				else
				{
					GameAnalyticsSDK.GameAnalytics.NewDesignEvent( key );

					MonoSingleton<Flurry>.Instance.LogEvent( key );
				}	
			}
			catch( System.Exception ex )
			{
				Debug.LogError( ex );
			}
		}

		public static void Warning( string key, string value = "" )
		{
			Debug.LogWarning( "Analytics Warning Event: " + key  );
		}

		public static void Info( string key, string value = "" )
		{
			Debug.Log( "Analytics Info Event: " + key );
		}
	}
};
