// Plain stand-in for the Chartboost ad SDK: there is no ad service here, so an interstitial is only a printed line.
public static class ChartboostAndroid {
	public static void init (string appId, string appSignature, bool debug) { System.Console.WriteLine("Ad: init " + appId); }
	public static void setImpressionsUseActivities (bool value) {}
	public static void cacheInterstitial (string location) {}
	public static void showInterstitial (string location) { System.Console.WriteLine("Ad: interstitial at " + location); }
}
