/*
 * Survives scene loads and sets up Chartboost once. After each load it re-caches the ItemStore
 * interstitial, counts loads of scene index 1 and shows the ad when that count is even.
 */
using UnityEngine;

public class RetryCounter : MonoBehaviour {

	public bool runOnce = true;
	public int numberOfRetries;
	public int numberOfTriesBeforeAd;

	public string chartboostAPPID;
	public string chartboostAPPSignature;

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(this.gameObject);}

	void Start () {
		ChartboostAndroid.init( chartboostAPPID, chartboostAPPSignature, true );
		ChartboostAndroid.setImpressionsUseActivities(true);
		ChartboostAndroid.cacheInterstitial( "ItemStore" );
}

	void OnLevelWasLoaded(int level) {
		ChartboostAndroid.cacheInterstitial( "ItemStore" );
		if (level == 1) {
			numberOfRetries++;
		}
		// This runs for every loaded scene, not only index 1. For example, after the second load
		// of scene 1 the count is 2, so loads of other scenes also show the ad.
		if (numberOfRetries % 2 == 0) {			
			ShowChartboostAd ();
		}
	}

	public void ShowChartboostAd () {
		ChartboostAndroid.showInterstitial( "ItemStore" );
		Debug.Log ("Intersitial at ItemStore");
	}
	
	public static bool isDivisible (int value, int divider) {
		return (value % divider == 0);
	}
}
