/*
 * SponsorPay user marital status values, from single at 0 to engaged at 4.
 */
namespace SponsorPay
{
	public enum SPUserMaritalStatus 
	{
		single,
		relationship,
		married,
		divorced,
		engaged
	}
}
