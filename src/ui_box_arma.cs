/*
 * Builds a weapon preview window. On Start it reads the weapon id from LoadMission, spawns that
 * weapon's menu prefab under arma_ref_pos, puts every spawned transform on layer 10, spins the
 * model without end and writes the weapon name. go_to_weapon_shop hands the same id to the shop
 * scene, and is_ui_window_opened stays true until go_to_main_menu hides the window.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ui_box_arma : MonoBehaviour {
	
	
	public tk2dTextMesh arma_name;

	
	private int id_arma_cedida;
	
	
	public Transform arma_ref_pos;
	
	// Use this for initialization
	void Start () {
	
	DeadHunter.is_ui_window_opened = true;

		id_arma_cedida = LoadMission.temporal_arma_cedida_id;


		
		string resource_name_asset = "Prefabs/" + WeaponsManager.arma_prefab_name[id_arma_cedida] + "_menu";
		
		
		 GameObject element = Instantiate(Resources.Load(resource_name_asset), arma_ref_pos.transform.position , Quaternion.Euler(new Vector3(9f,223f,16f))) as GameObject;
		
		
		element.transform.parent = arma_ref_pos;
		
		
		Transform[] transforms = element.GetComponentsInChildren<Transform>();
		
		foreach(Transform childtrans in transforms){
		
		
			childtrans.gameObject.layer = 10;
		
		}
		
		
		element.layer = 10;
	
		iTween.RotateAdd( element, iTween.Hash( "y", 360, "time", 15,"easetype", "linear","looptype", iTween.LoopType.loop));
		
		
		
			arma_name.text = WeaponsManager.arma_name[id_arma_cedida];
			arma_name.Commit();
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void go_to_weapon_shop(){
	
		DeadHunter.shop_show_id_weapon = id_arma_cedida;
	
		// The id is stored first, and the tienda scene loads 0.3 seconds later in
		// go_to_weapon_shop2.
		Invoke("go_to_weapon_shop2",0.3f);
	
	}
	
	void go_to_weapon_shop2(){
	
		SceneManager.LoadScene("tienda");
	
	}
	
	void go_to_main_menu(){
	
		DeadHunter.is_ui_window_opened = false;
		 gameObject.SetActive(false);
	
	}
	
	void go_to_main_menu2(){
	
	}
}
