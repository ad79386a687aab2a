// Stand-in for the ad networks: AdsManager and the StartApp SDK's StartAppWrapper. They log the
// call, show no ad and take no money; onBackPressed shows no ad, so the back key goes on to quit.
using UnityEngine;

public static class AdsManager {
	public static void ShowBanner() {
		Debug.Log("AdsManager.ShowBanner");
	}

	public static void HideBanner() {
		Debug.Log("AdsManager.HideBanner");
	}

	public static void ShowAdmobUnityHeyz() {
		Debug.Log("AdsManager.ShowAdmobUnityHeyz");
	}

	public static void ShowUnityHeyzApAdmob() {
		Debug.Log("AdsManager.ShowUnityHeyzApAdmob");
	}

	public static void ShowUnityAdmob() {
		Debug.Log("AdsManager.ShowUnityAdmob");
	}

	public static void ShowAdmobUnity() {
		Debug.Log("AdsManager.ShowAdmobUnity");
	}
}

namespace StartApp {
	public static class StartAppWrapper {
		public static void loadAd() {
			Debug.Log("StartAppWrapper.loadAd");
		}

		/// <summary>
		/// False: no ad took the back press.
		/// </summary>
		public static bool onBackPressed(string gameObjectName) {
			Debug.Log("StartAppWrapper.onBackPressed");
			return false;
		}
	}
}
