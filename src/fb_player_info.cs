using UnityEngine;

/// <summary>
/// One row of DHFacebook's list of friends: position, name and score, lit while selected, with a
/// mark for what waits in it: situation 1 a friend who asks for a dog, 2 dogs sent to the player
/// (notification_id is that request). Touching it (select_player) selects the friend.
/// </summary>
public class fb_player_info : MonoBehaviour {

	public DHFacebook myfacebook;
	public string ui_id_string;
	public string ui_name_string;
	public string ui_pos_string;
	public string ui_score_string;
	public int situation;
	public string notification_id = string.Empty;
	public bool isselected;

	public tk2dTextMesh pos_text;
	public tk2dTextMesh name_text;
	public tk2dTextMesh score_text;
	public GameObject selected_obj;
	public GameObject request_obj;
	public GameObject gift_obj;

	public void update_info(){
		pos_text.text = ui_pos_string;
		pos_text.Commit();
		name_text.text = ui_name_string;
		name_text.Commit();
		score_text.text = ui_score_string;
		score_text.Commit();
		selected_obj.SetActive(isselected);
		request_obj.SetActive(situation == 1);
		gift_obj.SetActive(situation == 2);
	}

	void select_player(){
		isselected = true;
		myfacebook.selected_player(ui_id_string);
	}
}
