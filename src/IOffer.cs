using UnityEngine;

/// <summary>
/// Every member is read-write, so priority and pricing can change after creation.
/// </summary>
public interface IOffer
{
	int Priority { get; set; } // Greater priority gets more chance to appear first
	int ID { get; set; }
	bool OfferDone { get; set; }
	string Title { get; set; }
	int WeaponID { get; set; }
	int WeaponUpgradeLevel { get; set; }
	bool CustomCoin { get; set; }
	int CustomCoinPrice { get; set; }
	int MoneyOrGold { get; set; } // total money or gold offered for this equipment offer
	int PercentageOffered { get; set; } // percentage of money offered
	bool CheckCondition ();
} // IOffer
