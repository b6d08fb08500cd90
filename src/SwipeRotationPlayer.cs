/*
 * Rotates the player transform by dragging. With no touches, a left-button mouse drag is measured
 * as the change in mouse position since the previous frame. With touches, each moving touch's
 * deltaPosition is used instead. Horizontal movement adds to yaw, and vertical movement subtracts
 * from pitch at half rate; both are scaled by rotateSpeed and frame time, and pitch also by
 * invertPitch. Pitch is clamped to ±80 degrees and roll is always set to zero.
 */
using UnityEngine;

public class SwipeRotationPlayer : MonoBehaviour
{
	private bool iniciarmouse;
	private Vector3 initialmouseposition = new Vector3();
	public bool isMouse;
	
	private Ray ray;
	private RaycastHit rayHitInfo = new RaycastHit();
	public Transform player;
	public float rotateSpeed = 100f;
	public int invertPitch = 1;
	
	private float pitch;
	private float yaw;
	
	Vector3 oRotation = new Vector3();
	
	void Start()
	{
		// Seeding pitch and yaw from the current angles keeps the first drag from snapping the
		// player back to zero rotation.
		oRotation = player.eulerAngles;
		
        pitch = oRotation.x;
        yaw = oRotation.y;
		
	}
	
	void Update()
	{
		// Mouse handling runs only when there are no touches.
		if(Input.touches.Length <= 0)
		{
		    if (Input.GetMouseButtonDown(0))
		    {
				Debug.Log("press");
				
		        iniciarmouse = true;
		        initialmouseposition = Input.mousePosition;
		    }

		    if (Input.GetMouseButtonUp(0))
		    {
				Debug.Log("press");
		        iniciarmouse = false;
		    }
		
		    if (iniciarmouse)
		    {
		        // Example: a 10 pixel upward drag with rotateSpeed 100, invertPitch 1 and
		        // deltaTime 0.02 lowers pitch by 10 × 100 × 1 × 0.02 × 0.5 = 10 degrees.
		        pitch -= (Input.mousePosition.y - initialmouseposition.y) * rotateSpeed * invertPitch * Time.deltaTime*0.5f;
		        yaw += (Input.mousePosition.x - initialmouseposition.x) * rotateSpeed * Time.deltaTime;
		        pitch = Mathf.Clamp (pitch,-80,80);
		        player.eulerAngles = new Vector3 (pitch, yaw, 0f);
		        // Resetting the baseline every frame makes the next frame measure only new
		        // movement, not the whole drag since the press.
		        initialmouseposition  = Input.mousePosition;
		    }			
		}
		else
		{
			for (int i=0;i<Input.touchCount;i++)
			{
				if (Input.GetTouch(i).phase == TouchPhase.Began)
		        {
		        }
		
		        if (Input.GetTouch(i).phase == TouchPhase.Ended)
		        {
		        }
		
		        if (Input.GetTouch(i).phase == TouchPhase.Moved)
		        {
		            // Each moving touch is applied in turn, so two fingers moving in one frame add
		            // both of their deltas.
		            pitch -= Input.GetTouch(i).deltaPosition.y * rotateSpeed * invertPitch * Time.deltaTime*0.5f;
		            yaw += Input.GetTouch(i).deltaPosition.x * rotateSpeed * Time.deltaTime;
		            pitch = Mathf.Clamp (pitch,-80,80);
		            player.eulerAngles = new Vector3 (pitch, yaw, 0f);
		        }
		
		        if (Input.GetTouch(i).phase == TouchPhase.Stationary)
		        {
		            
		        }				
			}
		}
	}
}
