/*
 * Draws a line between two scene transforms through the object's LineRenderer, refreshing both
 * ends every frame. The line stays hidden from Start until activalaser is called.
 */
using UnityEngine;

/// <summary>
/// Unity adds a PerFrameRaycast to the object when this component is attached.
/// </summary>
[RequireComponent(typeof(PerFrameRaycast))]
[System.Serializable]
public class Laser : MonoBehaviour
{
	
	private LineRenderer lRenderer;
	private PerFrameRaycast raycast;
	public Transform laserdot;
	public Transform laserend;
	
	public virtual void  Start ()
	{
		lRenderer = (LineRenderer) gameObject.GetComponent(typeof(LineRenderer));
		// The renderer is hidden at start, so the line shows only after activalaser.
		lRenderer.enabled = false;
	}
	
	public virtual void  Update ()
	{
		lRenderer.SetPosition(0, laserdot.position);
		lRenderer.SetPosition(1, laserend.position);
	}

	public virtual void activalaser() {
		lRenderer.enabled = true;
		}
	
	public virtual void  Main ()
	{
	}
}
