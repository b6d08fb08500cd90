/*
 * Callback receiving the SuccessfulCurrencyResponse from a successful currency request.
 */
namespace SponsorPay
{
	public delegate void SuccessfulCurrencyResponseReceivedHandler (SuccessfulCurrencyResponse response);
}
