/*
 * Places a UI object at a corner, edge or saved point of a camera's view by turning viewport
 * coordinates into a world position at the object's current depth. Start records the starting
 * position and alignment, then calls updateAdjust; resetUpdateAdjust restores those and runs it
 * again. Coordinates saved under UINamePos plus "_x" and "_y" override the chosen alignment with
 * Manual.
 */
using UnityEngine;

/// <summary>
/// used for setting gui components relative to corners
/// </summary>
public class AdjustPos : MonoBehaviour {

    private Transform tr;

    public string UINamePos;

    public Camera CameraUI = null;
    public string CameraUIString = "";

    private float distancefromCam;

    public AlignPos align;

    //COORDENADAS OFFSET
    public float offsetX;
    public float offsetY;

    public float manualX;
    public float manualY;

    //SAVE VARS
    private Vector3 oldpos;
    private AlignPos oldalign;

    void Start () {
       

        tr = transform;

        oldpos = tr.position;
        oldalign = align;

        updateAdjust();
    
    }

    //NO UTILIZAR
    public void resetUpdateAdjust() {
        tr.position = oldpos;
        align = oldalign;
        manualX = 0;
        manualY = 0;

        // The saved _x and _y keys are read again here, so if they still exist the alignment goes
        // back to Manual.
        updateAdjust();
    }

    //NO UTILIZAR
    private void updateAdjust() {

        //SI EXISTE EN EL FICHERO DE GUARDADO, SE RECUPERAN LAS COORDENADAS GUARDADAS EN MANUAL:
        if (SaveLoadData.exist(UINamePos+"_x") && SaveLoadData.exist(UINamePos+"_y"))
        {
            manualX = SaveLoadData.loadFloat(UINamePos + "_x", 0);
            manualY = SaveLoadData.loadFloat(UINamePos + "_y", 0);
            align = AlignPos.Manual;
        }

        if (!CameraUI && CameraUIString != string.Empty) {
            GameObject go = GameObject.Find(CameraUIString);
            if (go) {
                CameraUI = go.GetComponent<Camera>();
            }
        }

        if (!CameraUI)
            return;

        Vector3 pos = tr.position;
        // ViewportToWorldPoint reads z as the distance in front of the camera, so the z gap keeps
        // the object at its current depth when the camera looks along the z axis.
        distancefromCam = tr.position.z - CameraUI.transform.position.z;

        switch (align) {
            case AlignPos.upperCenter:
                pos = new Vector3(0.5f, 1, distancefromCam);
                break;
            case AlignPos.upperRight:
                pos = new Vector3(1f, 1, distancefromCam);
                break;
            case AlignPos.upperLeft:
                pos = new Vector3(0, 1, distancefromCam);
                break;
            case AlignPos.DownCenter:
                pos = new Vector3(0.5f, 0, distancefromCam);
                break;
            case AlignPos.DownRight:
                pos = new Vector3(1f, 0, distancefromCam);
                break;
            case AlignPos.DownLeft:
                pos = new Vector3(0, 0, distancefromCam);
                break;
            case AlignPos.MiddleCenter:
                pos = new Vector3(0.5f, 0.5f, distancefromCam);
                break;
            case AlignPos.MiddleLeft:
                pos = new Vector3(0, 0.5f, distancefromCam);
                break;
            case AlignPos.MiddleRight:
                pos = new Vector3(1f, 0.5f, distancefromCam);
                break;
            case AlignPos.Manual:
                // manualX and manualY are viewport fractions, 0 to 1 across and up the view.
                pos = new Vector3(manualX, manualY, distancefromCam);
                break;
            case AlignPos.Left:
                // Left keeps the object's present viewport height and only pins it to the left
                // edge.
                pos = new Vector3(0, CameraUI.WorldToViewportPoint(pos).y, distancefromCam);
                break;
        }

        if (offsetX != 0 || offsetY != 0)
        {
            // Offsets are in viewport units too, e.g. upperRight with offsetX -0.1 lands at
            // viewport (0.9, 1).
            pos += new Vector3(offsetX, offsetY, 0);
        }

        // With none the position is never changed, whatever the offsets.
        if (align != AlignPos.none)
            tr.position = CameraUI.ViewportToWorldPoint(pos);
    }

    
    void Update () {
      
      
       
    }
}
