// Stand-in for the ad plug-in: no ad service runs here, the calls are only logged.
using UnityEngine;

public class SA_Singleton<T> where T : new() {
	public static readonly T instance = new T();
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController> {
	public void LoadInterstitialAd(){ Debug.Log("ad: load interstitial"); }
	public void ShowInterstitialAd(){ Debug.Log("ad: show interstitial"); }
}
