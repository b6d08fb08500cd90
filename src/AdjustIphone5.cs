/*
 * Once at start, finds a UI camera by name when none is assigned, then shifts this object sideways
 * by offsetX world units if that camera's aspect is near 16:9.
 */
using UnityEngine;

public class AdjustIphone5 : MonoBehaviour {

    private Transform tr;

    public float offsetX;

    public Camera CameraUI = null;
    public string CameraUIString = "";
    public string secondCameraUIString = "";

    void Start () {

        tr = transform;

       
        //AJUSTE AUTOMATICO IPHONE5

        if (!CameraUI && CameraUIString != string.Empty)
        {
            GameObject go = GameObject.Find(CameraUIString);
            if (go)
            {
                CameraUI = go.GetComponent<Camera>();
            } else if (secondCameraUIString != string.Empty) {
                // The second name is tried only when the first name finds nothing.
                GameObject go2 = GameObject.Find(secondCameraUIString);
                if (go2)
                {
                    CameraUI = go2.GetComponent<Camera>();
                }
            }
        }
        if (!CameraUI)
            return;

        //RATIO = 1920/1080 = 1,77777778

        float aspect = CameraUI.aspect;

        // 16:9 gives about 1.778, e.g. 1136x640 is 1.775 and matches, while 960x640 is 1.5 and is
        // left alone.
        if (aspect > 1.7f && aspect < 1.8f)
        {
            tr.position += new Vector3(offsetX, 0, 0);
        }

    }

    // Update is called once per frame
    void Update () {
	
	}

}
