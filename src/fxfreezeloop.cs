/*
 * Pulses the alpha of a material's _TintColor in the red or freeze colour for
 * DeadHunter.tiempo_para_consumibles seconds, then deactivates the object; each start method
 * cancels earlier invokes first, so a new activation restarts the timer.
 */
using UnityEngine;

public class fxfreezeloop : MonoBehaviour {
	public Material mymaterial;
	private float valor;
	private Color myfinalcolor;
	public Color myfreezecolor;
	public Color myredcolor;
    
	
	private int factor =1;
	private int signo =1;
	
	// Use this for initialization
	void Start () {
	
		
	}
	
	void activared(){
		CancelInvoke();
		InvokeRepeating("updating",0.05f,0.05f);
        Invoke("cancelfreeze", DeadHunter.tiempo_para_consumibles);
		myfinalcolor = myredcolor;
	
		
	}
	
	void activafreeze(){
		CancelInvoke();
		InvokeRepeating("updating",0.05f,0.05f);
        Invoke("cancelfreeze", DeadHunter.tiempo_para_consumibles);
		myfinalcolor = myfreezecolor;
	}
	
	void updating(){
	
		// Alpha is |sin(t)| with factor 1, swinging from 0 to 1 and back every π seconds and
		// sampled every 0.05 s.
		valor =  Mathf.Abs( Mathf.Sin(Time.time * factor));
		Color finalcolor = new Color(myfinalcolor.r	,myfinalcolor.g,myfinalcolor.b, valor);
		mymaterial.SetColor("_TintColor",finalcolor);
		
	}
	
	void cancelfreeze(){
		CancelInvoke("updating");
		this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
