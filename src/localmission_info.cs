using UnityEngine;

/// <summary>
/// One row of the editor menu's list of local levels (ServerMapsRequest): the level's name and
/// region icon, lit while it is the selected one. Touching it (select_map) selects its level; its
/// delete button (delete_map) deletes it. The row is named after its level's file.
/// </summary>
public class localmission_info : MonoBehaviour {

	public ServerMaps.mapainfo mymapainfo;
	public bool isselected;

	public tk2dTextMesh name_text;
	public tk2dSprite region_icon;
	public GameObject selected_obj;

	public void update_info(){
		name = mymapainfo.path;
		name_text.text = mymapainfo.description;
		name_text.Commit();
		region_icon.spriteId = region_icon.GetSpriteIdByName("btn_editmissions_" + mymapainfo.region);
		selected_obj.SetActive(isselected);
	}

	void select_map(){
		ServerMapsRequest request = FindObjectOfType<ServerMapsRequest>();
		// select_local_map unlights every row, this one included, before it shows the level.
		request.select_local_map(mymapainfo);
		isselected = true;
		update_info();
	}

	void delete_map(){
		FindObjectOfType<ServerMapsRequest>().delete_local_mission(mymapainfo);
	}
}
