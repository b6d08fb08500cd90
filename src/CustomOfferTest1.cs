/*
 * Supplies an IOffer whose properties are plain settable values that keep their type defaults
 * until set, and whose condition check returns false in every case.
 */
using UnityEngine;

public class CustomOfferTest1 : IOffer
{
    #region Interface Implementation
    public int Priority { get; set; }
    public int ID { get; set; }
    public bool OfferDone { get; set; }
    public string Title { get; set; }
    public int WeaponID { get; set; }
    public int WeaponUpgradeLevel { get; set; }
    public bool CustomCoin { get; set; }
    public int CustomCoinPrice { get; set; }
    public int MoneyOrGold { get; set; }
    public int PercentageOffered { get; set; }
    public bool CheckCondition()
    {
        return false;
    }
    #endregion
}
