/*
 * A box trigger that attaches a living PersonControl2 on layer 13 to a moving object, for a short
 * window after Start. On a hit it creates an empty GameObject at the trigger's position and
 * parents it to linkTransform. It then hands that object to the person as barcotransf, sets
 * islinktobarco and disables the collider, so only the first qualifying hit links.
 */
using UnityEngine;

public class TriggerLinkBarco : MonoBehaviour
{
    BoxCollider mycollider;
    public Transform linkTransform;
    float timetohide=2f;

    void Start()
    {
        mycollider = GetComponent<BoxCollider>();
        // The collider switches off after timetohide seconds (2) even if nobody entered, so only
        // arrivals right after Start are linked.
        Invoke("hidecollider", timetohide);
	}
	
	void Update()
    {

	}
    void hidecollider()
    {
        mycollider.enabled = false;
    }
	
	/// <summary>
	/// OnTriggerEnter is called when the Collider other enters the trigger.
	/// </summary>
	/// <param name="other">The other Collider involved in this collision.</param>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 13){
            // The component is looked up on the root, so a hit on any child collider of the
            // character counts.
            PersonControl2 ped = other.transform.root.GetComponent<PersonControl2>();
            if (ped && !ped.isdead && linkTransform)
            {
                GameObject newboat = new GameObject();
                newboat.name = "linkbarco";
                newboat.transform.position = transform.position;
                ped.barcotransf = newboat.transform;
                ped.islinktobarco = true;
                // A fresh object has no parent, so its root is itself; this parents newboat to
                // linkTransform, keeping its world position, and it then moves with that
                // transform.
                newboat.transform.root.parent = linkTransform;
                hidecollider();
            }
		}
	}
	
}
