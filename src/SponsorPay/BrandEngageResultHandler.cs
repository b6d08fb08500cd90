/*
 * Callback receiving the result message of a brand engage session.
 */
namespace SponsorPay
{
	public delegate void BrandEngageResultHandler (string message);
}
