/*
 * Callback receiving a RequestError object when a SponsorPay request fails.
 */
namespace SponsorPay
{
	public delegate void ErrorHandler (RequestError error);
}
