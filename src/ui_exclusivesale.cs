/*
 * Presents a one-time weapon offer from OffersManager. When no offer is pending (OfferToShow is
 * -1), Start goes straight to the last-question panel. Otherwise it shows the offer panel, spawns
 * the offered weapon's menu model as a spinning preview and fills the texts from the IOffer. The
 * player can open the shop on that weapon, or press_nothanks to reach the last-question panel,
 * from which press_expire_offer cancels the offer and destroys the window.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ui_exclusivesale : MonoBehaviour
{

   public Transform arma_ref_pos;

   public tk2dTextMesh textooferta;
   public tk2dTextMesh textoarma;
   public tk2dTextMesh textolevel;
   public tk2dTextMesh textoporcentaje;

   public int id_OFERTA;

   private int id_arma_ofertada;

   public GameObject circuloDescuento;

   public GameObject offer_obj;
   public GameObject offer_lastquestion;


   // Use this for initialization
   void Start()
   {
      if (OffersManager.OfferToShow == -1)
      {
         // With no offer, Start stops here: no model is spawned and is_ui_window_opened is left
         // unchanged.
         press_nothanks();
         return;
      }
      if (offer_lastquestion)
      {
         offer_lastquestion.SetActive(false);
      }

      if (offer_obj)
      {
         offer_obj.SetActive(true);
      }

      IOffer offer = OffersManager.GetOfferToShow();

      id_arma_ofertada = offer.WeaponID;


      DeadHunter.is_ui_window_opened = true;


      string resource_name_asset = "Prefabs/" + WeaponsManager.arma_prefab_name[id_arma_ofertada] + "_menu";


      GameObject element = Instantiate(Resources.Load(resource_name_asset), arma_ref_pos.transform.position, Quaternion.Euler(new Vector3(9f, 223f, 16f))) as GameObject;


      element.transform.parent = arma_ref_pos;


      Transform[] transforms = element.GetComponentsInChildren<Transform>();

      foreach (Transform childtrans in transforms)
      {

         // GetComponentsInChildren includes the root, so every spawned transform ends up on layer
         // 10.
         childtrans.gameObject.layer = 10;
      }


      element.layer = 10;

      // Adds 360 degrees about y every 15 seconds, at a linear rate, without end.
      iTween.RotateAdd(element, iTween.Hash("y", 360, "time", 15, "easetype", "linear", "looptype", iTween.LoopType.loop));





      updatetext(offer);

      if (DeadHunter.ALLOW_LOGGER)
      {
         ScreenCapture.logger_add_line("OFERTA ONE TIME ID: " + OffersManager.OfferToShow + " ARMA:" + WeaponsManager.arma_name[id_arma_ofertada]);
      }

   }


   void updatetext(IOffer offer)
   {

      // A custom-coin offer leaves the percentage out of the sentence and hides the discount
      // circle, but textoporcentaje is still filled below.
      if (!offer.CustomCoin)
      {
         textooferta.text = LoadLanguage.gettext("It's a great time to get this weapon") + ": " + WeaponsManager.arma_name[id_arma_ofertada] + " " + LoadLanguage.gettext("is") + " " + offer.PercentageOffered + "% " + LoadLanguage.gettext("off!") + " " + LoadLanguage.gettext("Buy it now");
         circuloDescuento.SetActive(true);
      }
      else
      {
         textooferta.text = LoadLanguage.gettext("It's a great time to get this weapon") + ": " + WeaponsManager.arma_name[id_arma_ofertada];
         circuloDescuento.SetActive(false);
      }
      textooferta.Commit();

      textoarma.text = WeaponsManager.arma_name[id_arma_ofertada];
      textoarma.Commit();

      // The shown level is one above WeaponUpgradeLevel; for example, 2 shows UPGRADE TO LEVEL 3.
      textolevel.text = LoadLanguage.gettext("UPGRADE TO LEVEL") + " " + (1 + offer.WeaponUpgradeLevel);
      textolevel.Commit();


      textoporcentaje.text = offer.PercentageOffered + "%";
      textoporcentaje.Commit();

   }

   // Update is called once per frame
   void Update()
   {

   }

   void press_viewsale()
   {

      DeadHunter.shop_show_id_weapon = id_arma_ofertada;

      // The weapon id is stored before the delayed load of the tienda scene 0.3 seconds later.
      Invoke("go_to_weapon_shop2", 0.3f);

      if (DeadHunter.ALLOW_LOGGER)
      {
         ScreenCapture.logger_add_line("OFERTA ONE TIME VOY A VERLA");
      }

   }

   void go_to_weapon_shop2()
   {

      SceneManager.LoadScene("tienda");

   }

   void press_nothanks()
   {
      // Declining does not close the window; it swaps to the last-question panel.
      if (offer_lastquestion)
      {
         offer_lastquestion.SetActive(true);
      }

      if (offer_obj)
      {
         offer_obj.SetActive(false);
      }

      if (DeadHunter.ALLOW_LOGGER)
      {
         ScreenCapture.logger_add_line("OFERTA ONE TIME NO GRACIAS");
      }

   }

   void press_expire_offer()
   {
      DeadHunter.is_ui_window_opened = false;
      OffersManager.cancelLastOffer();
      // The logged percentage is the displayed text, such as "30%", and not the numeric offer
      // value.
      Metricas.flurry_logOfertaOneTime(WeaponsManager.arma_name[id_arma_ofertada], textoporcentaje.text, "RechazadaDirecta", string.Empty);
      if (DeadHunter.sendGA)
      {
         string category_id = WeaponsManager.arma_name[id_arma_ofertada] + "_" + textoporcentaje.text;

      }
      Destroy(gameObject);
   }

}
