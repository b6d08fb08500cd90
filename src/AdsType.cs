/// <summary>
/// The video ad networks that AdsManager.ggType (an int set from the host) names: 1, 2 and 3, the
/// values that turn on the video offers elsewhere too.
/// </summary>
public enum AdsType
{
	Adcolony = 1,
	Applovin = 2,
	Video = 3
}
