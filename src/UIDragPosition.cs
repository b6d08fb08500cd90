/*
 * Converts this object's position to CameraUI viewport coordinates (0 to 1 across the view). It
 * saves x and y through SaveLoadData under ui_name plus "_x" and "_y", skipping the save when
 * ui_name is empty.
 */
using UnityEngine;

public class UIDragPosition : MonoBehaviour {

    public string ui_name;
    public Camera CameraUI;
	void Start () {	        
        
	}

    void Update()
    {
        
    }
	
    void updatePos()
    {
        Vector3 poselocal = CameraUI.WorldToViewportPoint(transform.position);
        Debug.Log(ui_name + "_x:"+poselocal.x);
        Debug.Log(ui_name + "_y:"+poselocal.y);
        if (ui_name.Length > 0)
        {
            SaveLoadData.saveFloat(ui_name + "_x", poselocal.x, false);
            SaveLoadData.saveFloat(ui_name + "_y", poselocal.y, false);
        }
    }
}
