// Stand-in for the Appodeal ad SDK: no ad network; showing an ad logs that it was shown.
using UnityEngine;

namespace AppodealAds.Unity.Api
{
	public class Appodeal
	{
		public const int INTERSTITIAL = 3;

		/// <summary>
		/// adTypes is ignored here; the real SDK shows the types asked for.
		/// </summary>
		public static void show (int adTypes)
		{
			Debug.Log ("Appodeal: interstitial shown");
		}
	}
}
