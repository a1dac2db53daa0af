// Stand-in for the store's billing service: a purchase answers unpaid unless a test sets
// BillingService.Pays; a restore finds nothing bought.
using System;
using UnityEngine;

namespace Billing
{
	public static class BillingService
	{
		/// <summary>
		/// The test switch: while set, a purchase is paid. Host.Reset clears it.
		/// </summary>
		public static bool Pays;

		static BillingService()
		{
			Host.Cleared += () => Pays = false;
		}

		/// <summary>
		/// Answers done(paid, receipt, signature); receipt and signature are null when unpaid.
		/// </summary>
		public static void Purchase(string productId, double price, Action<bool, string, string> done)
		{
			if( Pays )
			{
				done( true, "receipt." + productId, "signature." + productId );
			}
			else
			{
				done( false, null, null );
			}
		}

		public static void Restore(Action<string[]> done)
		{
			done( new string[0] );
		}
	}
}
