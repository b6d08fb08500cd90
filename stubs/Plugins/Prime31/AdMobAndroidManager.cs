// Stand-in for Prime31's AdMob Android plug-in: there is no ad service here, so no interstitial is
// ever received and neither event is raised.
using System;

public static class AdMobAndroidManager
{
	public static event Action<string> interstitialFailedToReceiveAdEvent;
	public static event Action interstitialReceivedAdEvent;
}
