/*
 * A box trigger that links the first living PersonControl2 on layer 13 to linkTransform's
 * movement, copying linkRotation into the person, then disables itself. The collider also turns
 * off on its own after timetohide (0.5 s), so only objects entering shortly after Start can be
 * linked. When linktoAICar is set, the linked person is also added to myAICar.zombies_subidos.
 */
using UnityEngine;

public class TriggerLinkCar : MonoBehaviour
{
    BoxCollider mycollider;
    public Transform linkTransform;
    public bool linkRotation;
    public bool linktoAICar=false;
    public AICar myAICar;
    float timetohide = .5f;    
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
            // The component is looked up on the root, so a hit on any child collider of the
            // character counts.
            PersonControl2 ped = other.transform.root.GetComponent<PersonControl2>();
            if (ped && !ped.isdead && linkTransform)
            {
                ped.linkRotationBool = this.linkRotation;
                ped.linkMovementTransform = this.linkTransform;
                ped.linkMovementBool = true;
                hidecollider();
                // myAICar must be assigned whenever linktoAICar is true.
                if (linktoAICar)
                {
                    myAICar.zombies_subidos.Add(ped);
                }
            }
        }
    }
}
