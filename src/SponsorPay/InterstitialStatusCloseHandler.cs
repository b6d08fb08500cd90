/*
 * Callback receiving the reason string when an interstitial is closed.
 */
namespace SponsorPay
{
	public delegate void InterstitialStatusCloseHandler (string closeReason);
}
