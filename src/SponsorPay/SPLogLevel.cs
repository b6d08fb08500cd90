/*
 * SponsorPay log levels, from Verbose at 0 up to Off at 6.
 */
namespace SponsorPay
{
	public enum SPLogLevel {
		Verbose,
		Debug,
		Info,
		Warn,
		Error,
		Fatal,
		Off
	}
}
