/*
 * Offers the weapon recommended for the current mission. Start shows a slowly spinning menu model
 * and the weapon's name, or dismisses itself at once when the recommendation is 0. The handlers
 * either store the id for the shop and load it after a short delay, or hide the popup and restart
 * through the results screen.
 */
using UnityEngine;

public class ui_offer_weapon : MonoBehaviour {

	public Transform arma_ref_pos;
	public tk2dTextMesh textoarma;
	
	
	private int id_arma_ofertada;
	
	// Use this for initialization
	void Start () 
	{
		// A value of 0 sends the popup straight to press_nothanks, so the weapon arrays below are
		// never indexed with it.
		if(LoadMission.mission_recomended_weapon == 0)
		{
			press_nothanks();
			return;
		}else
		{
			id_arma_ofertada = LoadMission.mission_recomended_weapon;
		}
		
		
		DeadHunter.is_ui_window_opened=true;
			
			string myprefab = "Prefabs/"+WeaponsManager.arma_prefab_name[id_arma_ofertada]+"_menu";
			GameObject myarma =Instantiate(Resources.Load(myprefab),arma_ref_pos.transform.position,Quaternion.Euler(new Vector3(9,223,16))) as GameObject;
			myarma.transform.parent = arma_ref_pos;
			
				Transform[] aChildren = myarma.GetComponentsInChildren<Transform>();
				// GetComponentsInChildren includes the root's own transform, so every object in
				// the instantiated model ends on layer 10.
				foreach (Transform child in aChildren)
				{
					child.gameObject.layer = 10;
				}
			
			myarma.layer = 10;
			iTween.RotateAdd(myarma,iTween.Hash("y", 360, "time", 15, "easetype","linear","looptype",iTween.LoopType.loop));
			
			
			updatetext();
	}
	
	void updatetext()
	{
		textoarma.text = WeaponsManager.arma_name[id_arma_ofertada];
		textoarma.Commit();
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void press_viewsale()
	{
		DeadHunter.shop_show_id_weapon = id_arma_ofertada;
		
		// Invoke calls by method name after 0.3 s, so renaming go_to_weapon_shop2 would break the
		// scene load without an error at build time.
		Invoke("go_to_weapon_shop2",0.3f);
	}
	
	void go_to_weapon_shop2()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("tienda");
	
	}
	
	
	
	void press_nothanks()
	{
		DeadHunter.is_ui_window_opened=false;
		ui_resultado myresultado = FindObjectOfType(typeof(ui_resultado)) as ui_resultado;
		
		this.gameObject.SetActive(false);
		
		if(myresultado)
		{
			myresultado.reiniciar();
		}
	}
}
