/*
 * One purchasable pack in the in-app store. updateText reads the title, price, coin amount and
 * icon index from IAPManager at IAPProductsList_index. It then fills the labels, applying
 * special-pack, starter-pack and new-survival-pack overrides depending on the flags and
 * PlayerPrefs keys. Special and double packs stop before the coin, icon and deal sections.
 * press_button hands the stored price and currency to the shared DHStorekit and starts the
 * purchase by productidentifier.
 */
using UnityEngine;

public class DHStoreKit_Item : MonoBehaviour {

    public bool storekit_loaded;
    public string storekit_loaded_title;
    public string storekit_loaded_formattedPrice;
    public string storekit_price;
    public string storekit_moneda;
    public DHStorekit storekit;
    public int IAPProductsList_index;
    public string productidentifier;
    public int type_product;

    public tk2dTextMesh pack_text;
    public tk2dTextMesh button_text;
    public tk2dTextMesh item_text;
    public tk2dTextMesh level_text;
    public tk2dTextMesh level2_text;

    public GameObject icon_money;
    public GameObject icon_gold;

    public bool starterpack;
    public GameObject starter_counter_obj;
    public tk2dTextMesh starterpack_countertext;
    public starterpack_counterdown starter_script;
    public tk2dTextMesh starterPack_power1_uds_text;
    public tk2dTextMesh starterPack_power2_uds_text;
    public tk2dTextMesh starterPack_power3_uds_text;

    public bool specialpack;
    public int special_pack_weapon_primary_id;
    public int special_pack_weapon_secundary_id;
    public int special_pack_weapon_level;
    public int special_pack_spankys;
    public int special_pack_hollowbullets;
    public int special_pack_radar;
    public int special_pack_dogs;
    public int special_pack_rockets;
    public int special_pack_gold;
    public int special_pack_money;

    public bool doublepack;

    public bool dailyconsumiblespack;

    public GameObject[] packs_icons;

    public tk2dTextMesh powerpack_1_text;
    public tk2dTextMesh powerpack_2_text;
    public tk2dTextMesh powerpack_3_text;

    public int isDeal;
    public GameObject dealicon;
    public int porcentaje;
    public GameObject porcentageobj;
    public tk2dTextMesh porcentaje_value;

    public GameObject btn_buy;

    public bool isNEWSurvivalPack;
    public tk2dTextMesh ABvalue_money;
    public tk2dTextMesh ABvalue_gold;
   
// Use this for initialization
	void Start () {
        // An inspector-assigned DHStorekit takes priority; otherwise the first one found in the
        // scene is used.
        if (!storekit)
        {
            storekit = FindObjectOfType(typeof(DHStorekit)) as DHStorekit;
        }
	}
	
	// Update is called once per frame
	void Update () {
	    // Mirrors the starter countdown text every frame. Once the last-chance offer has been
	    // shown in this session, or stored as shown, it shows zeros instead.
	    if(starterpack && starter_script){
            if(DeadHunter.starterlastopportunidad || PlayerPrefs.GetInt("starterlastoffer",0) == 1){
                
                starterpack_countertext.text = "00:00:00";
            }
            else
            {
                starterpack_countertext.text = starter_script.countertext.text;
            }
            starterpack_countertext.Commit();
        }
	}

    public void updateText()
    {
        // When not yet loaded, title and formatted price are fetched from IAPManager. When loaded,
        // only the title is re-read and the buy button is shown, and the price label uses whatever
        // is already in storekit_loaded_formattedPrice.
        if (!storekit_loaded)
        {
            storekit_loaded_title = IAPManager.GetTitle(IAPProductsList_index);
            print("---------------" + storekit_loaded_title);
            storekit_loaded_formattedPrice = IAPManager.GetMoney(IAPProductsList_index);

            // A SetLanguageText on the label takes the title as its key so it can re-translate and
            // fit the text itself. Otherwise the label is translated directly.
            SetLanguageText lc = pack_text.GetComponent<SetLanguageText>();
            if (lc != null)
            {
                lc.textKey = storekit_loaded_title;
                lc.updatetext();
            }
            else {
                pack_text.text = LoadLanguage.gettext(storekit_loaded_title);
            }
        }
        else
        {
            SetLanguageText lc = pack_text.GetComponent<SetLanguageText>();
            if (lc != null)
            {
                lc.textKey = IAPManager.GetTitle(IAPProductsList_index);
                lc.updatetext();
            }
            else {
                pack_text.text = LoadLanguage.gettext(IAPManager.GetTitle(IAPProductsList_index));
            }

        if (btn_buy != null)
        {
            btn_buy.SetActive(true);
        }

        }
        
        button_text.text = storekit_loaded_formattedPrice;
        button_text.Commit();

        // Level text is shown one above the stored value. For example, level 2 displays the
        // translated "LEVEL" followed by 3. Level 0 leaves the labels unchanged.
        if(specialpack && level_text != null && level2_text != null && special_pack_weapon_level != 0){
            level_text.text = LoadLanguage.gettext("LEVEL") + " " + (special_pack_weapon_level + 1);
            level2_text.text = LoadLanguage.gettext("LEVEL") + " " + (special_pack_weapon_level + 1);
            level_text.Commit();
            level2_text.Commit();
        }

        // Without the "nIAP" key, special packs grant and display 20 of each of the three power
        // items, overriding inspector values.
        if(specialpack && powerpack_1_text != null && !PlayerPrefs.HasKey("nIAP")){
            special_pack_spankys = 20;
            special_pack_radar = 20;
            special_pack_hollowbullets = 20;
            powerpack_1_text.text = "20";
            powerpack_1_text.Commit();
            powerpack_2_text.text = "20";
            powerpack_2_text.Commit();
            powerpack_3_text.text = "20";
            powerpack_3_text.Commit();
        }
            
        if (starterpack)
        {
            // The pack's countdown widget is shown only when a starterpack_counterdown exists in
            // the scene. Update then copies its text.
            starter_script = FindObjectOfType(typeof(starterpack_counterdown)) as starterpack_counterdown;
            if (starter_script)
            {
                if (starter_counter_obj != null)
                {
                    starter_counter_obj.SetActive(true);
                }
                if(!PlayerPrefs.HasKey("nIAP") && starterPack_power1_uds_text != null){
                    starterPack_power1_uds_text.text = "10";
                    starterPack_power1_uds_text.Commit();
                    starterPack_power2_uds_text.text = "10";
                    starterPack_power2_uds_text.Commit();
                    starterPack_power3_uds_text.text = "10";
                    starterPack_power3_uds_text.Commit();
                }
            }
            else if (starter_counter_obj != null)
            {
                starter_counter_obj.SetActive(false);
            }
        }
        // With the "nPack" key, new survival packs give 1500 money and 10 gold, and show both
        // values.
        if(specialpack && isNEWSurvivalPack && PlayerPrefs.HasKey("nPack")){
            ABvalue_money.text = "+1500";
            ABvalue_gold.text = "+10";
            ABvalue_money.Commit();
            ABvalue_gold.Commit();
            special_pack_gold = 10;
            special_pack_money = 1500;
        }
        if (specialpack)
        {
            return;
        }
        if (doublepack)
        {
            return;
        }
      

        item_text.text = IAPManager.GetCoins(IAPProductsList_index) + string.Empty;
        item_text.Commit();


        // Type 1 shows the gold icon with gradient 7, type 2 shows the money icon with gradient 0,
        // and type 3 hides both icons and the amount. Any other value leaves the icons as they
        // were.
        switch (type_product)
        {
            case 1:
                icon_money.SetActive(false);
                icon_gold.SetActive(true);
                item_text.textureGradient = 7;
                item_text.Commit();
                break;
            case 2:
                icon_money.SetActive(true);
                icon_gold.SetActive(false);
                item_text.textureGradient = 0;
                item_text.Commit();
                break;
            case 3:
                icon_money.SetActive(false);
                icon_gold.SetActive(false);
                item_text.gameObject.SetActive(false);
                break;
        }

        // The icon index is 1-based. For example, 1 activates packs_icons[0]. Zero or anything
        // above the array length shows no icon.
        int idicon = IAPManager.GetIcon(IAPProductsList_index);
        if (idicon > 0 && idicon <= packs_icons.Length) {
            packs_icons[idicon - 1].SetActive(true);
        }

        if (isDeal == 1)
        {
            if (dealicon)
            {
                dealicon.SetActive(true);
            }
        }
        else if (dealicon)
        {
            dealicon.SetActive(false);
            
        }
        // A positive porcentaje shows a badge. For example, 30 displays "30%".
        if (porcentaje > 0)
        {
            if (porcentageobj)
            {
                porcentageobj.SetActive(true);
                porcentaje_value.text = porcentaje + "%";
                porcentaje_value.Commit();
            }
        }
        else if (porcentageobj)
        {
            porcentageobj.SetActive(false);
        }
    }

    public void press_button()
    {
        // Currency and parsed price are placed on the store before buying so it can use them for
        // the purchase. A price string that fails to parse becomes 0.
        storekit.temp_compra_moneda = storekit_moneda;
        double temp_storekit_price = 0;
        double.TryParse(storekit_price, out temp_storekit_price);
        storekit.temp_compra_preciofinal = temp_storekit_price;
        print(storekit_moneda + "-----press_button----" + storekit_price + "-------------" + temp_storekit_price + "------" + productidentifier);
        
            storekit.buyproduct(productidentifier);
        
    }
}
