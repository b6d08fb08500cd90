/*
 * Once a second, while the renderer is visible and the collider is enabled, sets the collider's x
 * and z to size × myaction.scaleAmount × 1.7 and keeps y; with size 2 and scaleAmount 1.5 that
 * gives 5.1.
 */
using UnityEngine;

public class boxeditorcollider : MonoBehaviour {

	// Use this for initialization
	public BoxCollider mycollider;
	private Renderer obj;
	public float size = 2;
	public CameraTouchActions myaction;
	
	void Start () {
		InvokeRepeating("updateCollider",1,1);
		
		obj= gameObject.GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void updateCollider(){
		if(obj.isVisible && mycollider.enabled){
			mycollider.size= new Vector3(size* myaction.scaleAmount *1.7f,mycollider.size.y,size* myaction.scaleAmount *1.7f);
		}
	}
	
}
