/// <summary>
/// Ad unit ids; placeholders until the real ones are filled in.
/// </summary>
public static class ConstHolder
{
	public const string googleAdBanner = "YOUR_GOOGLE_AD_BANNER_ID";

	public const string googleAdInterstitial = "YOUR_GOOGLE_AD_INTERSTITIAL_ID";
}
