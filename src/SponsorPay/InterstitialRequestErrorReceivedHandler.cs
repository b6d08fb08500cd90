/*
 * Callback receiving the error message when an interstitial request fails.
 */
namespace SponsorPay
{
	public delegate void InterstitialRequestErrorReceivedHandler (string message);
}
