/*
 * Panel that hides itself once the player has paid. At start it checks the saved "usuarioPago"
 * flag and listens for any pack purchase, and its button opens the in-app store.
 */
using UnityEngine;

public class NoAdsPanelUI : NewsPanelUI
{
    protected override void OnStart()
    {
        base.OnStart();
        IAPManager.OnPackPurchased += HandleOnPackPurchased;
        if(SaveLoadData.loadInt("usuarioPago", 0) == 1)
        {
            gameObject.SetActive(false);
            notifyStateChange();
        }
    }

    /// <summary>
    /// The pack name is ignored, so any purchase hides the panel.
    /// </summary>
    void HandleOnPackPurchased(string obj)
    {
        gameObject.SetActive(false);
        notifyStateChange();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // The event is static, so without this the destroyed panel would stay referenced by it.
        IAPManager.OnPackPurchased -= HandleOnPackPurchased;
    }

    public void NoAds_OnClick()
    {
        GameObject go = GameObject.Find("uiIAPurchases");
        if (!go)
        {
            go = Instantiate(Resources.Load("Prefabs/uiIAPurchases")) as GameObject;
            go.name = "uiIAPurchases";
        }
        
        DHStorekit dh = go.GetComponent<DHStorekit>();
        if(dh)
        {
            dh.pre_load_store(3);    
        }
    }

}
