/*
 * Centres this mesh object in a UI camera's view and stretches it to cover that view at its own
 * depth, once at start. The camera is found by name when not assigned, falling back to an
 * alternative name, and the object needs a MeshFilter.
 */
using UnityEngine;

// SCALING OBJETO IMAGEN PRINCIPIO DE JUEGO

public class AdjustScreen : MonoBehaviour {

    public Camera CameraUI = null;
    public string CameraUIString = "";
    public string AlternativeCameraUIString = "";
    private float distancefromCam;

    // Use this for initialization
    void Start () {
       
        Transform tr = transform;
       
        if (!CameraUI && CameraUIString != string.Empty) {
            GameObject go = GameObject.Find(CameraUIString);
            if (go) {
                CameraUI = go.GetComponent<Camera>();
            }
            else {
                GameObject go2 = GameObject.Find(AlternativeCameraUIString);
                if (go2) {
                    CameraUI = go2.GetComponent<Camera>();
                }
            }
        }
        if (!CameraUI)
            return;


        Vector3 pos = tr.position;
        distancefromCam = tr.position.z - CameraUI.transform.position.z;

        // Calculate frustum Boundaries
        Mesh mesh			= GetComponent<MeshFilter>().sharedMesh;
        Vector3 lowerLeft   = new Vector3(0, 0, distancefromCam);
        Vector3 upperRight  = new Vector3(1, 1, distancefromCam); 
        Vector3 center		= new Vector3(0.5f,0.5f, distancefromCam);

        // Center Gui
        tr.position = CameraUI.ViewportToWorldPoint(center);

        Bounds bounds = new Bounds();
        // The bounds span the world points of the view's lower-left and upper-right corners at the
        // object's depth.
        bounds.SetMinMax(CameraUI.ViewportToWorldPoint(lowerLeft), CameraUI.ViewportToWorldPoint(upperRight));
        mesh.bounds = bounds;
        // Scale equals the covered area's size, so a mesh one unit wide and high fills the view
        // exactly.
        transform.localScale = bounds.size;

        // Apply new bounds to quad
        mesh.RecalculateBounds();
    }

    // Update is called once per frame
    void Update () {
	
    }

}
