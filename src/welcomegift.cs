using UnityEngine;
using UnityEngine.SceneManagement;

public class welcomegift : MonoBehaviour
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

    void close()
    {
        // The gift always sends the shop to weapon id 2.
        int selectedWeaponId = 2;

        DeadHunter.is_ui_window_opened = false;

        // MESSAGE TO SHOP
        DeadHunter.shop_show_id_weapon = selectedWeaponId;
        SceneManager.LoadScene("tienda");
    }
}
