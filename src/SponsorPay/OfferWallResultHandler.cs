/*
 * Callback receiving the result message when the offer wall finishes.
 */
namespace SponsorPay
{
	public delegate void OfferWallResultHandler (string message);
}
