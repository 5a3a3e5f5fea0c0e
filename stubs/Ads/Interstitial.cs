// Stand-in for the ad network (not rebuilt): showing an interstitial prints that it did.
using System;

namespace Ads
{
	public static class Interstitial
	{
		public static void Show() { Console.WriteLine("[ads] interstitial shown"); }
	}
}
