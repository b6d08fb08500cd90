/// <summary>
/// Popup kinds numbered 0 to 4: rate, gift, daily, one-time offer, starter pack.
/// </summary>
public enum PopUpType 
{
    RATE_POPUP = 0,
    GIFT = 1,
    DAILY_POPUP = 2,
    ONE_TIME_OFFER_POPUP = 3,
    STARTERPACK_POPUP =4
} // PopUpType	
