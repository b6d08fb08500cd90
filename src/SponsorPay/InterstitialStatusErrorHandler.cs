/*
 * Callback receiving the error message when an interstitial reports an error status.
 */
namespace SponsorPay
{
	public delegate void InterstitialStatusErrorHandler (string message);
}
