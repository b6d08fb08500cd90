/*
 * Callback told whether brand engage offers are available after a request.
 */
namespace SponsorPay
{
	public delegate void BrandEngageRequestResponseReceivedHandler (bool offersAvailable);
}
