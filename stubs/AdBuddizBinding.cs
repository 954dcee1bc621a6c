/*
 * Stand-in for the AdBuddiz ads plug-in (an ad service, not rebuilt): it keeps the publisher key,
 * marks ads ready when cached, and prints that an ad was shown.
 */
using System;

public class AdBuddizBinding {
	public static string publisherKey;
	public static bool adsReady;

	public static void SetAndroidPublisherKey(string key) {
		publisherKey = key;
	}

	public static void CacheAds() {
		adsReady = true;
		Console.WriteLine("ads: cached");
	}

	public static void ShowAd() {
		Console.WriteLine("ads: an ad was shown");
	}
}
