/*
 * Stand-in for the in-app billing plug-in's answers: the events that the store listens to. Only the
 * billing stand-in raises them, and it only answers unpaid.
 */
using System;

public class RRInappBillingCallback {
	public static event Action<string> purchaseSuccessful;
	public static event Action<string> purchaseFailed;
	public static event Action<string> purchaseCancelled;

	internal static void Failed(string error) {
		if (purchaseFailed != null) {
			purchaseFailed(error);
		}
	}
}
