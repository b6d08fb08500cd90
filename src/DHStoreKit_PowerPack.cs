/*
 * Sells one Google Play product that grants weapon items, shows its store price, and restarts the
 * current game once it is bought. Start loads the pack list and starts billing. OnEnable hooks the
 * static billing events. The billing-supported callback enables payments and queries inventory for
 * every pack id, and the inventory callback fills in this product's price and analytics values.
 * The purchase callback adds the items, updates saved purchase counters, reports metrics and
 * closes the offer.
 */
using System.Collections.Generic;

using UnityEngine;

using GameAnalyticsSDK;

public class DHStoreKit_PowerPack : MonoBehaviour
{
	private string preciotext;
	public GameObject precioobj;
	
	/// <summary>
	/// Set only by the billing-supported or not-supported callbacks, and false until one of them
	/// fires, so purchase_pack does nothing before then.
	/// </summary>
	private bool canMakePayments;

	public tk2dTextMesh precioenpantalla;

	/// <summary>
	/// Amount and currency sent with the analytics purchase event; both are overwritten when the
	/// inventory query returns this product.
	/// </summary>
	private int ga_amount;
	private string ga_currency = "USD";

	const string productidentifier = "com.peltara.zhunter.powerpack";
	const string ga_signature = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	void Start()
	{

		if( DeadHunter.ALLOW_LOGGER ) {
		
			ScreenCapture.logger_add_line( "SE ABRE OFERTA DE POWERUP DE COMPRA DIRECTA" );	
		}


		// The price stays hidden until the inventory query returns this product's price.
		precioobj.SetActive(false);
		
		// billingSupportedEvent builds its SKU list from IAPManager.NumPacks and GetId, so the
		// pack list needs to be loaded before billing reports support.
		if (!IAPManager.IAPlist_PRE_loaded) {
			
			IAPManager.Load_IAPs ();
		}		
		
		GoogleIAB.init (DeadHunter.iabbillingid);
		
		GoogleIAB.setAutoVerifySignatures (true);
	
	}	
	
	void Update () {

	}
	
	/**
	 * Purchases the pack selected with the associated idAppStore.
	 */
	private void purchase_pack()
	{
		if (canMakePayments) {
			GoogleIAB.purchaseProduct (productidentifier);
		}
	}
	/// <summary>
	/// These are static events, so each subscription is removed again in OnDisable; without that,
	/// an inactive offer would keep receiving billing callbacks.
	/// </summary>
	void OnEnable()
	{
		// Listen to all impoant events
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
		// Remove all event handlers
		
		// Google IAB events listeners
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
	
	#region Google IAB Events
	
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
		canMakePayments = true;
		
		//Cargando IAPs de Google Play
		string [] itemIds= new string[IAPManager.NumPacks];
		// Queries every pack id that IAPManager lists, not only this product, so the inventory
		// response also carries other packs' SKUs.
		for (int i=0; i<IAPManager.NumPacks; i++) {
			itemIds[i]= IAPManager.GetId (i);
			Debug.Log ("GoogleIAB SKU:"+itemIds[i]);	
		}
		
		
		GoogleIAB.queryInventory (itemIds);
		
		
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		canMakePayments = false;
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Debug.Log( "productListReceivedEvent. total products received: " + skus.Count );
		
		IAPManager.IAPlist_loaded = true;

		//Mostrando Precio
		foreach (GoogleSkuInfo skuInfo in skus) {
			Debug.Log(skuInfo.ToString() + "\n");
			
			// Only the matching product updates the label and the analytics currency and amount;
			// other SKUs are only logged.
			if(skuInfo.productId==productidentifier)
			{
				preciotext=skuInfo.price;
				precioobj.SetActive(true);
				precioenpantalla.text = skuInfo.price;
				precioenpantalla.Commit ();

				//GA
				ga_currency = skuInfo.priceCurrencyCode;
				int.TryParse (skuInfo.price, out ga_amount);
			}

			Debug.Log ("CURRENCY: " + ga_currency + " AMOUNT:" + ga_amount);
		}
		
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		 
	}
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "productPurchaseAwaitingConfirmationEvent: " + purchase.productId );

		//Buscamos la oferta
		if (purchase.productId == productidentifier) {

			// Players with no saved nIAP key receive 20 of each of weapons 12, 13 and 16; everyone
			// else receives 10 of each.
			if (!PlayerPrefs.HasKey("nIAP")) {
				purchase_Weapon(12, 20, 0);		
				purchase_Weapon(13, 20, 0);		
				purchase_Weapon(16, 20, 0);		
			} else {
				purchase_Weapon(12, 10, 0);		
				purchase_Weapon(13, 10, 0);		
				purchase_Weapon(16, 10, 0);	
			}		

			SaveLoadData.saveInt ("usuarioPago", 1, false);	
			// A missing key counts as 0, so the first purchase stores 1 and a stored 2 becomes 3.
			int comprasIAP = PlayerPrefs.GetInt ("comprasIAP",0);
			PlayerPrefs.SetInt ("comprasIAP", comprasIAP + 1);

			Metricas.flurry_logCompraIAP(productidentifier, DeadHunter.ultima_pantalla_visitada);

			if (DeadHunter.sendGA) {
				GA_Business.NewEventGooglePlay (ga_currency, ga_amount, "Pack", purchase.productId, "shop", purchase.signature, ga_signature);
			}

			if( DeadHunter.ALLOW_LOGGER ) {
			
				ScreenCapture.logger_add_line( "HA COMPRADO LA OFERTA DE POWERUP DE COMPRA DIRECTA" );
				ScreenCapture.activaEnvioLogger(productidentifier);  
			}

			// Runs last so the offer closes only after the items and counters are saved.
			reiniciar_partida();
		}
	}

	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}
	
	
	void purchaseFailedEvent( string error, int response )
	{
		Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response );
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}
	
	
	#endregion
		
	/// <summary>
	/// Adds to the count stored under the weapon's prefab name, with a missing key counting as 0: a
	/// stored 5 plus cantidad 20 saves 25.
	/// </summary>
	private void purchase_Weapon(int ID_WEAPON, int cantidad, int level) {
		int value = SaveLoadData.loadInt(WeaponsManager.arma_prefab_name[ID_WEAPON],0);
		value += cantidad;
		SaveLoadData.saveInt(WeaponsManager.arma_prefab_name[ID_WEAPON],value,false);
	}

	private void reiniciar_partida(){
		DeadHunter.is_ui_window_opened = false;
		ui_resultado cs_ui_result = (ui_resultado)FindObjectOfType(typeof(ui_resultado));
		// Deactivating this object also runs OnDisable, which unsubscribes from the billing events
		// before the restart is requested.
		this.gameObject.SetActive(false);
		// If the scene has no ui_resultado, the offer closes without a restart.
		if (cs_ui_result) {
			cs_ui_result.reiniciar ();
		}
	}
}
