/*
 * Starts the Flurry session on Awake with critical-only logging and the device's unique identifier
 * as the user id.
 */
using UnityEngine;

public class FlurryAnalytics : MonoBehaviour 
{
	void Awake()
	{
		Analytics.IAnalytics flurry = Analytics.MonoSingleton<Analytics.Flurry>.Instance;
		flurry.SetLogLevel( Analytics.LogLevel.CriticalOnly );
		flurry.StartSession( "YOUR_FLURRY_API_KEY_1", "YOUR_FLURRY_API_KEY_2" );
		flurry.LogUserID( SystemInfo.deviceUniqueIdentifier );
	}
}
