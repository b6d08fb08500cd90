/*
 * Decides which GameObject is the current offer: the starter pack object while StarterPackUI
 * reports it active, otherwise a panel instantiated for the first IAPManager pack in the current
 * region that is not the starter pack. New-pack and purchase events from IAPManager, and the
 * starter pack toggle, trigger reselection, and listeners are told through OnNewPack.
 */
using System.Collections.Generic;
using UnityEngine;

public class PacksManager : MonoBehaviour {

    public delegate void NewPackAvailableDelegate();
    public starterpack_counterdown StarterPackUI;

    public event NewPackAvailableDelegate OnNewPack;

    GameObject currentOffer;

    public GameObject CurrentOffer {
        get
        {
            return currentOffer;
        } 
    }

    void Awake()
    {
        IAPManager.OnNewPacks += OnNewPacksAvailable;
        IAPManager.OnPackPurchased += OnPackPurchased;
        if (StarterPackUI)
        {
            StarterPackUI.OnActive += StarterPack_OnAvailable;
        }
    }

    void OnPackPurchased(string obj)
    {
        SelectPackToShow();
    }

    void SelectPackToShow()
    {
        List<Pack> packs = IAPManager.ObtainWeaponsPack();
		int currentRegion = GetCurrentRegion ();
        // The starter pack object belongs to StarterPackUI, so only instantiated offers are
        // destroyed.
        if (packs.Count == 0)
        {
            if (currentOffer && currentOffer != StarterPackUI.starter_obj)
            {
                Destroy(currentOffer);
                currentOffer = null;
            }
        }
        else
        {
            for (int i = 0; i < packs.Count; i++)
            {
				if (packs[i].Region == currentRegion && packs[i].Name != STARTER_PACK_NAME)
                {
                    GameObject oldOffer = currentOffer;
                    // The new panel is created before the old one is destroyed; if no pack
                    // matches, the current offer is kept.
                    currentOffer = IAPManager.InstantiatePanelPrefab(packs[i]);
                    if (oldOffer && oldOffer != StarterPackUI.starter_obj)
                    {
                        Destroy(oldOffer);
                    }
                    break;
                }
            }
        }

        notifyNewPackAvailable();
    }

    void OnNewPacksAvailable(int obj)
    {
        SelectPackToShow();
    }

    private const string STARTER_PACK_NAME = "STARTER PACK";

    void StarterPack_OnAvailable(bool active)
    {
        if (!active)
        {
            if (currentOffer == StarterPackUI.starter_obj)
            {
                currentOffer = null;
                SelectPackToShow();
            }
        }
        else
        {
            currentOffer = StarterPackUI.starter_obj;
            notifyNewPackAvailable();
        }

    }

    void notifyNewPackAvailable()
    {
        if (OnNewPack != null)
        {
            OnNewPack();
        }
    }

    void Start()
    {
        if (!IAPManager.IAPlist_PRE_loaded)
        {
            IAPManager.Load_IAPs();
        }
        SelectPackToShow();
    }

	/// <summary>
	/// Returns the highest unlocked region from 1 to 5; for example, with regions 1, 2 and 4
	/// unlocked it returns 4, and with none it returns 0.
	/// </summary>
	public int GetCurrentRegion(){
		int currentRegion = 0;
		for (int i = 1; i <= 5; i++)
		{
			if (SaveLoadData.loadInt("region_unlocked_" + i, 0) == 1)
			{
				currentRegion = i;
			}
		}
		return currentRegion;
	}

    void OnDestroy()
    {
        IAPManager.OnNewPacks -= OnNewPacksAvailable;
        IAPManager.OnPackPurchased -= OnPackPurchased;
        if (StarterPackUI)
        {
            StarterPackUI.OnActive -= StarterPack_OnAvailable;
        }
    }

}
