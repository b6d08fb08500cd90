/*
 * A box trigger, active for timetohide (2 s) after Start, that links the first living
 * PersonControl2 on layer 13 to this object's own transform. It copies linkRotation into the
 * person, then disables its collider.
 */
using UnityEngine;

public class TriggerLinkMove : MonoBehaviour
{
    BoxCollider mycollider;
    public Transform linkTransform;
    public bool linkRotation;
    float timetohide = 2f;    
    void Start()
    {
        mycollider = GetComponent<BoxCollider>();
        Invoke("hidecollider", timetohide);
    }

    void Update()
    {

    }
    void hidecollider()
    {
        if (mycollider)
        {
            mycollider.enabled = false;
        }
    }

    /// <summary>
    /// OnTriggerEnter is called when the Collider other enters the trigger.
    /// </summary>
    /// <param name="other">The other Collider involved in this collision.</param>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 13)
        {
            PersonControl2 ped = other.transform.root.GetComponent<PersonControl2>();
            if (ped && !ped.isdead && linkTransform)
            {
                ped.linkRotationBool = this.linkRotation;
                // The person follows this trigger's transform; linkTransform is only checked for
                // null above and is not used as the target.
                ped.linkMovementTransform = this.transform;
                ped.linkMovementBool = true;
                hidecollider();
            }
        }
    }
}
