/*
 * Callback told whether interstitial offers are available after a request.
 */
namespace SponsorPay
{
	public delegate void InterstitialRequestResponseReceivedHandler (bool offersAvailable);
}
