// Stand-in for GoogleMobileAds.Api.MobileAds (Google Mobile Ads Unity plugin): records the app id and reports it to the log.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class MobileAds
	{
		public static void Initialize(string appId)
		{
			Debug.Log("MobileAds: initialised for app " + appId);
		}
	}
}
