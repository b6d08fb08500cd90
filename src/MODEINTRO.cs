/*
 * Drives the intro cutscene and hands control to gameplay when it ends. Awake sets
 * DeadHunter.MODE_CUTSCENE and mutes ambientfx. Start shows boton_continua after 2 s and attaches
 * two zombies to the car links after 1 s. Comienza starts the music, the first camera path and the
 * zombies, hides the weapons, then polls ultimaanimation every 0.1 s. Once that path reaches 75%,
 * or saltar_intro runs, final fades to black, final2 fades back at 0.9 s, and final1b starts
 * gameplay at 1.1 s.
 */
using UnityEngine;

public class MODEINTRO : MonoBehaviour {
	
	GameObject camblack;

	createmutantes mycreatemutantes;
	AutoFireCS myautofirecs;
	
	public Animation cutscene_cars;
	public GameObject humo;
	public CameraPathBezierAnimator primeraanimationcam;
	public CameraPathBezierAnimator ultimaanimation;


	bool unavez = false;
	public AudioSource mymusic;

	
	private bool activaUI = false;
	public GameObject CameraTrailer;
	public GameObject CameraGUI;
	public GameObject introtext;
	public GameObject boton_continua;
	public GameObject boton_saltar;

	void Awake() {
		DeadHunter.MODE_CUTSCENE = true;

		GameObject ambientfx = GameObject.Find("ambientfx");
		if(ambientfx) {
			AudioSource myaudio = ambientfx.GetComponent<AudioSource>();
			myaudio.mute = true;
		}

		mycreatemutantes = GameObject.FindObjectOfType<createmutantes>();
	}
	
	void Start () {

		// start_zombieCar runs at 1 s, so the zombies are already on the cars before the continue
		// button appears at 2 s.
		Invoke("comienza0",2);
		Invoke("start_zombieCar",1f);
	}

	void comienza0() {
		boton_continua.SetActive(true);
	}

	void Comienza() {
		introtext.SetActive(false);
		boton_continua.SetActive(false);
		mymusic.Play();
		primeraanimationcam.Play();

		if(mycreatemutantes) {
			mycreatemutantes.activarZombies();
		}

		myautofirecs = GameObject.FindObjectOfType<AutoFireCS>();
		if(myautofirecs) {
			Debug.Log("OCULTA ARMAS");
			myautofirecs.weapon_models.SetActive(false);
			myautofirecs.desactivaButtonsTutorial();
		}

		// Polling begins after 0.5 s and repeats every 0.1 s until the 75% threshold is reached or
		// the intro is skipped.
		InvokeRepeating("Updating",0.5f,0.1f);
		Invoke("start_cars",1.5f);		
	}

	public Transform linkcar;
	public Transform linkcar2;
	GameObject zombiecar_quesecaera;
	bool iszombiecarcae = false;
	private void addbotonsaltar() {
		boton_saltar.SetActive(true);
	}
	void start_cars() {
		if(cutscene_cars) {
			cutscene_cars.Play();			
		}
	}
	
	void start_humo() {
		if(humo) {
			humo.SetActive(true);
		}		
	}
	
	void start_zombieCar() {
		GameObject headzombieCar = GameObject.Find("person18");
		if(headzombieCar) {
			headzombieCar.transform.position = linkcar.position;
			// The zombie is moved to the link before being parented, so it starts exactly at the
			// link and then moves with it.
			headzombieCar.transform.parent = linkcar;
			PersonControl2 mypc = headzombieCar.GetComponent<PersonControl2>();
			if(mypc) {
				Animator myanim = mypc.GetComponent<Animator>();
				if(myanim) {
					myanim.SetTrigger("bitgrounddown");
				}
			}
		}

		GameObject headzombieNotCar = GameObject.Find("person19");
		if(headzombieNotCar) {
			// Only person19 is kept here, so cae_zombiecar can later detach it.
			zombiecar_quesecaera = headzombieNotCar;
			headzombieNotCar.transform.position = linkcar2.position;
			headzombieNotCar.transform.parent = linkcar2;
			PersonControl2 mypc = headzombieNotCar.GetComponent<PersonControl2>();
			if(mypc) {
				Animator myanim = mypc.GetComponent<Animator>();
				if(myanim) {
					myanim.SetTrigger("bitgrounddown");
				}
			}
		}

	}
	void cae_zombiecar() {
		if(zombiecar_quesecaera) {
			PersonControl2 mypc = zombiecar_quesecaera.GetComponent<PersonControl2>();
			if(mypc) {
				// The zombie is unparented first so that it stops following linkcar2. CancelInvoke
				// then drops any pending desactivaBody call on that PersonControl2.
				zombiecar_quesecaera.transform.parent = null;
				mypc.activaBody(1000,0.1f,new Vector3(0,0,-2.1f),mypc.pecho,mypc.pecho.position+new Vector3(0,0,2f),3);
				mypc.CancelInvoke("desactivaBody");
			}			

		}
	}

	void ralentizaZombie() {
		GameObject headzombieNotCar = GameObject.Find("person7");
		if(headzombieNotCar) {
			PersonControl2 mypc = headzombieNotCar.GetComponent<PersonControl2>();
			if(mypc) {
				mypc.actualspeed = 0.5f;
			}
		}
	}

	void Updating() {
		// The end is scheduled 0.1 s later, and polling stops at once so final is scheduled only
		// once.
		if(ultimaanimation.percentage>= 0.75f) {
			Invoke("final",0.1f);
			CancelInvoke("Updating");
		}
	}

	void saltar_intro() {
		// Pending steps are cancelled before final is called directly, so the ending is not
		// started a second time by a queued call.
		CancelInvoke("Updating");
		CancelInvoke("start_humo");
		CancelInvoke("final");
		final();
	}


	void final() {
		camblack = GameObject.Find("CameraBlack");
		if(camblack) {
			// DontRequireReceiver avoids an error when CameraBlack has no handler for the message.
			camblack.SendMessage("activar_SLOW",SendMessageOptions.DontRequireReceiver);
		}

		// The fade back at 0.9 s comes before the gameplay handover at 1.1 s.
		Invoke("final2",0.9f);
		Invoke("final1b",1.1f);
	}

	


	void final1b() {
		// activaUI makes the gameplay start run only once, even if final1b is scheduled again by a
		// later final call.
		if(mycreatemutantes && !activaUI) {
			mycreatemutantes.autofirecs.end_cutscene_02();
			activaUI = true;
			CameraGUI.SetActive(false);
			mycreatemutantes.autofirecs.startgame();

		}

		if(myautofirecs) {
			myautofirecs.weapon_models.SetActive(true);
			myautofirecs.ReactivaButtonsTutorial();
		}

		this.enabled = false;
		CameraTrailer.SetActive(false);
	}


	void final2() {
		if(camblack) {
			camblack.SendMessage("activarfromblackSLOW",SendMessageOptions.DontRequireReceiver);
		}
		CancelInvoke("Updating");
	}
}
