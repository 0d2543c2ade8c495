// Stand-in for the Appnext popup ad service: a shown popup is only logged.
using UnityEngine;

public static class appnextAndroid {
	public static void showPopupInActivity(string placementId) {
		Debug.Log("Appnext popup shown for placement " + placementId);
	}
}
