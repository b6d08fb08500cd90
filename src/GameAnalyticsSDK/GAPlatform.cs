/*
 * GameAnalyticsSDK platform values, with None as the default zero value.
 */
namespace GameAnalyticsSDK
{
    public enum GAPlatform
    {
        None,
        iOS,
        Android
    }
}
