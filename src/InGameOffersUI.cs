/*
 * Shows PacksManager's current offer inside this news panel. When there is no offer it falls back
 * to NoOffersPanel and deactivates itself. PacksManager's OnNewPack event drives HandleOnNewOffer,
 * which parents the new offer under this panel, toggles visibility and calls notifyStateChange so
 * OnStateChange listeners can react. OnShow, OnHide and the delayed hide coroutine switch the
 * offer on and off and record isPanelVisible. While showPremiumAdvantages returns true, a
 * coroutine repeatedly flips the visible panel edge-on, swaps it for NoAdsOffer, later flips back,
 * and restablish then resets rotation and visibility.
 */
using System.Collections;
using UnityEngine;

public class InGameOffersUI : NewsPanelUI {

    public GameObject NoOffersPanel;

    /// <summary>
    /// Assigned in init from NoOffersPanel; when it exists, the fallback is shown or hidden by
    /// toggling this renderer rather than the whole panel object.
    /// </summary>
    MeshRenderer noOffersTextRenderer;

    public PacksManager Manager;

    public GameObject NoAdsOffer;

    Coroutine noAdsCoroutineRef;

    /// <summary>
    /// Set by OnShow and OnHide; the flip-back and restablish use it to decide whether the offer
    /// should reappear, so a panel hidden mid-animation stays hidden.
    /// </summary>
    bool isPanelVisible;

    /// <summary>
    /// Seconds NoAdsOffer stays up between the in and out flips.
    /// </summary>
    public float TimeToShowBecomeAPremium = 2f;

    /// <summary>
    /// Seconds of normal display before each flip to NoAdsOffer.
    /// </summary>
    public float FrequencyToShowBecomeAPremiumInSeconds = 2f;

    /// <summary>
    /// Subscribes here rather than in Start so no OnNewPack raised during PacksManager's Start is
    /// missed; OnDestroy removes the handler.
    /// </summary>
    protected override void OnAwake()
    {
        if (Manager)
        {
            Manager.OnNewPack += HandleOnNewOffer;
        }
    }

    /// <summary>
    /// One cycle is wait, flip in, hold, flip out and reset, repeated while showPremiumAdvantages
    /// holds; the final restablish leaves the normal panel visible once the loop ends.
    /// </summary>
    IEnumerator updateNoAdsOffer()
    {
        while (showPremiumAdvantages())
        {
            yield return new WaitForSeconds(FrequencyToShowBecomeAPremiumInSeconds);
            yield return StartCoroutine(premiumAnimationIn());
            yield return new WaitForSeconds(TimeToShowBecomeAPremium);
            yield return StartCoroutine(premiumAnimationOut());
            restablish();
        }

        restablish();
    }

    /// <summary>
    /// Flips whichever panel is on screen, the current offer or else NoOffersPanel, in two 90
    /// degree steps and swaps in NoAdsOffer at the midpoint.
    /// </summary>
    IEnumerator premiumAnimationIn()
    {
        //Prepare stuff for rotation animation
        GameObject currentPanel = Manager.CurrentOffer;
        if(!currentPanel)
        {
            currentPanel = NoOffersPanel;
        }

        // Multiplying on the right turns the panel 90 degrees about its own up axis; RotateTowards
        // moves at most 10 degrees per frame, so each half-turn takes 9 frames.
        Quaternion finalRot = currentPanel.transform.rotation * Quaternion.AngleAxis(90, Vector3.up);
        

        //Rotate to 90 degress
        while (currentPanel.transform.rotation != finalRot)
        {
            currentPanel.transform.rotation =
                               Quaternion.RotateTowards(currentPanel.transform.rotation, finalRot, 10);
            yield return 0;
        }

        //At 90 degress change to Premium Offer
        if (NoAdsOffer)
        {
            NoAdsOffer.SetActive(true);
        }
        if (Manager.CurrentOffer)
        {
            Manager.CurrentOffer.SetActive(false);
        }
        else { 
            NoOffersPanel.SetActive(false);
        }

        //Now rotate to 180
        finalRot = currentPanel.transform.rotation * Quaternion.AngleAxis(90, Vector3.up);

        //Rotate to 180 degress
        while (currentPanel.transform.rotation != finalRot)
        {
            currentPanel.transform.rotation =
                               Quaternion.RotateTowards(currentPanel.transform.rotation, finalRot, 10);
            yield return 0;
        }

        yield return 0;
    }


    /// <summary>
    /// Mirrors premiumAnimationIn, but at the edge-on midpoint it hides NoAdsOffer and restores the
    /// offer only if the panel is still visible.
    /// </summary>
    IEnumerator premiumAnimationOut()
    {
        //Prepare stuff for rotation animation
        GameObject currentPanel = Manager.CurrentOffer;
        if (!currentPanel)
        {
            currentPanel = NoOffersPanel;
        }

        Quaternion finalRot = currentPanel.transform.rotation * Quaternion.AngleAxis(90, Vector3.up);


        //Rotate to 90 degress
        while (currentPanel.transform.rotation != finalRot)
        {
            currentPanel.transform.rotation =
                               Quaternion.RotateTowards(currentPanel.transform.rotation, finalRot, 10);
            yield return 0;
        }

        //At 90 degress change to the other Offer
        if (NoAdsOffer)
        {
            NoAdsOffer.SetActive(false);
        }
        if (Manager.CurrentOffer)
        {
            Manager.CurrentOffer.SetActive(isPanelVisible);
        }
        else{
            NoOffersPanel.SetActive(true);
        }

        //Now rotate to 180
        finalRot = currentPanel.transform.rotation * Quaternion.AngleAxis(90, Vector3.up);

        //Rotate to 180 degress
        while (currentPanel.transform.rotation != finalRot)
        {
            currentPanel.transform.rotation =
                               Quaternion.RotateTowards(currentPanel.transform.rotation, finalRot, 10);
            yield return 0;
        }

        yield return 0;
    }

    /// <summary>
    /// Puts the panel back to its resting state after the flips, which leave it turned by a further
    /// 180 degrees per animation, by resetting rotation to identity and restoring which object is
    /// active.
    /// </summary>
    void restablish()
    {
        if (NoAdsOffer)
        {
            NoAdsOffer.SetActive(false);
        }
        if (Manager.CurrentOffer)
        {
            Manager.CurrentOffer.transform.rotation = Quaternion.identity;
            Manager.CurrentOffer.SetActive(isPanelVisible);
        }
        else
        {
            NoOffersPanel.transform.rotation = Quaternion.identity;
            NoOffersPanel.SetActive(true);
        }
    }

    /// <summary>
    /// With no offer yet, this shows the fallback, deactivates the panel and notifies listeners;
    /// otherwise init finishes the setup over a frame.
    /// </summary>
    protected override void OnStart()
    {
        if (Manager)
        {
            if (!Manager.CurrentOffer)
            {
                if (noOffersTextRenderer)
                {
                    noOffersTextRenderer.enabled = true;
                }
                else if (NoOffersPanel)
                {
                    NoOffersPanel.SetActive(true);
                }

                gameObject.SetActive(false);
                notifyStateChange();
            }
            else
            {
                StartCoroutine(init());
            }
        }
    }

    /// <summary>
    /// Hides the fallback first, then waits a frame and checks the offer again before starting the
    /// no-ads cycle.
    /// </summary>
    IEnumerator init()
    {
        if (NoOffersPanel)
        {
            noOffersTextRenderer = NoOffersPanel.GetComponent<MeshRenderer>();
            if (noOffersTextRenderer)
            {
                noOffersTextRenderer.enabled = false;
            }
            else
            {
                NoOffersPanel.SetActive(false);
            }
        }

        // Waiting one frame lets other Start methods in this frame, such as PacksManager's, select
        // an offer before it is checked.
        yield return 0;

        if (Manager && !Manager.CurrentOffer)
        {
            if (noOffersTextRenderer)
            {
                noOffersTextRenderer.enabled = true;
            }
            else if (NoOffersPanel)
            {
                NoOffersPanel.SetActive(true);
            }

            // Deactivating this object stops its running coroutines, so the steps below run only
            // when an offer exists.
            gameObject.SetActive(false);
            notifyStateChange();
        }

        if (NoAdsOffer)
        {
            NoAdsOffer.SetActive(false);
        }

        if (showPremiumAdvantages())
        {
            // The reference is kept so HandleOnNewOffer can stop this cycle.
            noAdsCoroutineRef = StartCoroutine(updateNoAdsOffer());
        }
    }


    /// <summary>
    /// Runs on every OnNewPack, including when the offer was removed, so the panel is shown or
    /// hidden to match PacksManager.CurrentOffer.
    /// </summary>
    void HandleOnNewOffer()
    {
        if (Manager.CurrentOffer)
        {
            // The offer is placed under this panel with zeroed local position and rotation and
            // unit scale, so it sits exactly where the panel is.
            Manager.CurrentOffer.transform.parent = transform;
            Manager.CurrentOffer.transform.localPosition = Vector3.zero;
			Manager.CurrentOffer.transform.localRotation = Quaternion.identity;
			Manager.CurrentOffer.transform.localScale = Vector3.one;

            if (noOffersTextRenderer)
            {
                noOffersTextRenderer.enabled = false;
            }
            else if (NoOffersPanel)
            {
                NoOffersPanel.SetActive(false);
            }

            gameObject.SetActive(true);
            notifyStateChange();
        }
        else
        {
            gameObject.SetActive(false);
            notifyStateChange();
        }

        //Destroy NO ADS Coroutine if needed
        if (!showPremiumAdvantages())
        {
            if (noAdsCoroutineRef != null)
            {
                StopCoroutine(noAdsCoroutineRef);
                restablish();
            }
        }
    }

    public override void OnShow()
    {
        if (Manager && Manager.CurrentOffer)
        {
            // This cancels a pending delayed hide; stopping by name works only because OnHide
            // started hide by the same name.
            StopCoroutine("hide");
            // While NoAdsOffer is on screen the offer is not reactivated; isPanelVisible lets the
            // flip-back restore it instead.
            if (Manager.CurrentOffer && (!NoAdsOffer || !NoAdsOffer.activeSelf))
            {
                OfferUIPanel panel = Manager.CurrentOffer.GetComponent<OfferUIPanel>();
                if (panel)
                {
                    panel.OnShow();
                }
                Manager.CurrentOffer.SetActive(true);
            }
        }
        isPanelVisible = true;
    }

    public override void OnHide()
    {
        if (Manager)
        {
            // Started by name so OnShow can cancel it with StopCoroutine("hide").
            StartCoroutine("hide");
        }
        isPanelVisible = false;
    }

    IEnumerator hide()
    {
        // The short delay lets an OnShow that follows immediately cancel the hide before the offer
        // is deactivated.
        yield return new WaitForSeconds(0.025f);

        if (Manager.CurrentOffer)
        {
            OfferUIPanel panel = Manager.CurrentOffer.GetComponent<OfferUIPanel>();
            if (panel)
            {
                panel.OnHide();
            }
            Manager.CurrentOffer.SetActive(false);
        }
    }

    void OnDestroy()
    {
        if (Manager)
        {
            // Removes the handler so PacksManager does not call into this destroyed panel.
            Manager.OnNewPack -= HandleOnNewOffer;
        }
    }

    bool showPremiumAdvantages()
    {
        return false;
    }

    /// <summary>
    /// Reuses an existing "uiIAPurchases" object or creates one, then asks its DHStorekit to
    /// preload the store.
    /// </summary>
    public void NoAds_OnClick()
    {
        GameObject IAPurchases = GameObject.Find("uiIAPurchases");
        if (!IAPurchases)
        {
            IAPurchases = Instantiate(Resources.Load("Prefabs/uiIAPurchases")) as GameObject;
            // Naming the instance makes the next GameObject.Find locate it instead of creating
            // another.
            IAPurchases.name = "uiIAPurchases";
        }

        DHStorekit storeManager = IAPurchases.GetComponent<DHStorekit>();
        if (storeManager)
        {
            storeManager.pre_load_store(3, null);
        }
    }
}
