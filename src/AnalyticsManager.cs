/*
 * Named analytics events, each forwarding to Design with a fixed key and the given identifier,
 * while the two price-taking purchase methods also record a business event. Two static fields
 * carry state between calls. BuyRequest stores the item id that the next Colorize reports as
 * ColorizeAfterBuying. PaletteView stores the palette name that PaletteUse reports, which starts
 * as "Random".
 */
using UnityEngine;
using Analytics;
using GameAnalyticsSDK;

public class AnalyticsManager : AnalyticsBase
{
    public static void BuySuccess( Store.GoodsItem item, string currency, double price, string receipt, string signature )
	{
        // Amount is in hundredths, rounded: 0.29 * 100 is 28.999… and is sent as 29.
        Business( currency, (int)System.Math.Round(price * 100), "buyable", item.id, "default", receipt, signature );
		Design("BuySuccess", item.id );
	}

    public static void BuySuccessValidated(Store.GoodsItem item, string currency, double price, string receipt, string signature)
    {
        // This uses the same hundredths rounding as BuySuccess but with the item type "validated"
        // instead of "buyable".
        Business(currency, (int)System.Math.Round(price * 100), "validated", item.id, "default", receipt, signature);
        Design("BuySuccessValidated", item.id);
    }

    public static void BuyHint(string identifier)
    {
        Design("BuyHint", identifier);
    }

    public static void HintFor(string level, string hint)
    {
        // Hyphens in the level name become underscores, so level "1-4" with hint "a" gives
        // "1_4:a".
        Design("HintFor", level.Replace("-", "_") + ":" + hint);
    }

    public static void Level(string identifier)
    {
        Design("Level", identifier);
    }

	public static void ComingSoon()
	{
		// Passing an empty value makes Design send the bare key without a Value parameter.
		Design( "ComingSoon", string.Empty );
	}

    /// <summary>
    /// This overload sends the same BuySuccess key without any business event.
    /// </summary>
    public static void BuySuccess( string identifier )
    {
		Design( "BuySuccess", identifier );
    }

    public static void BuyRequest( string identifier )
    {
		Design( "BuyRequest", identifier );
		// The id is kept until the next Colorize, and a later BuyRequest overwrites it.
		afterBuying = identifier;
    }

    public static void RateSelect( string identifier )
    {
        Design( "RateSelect", identifier );
    }

    public static void AdvertiseRequest( string identifier )
    {
        Design( "AdvertiseRequest", identifier );
    }

    public static void AdvertiseSuccess( string identifier )
    {
        Design( "AdvertiseSuccess", identifier );
    }

    public static void AdvertiseFail( string identifier )
    {
        Design( "AdvertiseFail", identifier );
    }

    public static void AdvertiseReward( string identifier )
    {
        Design( "AdvertiseReward", identifier );
    }

    public static void Share( string identifier )
    {
        Design( "Share", identifier );
    }

	public static void Colorize( string identifier )
	{
		Design( "Colorize", identifier );

		// Only the first Colorize after a BuyRequest sends the combined event, so "pack1" then
		// "cat" gives "pack1_cat", and the stored id is cleared afterwards.
		if( afterBuying != string.Empty )
		{
			Design( "ColorizeAfterBuying", afterBuying + "_" + identifier );
			afterBuying = string.Empty;
		}
	}

	public static void ColorizeView( string identifier )
	{
		Design( "ColorizeView", identifier );
	}

	public static void Insufficient( string identifier )
	{
		Design( "Insufficient", identifier );
	}

	public static void Pause( string identifier )
	{
		Design( "Pause", identifier );
	}

	public static void TryCategory ( string identifier )
	{
		// This is sent under the key CategoryTry, not TryCategory.
		Design( "CategoryTry", identifier );
	}

	public static void BuyCategory ( string identifier )
	{
		Design( "CategoryBuy", identifier );
	}

	public static void CategoryView ( string identifier )
	{
		Design( "CategoryView", identifier );
	}

    public static void DailyReward ( string identifier )
    {
        Design( "DailyReward", identifier );
    }

	static string paletteName = "Random";

    public static void PaletteUse()
    {
        Design("PaletteUse", paletteName);
    }

    public static void PaletteView( string identifier )
    {
        Design("PaletteView", identifier);
		// The name is stored after sending so that the next PaletteUse reports the last palette
		// viewed.
		paletteName = identifier;
    }

	static string afterBuying = string.Empty;

	public static void CircleUse()
	{
		Design("CircleUse", string.Empty);
	}

    public static void ExportToGallery( string identifier )
    {
        Design("ExportToGallery", identifier);
    }
}
