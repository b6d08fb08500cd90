/*
 * Sells one one-off pack through Google Play in-app billing and unlocks it locally once it is
 * bought. Start skips everything when the saved "editorplus" value is "Z". Otherwise it loads the
 * IAP list if needed and starts billing, and the handlers registered in OnEnable take over from
 * there. When billing is supported, purchases are allowed and every pack id is queried. The
 * inventory reply shows this product's price and slides the banner in. A successful purchase
 * stores the unlock, counts it, reports it and reloads the "ServerMaps" scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using GameAnalyticsSDK;

public class DHStoreKit_PowerUps : MonoBehaviour {

    private string  preciotext			= "";
    public  GameObject	 precioobj;
	public GameObject	 master;
    /// <summary>
    /// Stays false until billingSupportedEvent fires, so purchase_pack does nothing before billing
    /// is confirmed. It becomes false again after billingNotSupportedEvent.
    /// </summary>
    private bool           canMakePayments		= false;
    public  tk2dTextMesh precioenpantalla;
	public GameObject banner;
	
	/// <summary>
	/// Price and currency sent with the analytics purchase event; they keep 0 and "USD" unless the
	/// inventory reply contains this product.
	/// </summary>
	private int ga_amount = 0;
    private string  ga_currency       = "USD";

    // Productos
    private string productidentifier	="com.peltara.zhunter.editorpack";
    /// <summary>
    /// Passed as the last argument of the Google Play business event in purchaseSucceededEvent.
    /// </summary>
    private string  ga_signature      = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    void Start()
    {
        // The price object stays hidden until the inventory reply supplies this product's price.
        precioobj.SetActive(false);

        //Un vez que el jugador compra el pack , la palabra a in se cambia por z
        string valorPower = PlayerPrefs.GetString("editorplus", "A");

        // A stored "Z" means the pack was already bought. Disabling the object also runs
        // OnDisable, which unsubscribes every billing handler, and the return skips billing setup.
        if (valorPower == "Z")
        {
            gameObject.SetActive(false);
            return;
        }


        // Loads the IAP list only while the preload flag is still false.
        if (!IAPManager.IAPlist_PRE_loaded)
        {
            IAPManager.Load_IAPs();
        }

        // Billing starts here, after OnEnable has already subscribed the handlers, so the
        // supported or not-supported reply reaches this object. Signatures are set to be verified
        // automatically.
        GoogleIAB.init(DeadHunter.iabbillingid);
        GoogleIAB.setAutoVerifySignatures(true);
    }

   

    void Update()
    {
    }


    /// <summary>
    /// Shows the pack window and sets the shared DeadHunter flag for an open UI window;
    /// close_purchasepack clears it.
    /// </summary>
    void open_purchasepack()
    {
		DeadHunter.is_ui_window_opened = true;
        master.SetActive(true);
    }

    void close_purchasepack()
    {
		DeadHunter.is_ui_window_opened = false;
        master.SetActive(false);
    }

    /// <summary>
    /// Asks for a purchase only after billing was reported supported; the result comes back through
    /// purchaseSucceededEvent or purchaseFailedEvent.
    /// </summary>
    void purchase_pack()
    {
        if (canMakePayments)
        {
            GoogleIAB.purchaseProduct(productidentifier);
        }
    }

    /// <summary>
    /// These are static events, so each subscription here must be matched in OnDisable; otherwise a
    /// disabled or destroyed object would still receive callbacks.
    /// </summary>
    void OnEnable()
    {
        // Connect to IAB object and register all event handlers
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    void OnDisable()
    {
        // Remove all listeners
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    // Initialized
    void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent");
        canMakePayments = true;

        // Query the inventory now that the billing product is setup. Pass in all the SKU's (aka productId's) that you want to get
        // information about.
        string[] queryArray = new string[IAPManager.NumPacks];
        // Example: with NumPacks 3 the query holds the ids for indexes 0, 1 and 2, so this product
        // is priced only if it is one of them.
        for (int i = 0; i < IAPManager.NumPacks; i++)
        {
            queryArray[i] = IAPManager.GetId(i);
            Debug.Log("GoogleIAB SKU:" + queryArray[i]);
        }
        GoogleIAB.queryInventory(queryArray);
    }

    // Not initialized
    void billingNotSupportedEvent(string error)
    {
        canMakePayments = false;
        Debug.Log("billingNotSupportedEvent: " + error);
    }

    // Query Inventory
    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        Debug.Log("productListReceivedEvent. total products received: " + skus.Count);
        // Marks the list as loaded whether or not this product appears in skus.
        IAPManager.IAPlist_loaded = true;

        foreach (GoogleSkuInfo skuInfo in skus)
        {
            Debug.Log(skuInfo.ToString() + "\n");
            // Only this product's entry updates the display; other SKUs are just logged.
            if (skuInfo.productId == productidentifier)
            {
                preciotext = skuInfo.price;
                precioobj.SetActive(true);
                precioenpantalla.text = skuInfo.price;
                precioenpantalla.Commit();
				// Slides the banner to local y 21.65 over one second after a one-second delay, so
				// it appears only once a price is known.
				iTween.MoveTo(banner , iTween.Hash("y", 21.65f,  "islocal" , true, "time" ,1, "delay",1, "easetype", iTween.EaseType.easeOutCubic));
                ga_currency = skuInfo.priceCurrencyCode;
                // int.TryParse accepts only plain integer text. For any other price text ga_amount
                // becomes 0, which is the amount later sent to analytics.
                int.TryParse(skuInfo.price, out ga_amount);
            }
        }

    }

    void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
    }


    /// <summary>
    /// Nothing is done here; the purchase is acted on in purchaseSucceededEvent.
    /// </summary>
    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
    }

    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("productPurchaseAwaitingConfirmationEvent: " + purchase.productId);
        // Purchases of other products are only logged.
        if (purchase.productId == productidentifier)
        {
          
            // Storing "Z" under "editorplus" makes Start disable this object on later runs;
            // extraHearts and the paying-user flag are set alongside it.
            PlayerPrefs.SetString("editorplus", "Z");
            PlayerPrefs.SetInt("extraHearts", 1);
            SaveLoadData.saveInt("usuarioPago", 1, false);
            // Actualizamos contador de compras IAP del usuario
            int comprasIAP = PlayerPrefs.GetInt("comprasIAP", 0);
            // Example: a stored count of 2 becomes 3, and a missing key counts from 0 and becomes
            // 1.
            PlayerPrefs.SetInt("comprasIAP", comprasIAP + 1);
            Metricas.flurry_logCompraIAP(productidentifier, DeadHunter.ultima_pantalla_visitada);

            if (DeadHunter.sendGA)
            {
                // Reports the currency and amount taken from the inventory reply, together with
                // the purchase signature.
                GA_Business.NewEventGooglePlay(ga_currency, ga_amount, "Pack", purchase.productId, "shop", purchase.signature, ga_signature);
            }
            DeadHunter.is_ui_window_opened = false;

            // Loading a new scene ends this screen, so the window flag is cleared just before.
            UnityEngine.SceneManagement.SceneManager.LoadScene("ServerMaps");
        }

    }

    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
        // Clears the pending-consume marker only when it names the product just consumed; a marker
        // for another product stays.
        if (PlayerPrefs.HasKey("consumopendiente") && PlayerPrefs.GetString("consumopendiente", string.Empty) == purchase.productId)
        {
            PlayerPrefs.DeleteKey("consumopendiente");
        }
    }

    void purchaseFailedEvent(string error, int response)
    {
        Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);
    }

    void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
    }
}
