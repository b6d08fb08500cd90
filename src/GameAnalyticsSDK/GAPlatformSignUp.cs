/*
 * Sign-up platform choices, iOS as 0 and Android as 1, without None.
 */
namespace GameAnalyticsSDK
{
    public enum GAPlatformSignUp
    {
	    iOS = 0,
	    Android = 1
    }
}
