using UnityEngine;
using AppodealAds.Unity.Api;

/// <summary>
/// The host puts this on the AdManager object of level 1.
/// </summary>
public class AdEvent : MonoBehaviour
{
	// shows an interstitial ad
	public void SetShowAd ()
	{
		Appodeal.show (Appodeal.INTERSTITIAL);
	}
}
