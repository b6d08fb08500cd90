/*
 * SponsorPay user education levels, from other at 0 to doctorate at 8.
 */
namespace SponsorPay
{
	public enum SPUserEducation 
	{
		other,
		none,
		high_school,
		in_college,
		some_college,
		associates,
		bachelors,
		masters,
		doctorate
	}
}
