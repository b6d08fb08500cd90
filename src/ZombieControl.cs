/*
 * Moves the object level toward targetOftheZombie every frame until isdead is set, and adds up hit
 * damage from activaBody into a progress bar. When a hit would bring total damage to 100 or more,
 * it turns the named bones into a ragdoll of Rigidbodies joined by CharacterJoints and pushes the
 * struck part with an impulse. Four seconds later desactivaBody freezes every child Rigidbody, and
 * three seconds after that hidemutante destroys the object. Start must run before the first hit,
 * because it resets and hides the bar.
 */
using UnityEngine;

public class ZombieControl : MonoBehaviour {
	public bool ishuman;
	public float speed = 2.0f;
	public Transform targetOftheZombie;
	private Transform tr;
	public float damage;
	public bool isdead;
    public Animation animation;
    public Transform centro;
    public Transform cadera1;
    public Transform cadera2;
    public Transform pierna1;
    public Transform pierna2;
    public Transform pecho;
    public Transform cuello;
    public Transform hombro1;
    public Transform hombro2;
    public bool isRigidbodyActivated;
    public tk2dUIProgressBar progressBar;
	// Use this for initialization
	void Start () {
		tr =transform;
		progressBar.Value=1;
		progressBar.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

		if(targetOftheZombie && !isdead){
			// The target keeps this object's own y, so both the movement and LookAt stay
			// horizontal and the body never tilts up or down toward a higher or lower target.
			Vector3 ourtarget=new Vector3(targetOftheZombie.position.x,tr.position.y,targetOftheZombie.position.z);
			// MoveTowards caps each step at Time.deltaTime * speed and never overshoots; at speed
			// 2 and 60 frames per second that is about 0.033 units per frame.
			transform.position = Vector3.MoveTowards(transform.position, ourtarget, Time.deltaTime * speed);
			transform.LookAt(ourtarget);
		}
	}

	void changespeed(float newspeed){
		speed=newspeed;
	}

    public void tellme(string mytext)
    {
        Debug.Log("Herido en: " + mytext);
    }

    /// <summary>
    /// Sets the movement speed and the playback speed of every state in the Animation component
    /// together.
    /// </summary>
    public void changeSpeedAndAnimation(float newspeed,float speedanimation)
    {
        this.changespeed(newspeed);

        foreach (AnimationState state in this.animation)
        {
            state.speed = speedanimation;
        }

    }

    /// <summary>
    /// Runs 4 seconds after the ragdoll starts. It puts every Rigidbody under this object to sleep
    /// and makes it kinematic, so the limbs stay where they fell, then schedules destruction 3
    /// seconds later.
    /// </summary>
    void desactivaBody()
    {

        Rigidbody[] childRigidBodiesZombie = gameObject.GetComponentsInChildren<Rigidbody>();


        foreach (Rigidbody rigidbodyinchild in childRigidBodiesZombie)
        {
            rigidbodyinchild.transform.GetComponent<Rigidbody>().Sleep();
            rigidbodyinchild.transform.GetComponent<Rigidbody>().isKinematic=true;

        }
        
        Invoke("hidemutante", 3);
       
    }

    void hidemutante()
    {
        Destroy(gameObject);
    }

    public void activaBody(float damageShoot, float multiplier, Vector3 fuerza, Transform objeto, Vector3 punto)
    {


        // calc is the total the hit would produce. With damage 60 and damageShoot 25, a multiplier
        // of 1 gives 85, so damage becomes 85 and the bar shows 1 - 0.85 = 0.15. A multiplier of 2
        // gives 110 and takes the ragdoll branch, which leaves damage unchanged.
        float calc = multiplier * damageShoot + damage;
        if (calc < 100)
        {
            damage += multiplier * damageShoot;
            progressBar.gameObject.SetActive(true);
            progressBar.Value = 1 - damage * 0.01f;
        }
        else
        {
            progressBar.Value = 0;

            // The guard stops later hits past the threshold from adding a second set of Rigidbody
            // and CharacterJoint components.
            if (!isRigidbodyActivated)
               
            {
                isRigidbodyActivated= true;

                // centro gets a Rigidbody but no joint and is the root the others hang from. Each
                // parent's Rigidbody is added before a child's joint reads it with GetComponent;
                // if the order were swapped, connectedBody would be null and the joint would
                // anchor to the world.
                centro.gameObject.AddComponent(typeof(Rigidbody));
                cadera1.gameObject.AddComponent(typeof(Rigidbody));
                CharacterJoint carderacentro = cadera1.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
                carderacentro.connectedBody = centro.GetComponent<Rigidbody>();

                cadera2.gameObject.AddComponent(typeof(Rigidbody));
                CharacterJoint carderacentro2= cadera2.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
                carderacentro2.connectedBody = centro.GetComponent<Rigidbody>();

                pierna1.gameObject.AddComponent(typeof(Rigidbody));
                CharacterJoint pierna1cadera1 = pierna1.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
                pierna1cadera1.connectedBody = cadera1.GetComponent<Rigidbody>();

                pierna2.gameObject.AddComponent(typeof(Rigidbody));
                CharacterJoint pierna2cadera2 = pierna2.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
                pierna2cadera2.connectedBody = cadera2.GetComponent<Rigidbody>();

                pecho.gameObject.AddComponent(typeof(Rigidbody));
                CharacterJoint pechocentro = pecho.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
                pechocentro.connectedBody = centro.GetComponent<Rigidbody>();

                cuello.gameObject.AddComponent(typeof(Rigidbody));
                CharacterJoint cuellopecho = cuello.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
                cuellopecho.connectedBody = pecho.GetComponent<Rigidbody>();

                hombro1.gameObject.AddComponent(typeof(Rigidbody));
                CharacterJoint hombrocentro = hombro1.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
                hombrocentro.connectedBody = centro.GetComponent<Rigidbody>();

                hombro2.gameObject.AddComponent(typeof(Rigidbody));
                CharacterJoint hombrocentro2 = hombro2.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
                hombrocentro2.connectedBody = centro.GetComponent<Rigidbody>();

				// objeto must have a Rigidbody by now; the impulse is 20 times fuerza, applied at
				// punto.
				objeto.GetComponent<Rigidbody>().AddForceAtPosition(20*fuerza, punto, ForceMode.Impulse);
				// Stopping the animation keeps it from overriding the physics pose, and isdead
				// stops the movement in Update.
				animation.Stop();

				isdead = true;
				Invoke("desactivaBody",4.0f);
               

            }

        }

    }
}
