/*
 * SponsorPay user connection type: wifi at 0, three_g at 1.
 */
namespace SponsorPay
{
	public enum SPUserConnection 
	{
		wifi,
		three_g
	}
}
