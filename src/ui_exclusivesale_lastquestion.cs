/*
 * Confirmation dialog for a pending offer. Start marks a UI window as open, and both handlers
 * clear that flag and destroy the dialog. The expire path also cancels the offer and resets the
 * weapon shop's offer state.
 */
using UnityEngine;

public class ui_exclusivesale_lastquestion : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        DeadHunter.is_ui_window_opened = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void press_expireoffer()
    {
        OffersManager.flurryCancelLastOffer();
        OffersManager.cancelLastOffer();

        WeaponShopControl mywepshop = FindObjectOfType(typeof(WeaponShopControl)) as WeaponShopControl;
        DeadHunter.is_ui_window_opened=false;

        // If no shop is found, only the offer cancel and dialog removal happen.
        if(mywepshop)
        {
            mywepshop.isoferta = false;
            mywepshop.ofertalanzada = false;
            mywepshop.aceptastelaoferta = false;
            mywepshop.rechazarofertatrasverla();
            mywepshop.atras();
        }
        Destroy(this.gameObject);
    }

    void press_continueoffer()
    {
        DeadHunter.is_ui_window_opened = false;
        Destroy(this.gameObject);
    }
}
