/*
 * Callback receiving the coin delta and its transaction id after a query.
 */
namespace SponsorPay
{
	public delegate void DeltaOfCoinsResponseReceivedHandler (double deltaOfCoins, string transactionId);
}
