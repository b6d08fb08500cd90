/*
 * SponsorPay user sexual orientation values, with unknown last at 3.
 */
namespace SponsorPay
{
	public enum SPUserSexualOrientation 
	{
		straight,
		bisexual,
		gay,
		unknown
	}
}
