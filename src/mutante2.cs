/*
 * Moves an animated character toward a target and, when it is hit, turns it into a physics ragdoll
 * that later freezes and is destroyed. Update slides it across the ground plane toward target at
 * speed until isdead is set. activaBody acts only on its first call: it builds the ragdoll from
 * the assigned transforms, pushes the hit body, stops the animation and schedules desactivaBody
 * after 4 seconds. desactivaBody freezes every child Rigidbody and schedules hidemutante 3 seconds
 * later to destroy the object.
 */
using System;
using UnityEngine;

[Serializable]
public class mutante2 : MonoBehaviour
{
    public Animation myani;
    public Rigidbody[] myrigidbodies;
    public Transform centro;
    public Transform cadera1;
    public Transform cadera2;
    public Transform pierna1;
    public Transform pierna2;
    public Transform pecho;
    public Transform cuello;
    public Transform hombro1;
    public Transform hombro2;
    private bool bodyactivado;
    public Transform target;
    public float speed;
    private bool isdead;
    
    public mutante2()
    {
        // The default is 2 units per second; a value set in the inspector replaces it when the
        // component is deserialized.
        this.speed = 2f;
    }

    public virtual void Start()
    {
    }

    public virtual void cambiarspeed(float changedspeed)
    {
        this.speed = changedspeed;
    }

    public virtual void Update()
    {
        if (this.target && !isdead)
        {
            // Using its own y keeps both the movement and LookAt horizontal, so the character
            // never tilts up or down toward the target.
            Vector3 vector = new Vector3(this.target.position.x, base.transform.position.y, this.target.position.z);
            base.transform.position = Vector3.MoveTowards(base.transform.position, vector, Time.deltaTime * this.speed);
            base.transform.LookAt(vector);
        }
    }

    public virtual void desactivaBody()
    {
        Component[] componentsInChildren = base.gameObject.GetComponentsInChildren(typeof(Rigidbody));
        int num = 0;
        Component[] array = componentsInChildren;
        int length = array.Length;
        while (num < length)
        {
            // Sleep plus isKinematic holds each body in its last pose, so the ragdoll stops
            // simulating for the 3 seconds before destruction.
            array[num].transform.GetComponent<Rigidbody>().Sleep();
            array[num].transform.GetComponent<Rigidbody>().isKinematic = true;
            num++;
        }
        base.Invoke("hidemutante", 3f);
    }

    public virtual void hidemutante()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public virtual void activaBody(Vector3 fuerza, Transform objeto, Vector3 punto)
    {
        if (!this.bodyactivado)
        {
            this.bodyactivado = true;
            // Bodies are added parent first because each joint's connectedBody is read with
            // GetComponent: centro must have its Rigidbody before the hips, chest and shoulders,
            // the hips before the legs, and the chest before the neck.
            this.centro.gameObject.AddComponent(typeof(Rigidbody));
            this.cadera1.gameObject.AddComponent(typeof(Rigidbody));
            CharacterJoint characterJoint = (CharacterJoint)this.cadera1.gameObject.AddComponent(typeof(CharacterJoint));
            characterJoint.connectedBody = this.centro.GetComponent<Rigidbody>();
            this.cadera2.gameObject.AddComponent(typeof(Rigidbody));
            CharacterJoint characterJoint2 = (CharacterJoint)this.cadera2.gameObject.AddComponent(typeof(CharacterJoint));
            characterJoint2.connectedBody = this.centro.GetComponent<Rigidbody>();
            this.pierna1.gameObject.AddComponent(typeof(Rigidbody));
            CharacterJoint characterJoint3 = (CharacterJoint)this.pierna1.gameObject.AddComponent(typeof(CharacterJoint));
            characterJoint3.connectedBody = this.cadera1.GetComponent<Rigidbody>();
            this.pierna2.gameObject.AddComponent(typeof(Rigidbody));
            CharacterJoint characterJoint4 = (CharacterJoint)this.pierna2.gameObject.AddComponent(typeof(CharacterJoint));
            characterJoint4.connectedBody = this.cadera2.GetComponent<Rigidbody>();
            this.pecho.gameObject.AddComponent(typeof(Rigidbody));
            CharacterJoint characterJoint5 = (CharacterJoint)this.pecho.gameObject.AddComponent(typeof(CharacterJoint));
            characterJoint5.connectedBody = this.centro.GetComponent<Rigidbody>();
            this.cuello.gameObject.AddComponent(typeof(Rigidbody));
            CharacterJoint characterJoint6 = (CharacterJoint)this.cuello.gameObject.AddComponent(typeof(CharacterJoint));
            characterJoint6.connectedBody = this.pecho.GetComponent<Rigidbody>();
            this.hombro1.gameObject.AddComponent(typeof(Rigidbody));
            CharacterJoint characterJoint7 = (CharacterJoint)this.hombro1.gameObject.AddComponent(typeof(CharacterJoint));
            characterJoint7.connectedBody = this.centro.GetComponent<Rigidbody>();
            this.hombro2.gameObject.AddComponent(typeof(Rigidbody));
            CharacterJoint characterJoint8 = (CharacterJoint)this.hombro2.gameObject.AddComponent(typeof(CharacterJoint));
            characterJoint8.connectedBody = this.centro.GetComponent<Rigidbody>();
            // objeto must carry a Rigidbody here, such as one added above, or GetComponent returns
            // null and the call fails; the impulse is 20 times fuerza, applied at the world point
            // punto.
            objeto.GetComponent<Rigidbody>().AddForceAtPosition(20f * fuerza, punto, ForceMode.Impulse);
            this.myani.Stop();
            isdead = true;
            base.Invoke("desactivaBody", 4f);
        }
    }

    public virtual void Main()
    {
    }
}
