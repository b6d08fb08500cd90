/*
 * Pulses a tk2d sprite's colour: startParpadeo sets it up once, then glowON tweens to GlowColor
 * and back and reschedules itself every timeloop seconds. updateGlow applies each tweened colour,
 * and disabling stops both.
 */
using UnityEngine;

public class tk2dRadar : MonoBehaviour
{

	tk2dSprite sprite2dd;
	tk2dBaseSprite sprite2d;
	public float timeloop = 3f;
	public float animationtime = 1f;
	Transform tr = null;
	public bool effect_glow;
	public Color initialColor;
	Color fromColor;
	public Color GlowColor;
	float alphacolor = 1f;
	
	bool started = false;

	void Starting() 
	{	
		started	= true;
		sprite2d = GetComponent<tk2dBaseSprite>();
		tr = transform;
		sprite2d.color = initialColor;
	} // Starting

	void OnDisable( ) 
	{	
		iTween.Stop( gameObject );
		CancelInvoke( "glowON" ); 
	}
	
	public void startParpadeo( ) 
	{	
		// Starting fetches the sprite that is read just below, so it must run first.
		if ( !started )
		{
			Starting();
		}

		if( effect_glow == true )
		{
			fromColor = sprite2d.color;
			Invoke( "glowON", timeloop );
		}
	}

	void glowON( )
	{
		iTween.ValueTo( gameObject, iTween.Hash("from", fromColor, "to", GlowColor,"time", animationtime, "OnUpdate","updateGlow", "easetype","linear","looptype", iTween.LoopType.none));
		// This tween starts 0.5 seconds in, so with the default timing it overlaps the first tween
		// for half a second.
		iTween.ValueTo( gameObject, iTween.Hash("from", GlowColor, "to", initialColor,"time", animationtime, "delay",0.5f, "OnUpdate","updateGlow", "easetype","linear","looptype", iTween.LoopType.none));
		Invoke( "glowON", timeloop );
	}
	void updateGlow( Color newcolor )
	{
		fromColor = newcolor;
		float MAXALPHA = 100f;
		Color mycolor = new Color(fromColor.r,fromColor.g,fromColor.b, Mathf.Min(fromColor.a,MAXALPHA));
		sprite2d.color =  mycolor;
	}
	
	// Update is called once per frame
	void Update( )
	{
	}
}
