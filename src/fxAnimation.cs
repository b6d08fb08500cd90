/*
 * Shows a floating pop-up made of a title, an optional value and an icon. Start writes the coin
 * multiplier times 30 into the value and hides everything. animar places and aims the pop-up,
 * slides it up from half a unit below, and hides it two seconds later.
 */
using UnityEngine;
 
 
public class fxAnimation : MonoBehaviour {
    public tk2dTextMesh title;
    public tk2dTextMesh value;
    public tk2dSprite icon;
    
	public iTween.EaseType easetypo;
	Transform tr;
	
	void Start () {
		
		if (value)
		{ 
		// For example, a multiplier of 2 shows 60.
		int var = DeadHunter.multiplier_coins * 30;
		
		value.text = var + "";

        value.Commit();
}
		
		
		tr = transform;
		show(false);
      
	}
	
	public void animar(Vector3 pos, Vector3 posorientation, float newscale)
	{
    tr.localScale = new Vector3(newscale,newscale,newscale);
	tr.position = pos;
	tr.LookAt(posorientation);
	
	// In local-mission test mode only the title's renderer is turned on.
	if(DeadHunter.MODE_TEST_LOCALMISSION)
	{
		title.GetComponent<Renderer>().enabled = true;
	}
	else
	{
	show(true);


	}

iTween.MoveFrom(gameObject,iTween.Hash("y",transform.position.y - .5f,"time",.25f,"easetype",easetypo));
	
	// "destroy" only hides the renderers, so the object stays and animar can run again.
	Invoke("destroy",2);
	}
	
	void destroy()
	{
	show(false);
	
	}
	
	void show(bool action)
	{
	title.GetComponent<Renderer>().enabled = action;
	if(value)
	value.GetComponent<Renderer>().enabled = action;
	icon.GetComponent<Renderer>().enabled = action;
	
	
	}
	
	
	void Update () {
	
	
	}
}
