/*
 * Stand-in for the in-app billing plug-in (a billing service, not rebuilt): every purchase answers
 * unpaid, through RRInappBillingCallback.purchaseFailed.
 */
using System;

public class RRInappBillingPluginKit {
	public static bool ready;

	public static void InitInAppBillingSupport() {
		ready = true;
	}

	public static void BuyProduct(string productIdentifier) {
		Console.WriteLine("billing: " + productIdentifier + " not paid");
		RRInappBillingCallback.Failed(productIdentifier + " not paid");
	}
}
