// Stand-in for the ad service's SDK: no ad is shown; each call is reported on standard output.
using System;

namespace AppodealAds.Unity.Api {
	public class Appodeal {
		public static void disableLocationPermissionCheck() {
			Console.WriteLine("ads: location permission check disabled");
		}

		public static void initialize(string appKey, int adTypes) {
			Console.WriteLine("ads: initialized with key " + appKey + " for ad types " + adTypes);
		}
	}
}
