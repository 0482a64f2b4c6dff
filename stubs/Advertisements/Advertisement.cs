// Stand-in for the ad service (Unity Ads, not available here): showing an ad prints one line.
using UnityEngine;
using UnityEngine.Advertisements;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Show () => System.Console.WriteLine ("Advertisement.Show");
	}
}

/// <summary>The ad service's example component that the driving scenes hold.</summary>
public class UnityAdsExample : MonoBehaviour
{
	public void ShowDefaultAd () => Advertisement.Show ();
}
