/*
 * Drives the player-controlled zombie: joystick movement over ground height found by a downward
 * ray, bites that add time, a countdown, and a sniper whose aim tightens with the human detectors'
 * warning levels. Until Comenzar sets isPlaying, Update does nothing and the sniper cannot start.
 * Sniper hits lower life, and death, a timeout or enough bites each lead through show_endpanel to
 * the final UI. activaBody and DesactivaBody switch the body between animation and a ragdoll built
 * on first use, and traps use them to knock the zombie down for a few seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieMultiplayerControl : MonoBehaviour {

	public UltimateJoystick myjoystick;
	public GameObject CanvasObj;
	public GameObject JoystickOBJ;

	public float life = 100; 

	bool isPlaying;
	public GameObject beZombieUI_initial;

	public createmutantes mycreatemutantes;
	public GameObject beZombieUI;
	FingerManager myfingermanager;

	public Animator anim;
	public AnimatorStateInfo currentBaseState;
	AnimatorStateInfo nextBaseState;

	float multiplier_speed_transform=1;
	
	/// <summary>
	/// Unparents the canvas and both zombie UI roots so they stop inheriting this object's
	/// transform. The joystick and in-game UI stay hidden until Comenzar.
	/// </summary>
	void Awake(){
		CanvasObj.transform.parent = null;
		JoystickOBJ.SetActive( false );
		beZombieUI.transform.parent=null;
		beZombieUI_initial.transform.parent=null;
		beZombieUI.SetActive ( false );
	}
	
	

	/// <summary>
	/// Lerp rate for settling onto the ground height posY when the gap exceeds 0.05.
	/// </summary>
	float rapidezYaxis = 10;
	float sqrDistmax = 10;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();

		anim.SetBool ("iszombie", true);
		// Ground height is sampled every 0.2 s after a 2.2 s delay. The immediate call gives posY
		// a value before the first repeat.
		InvokeRepeating ( "rayYaxis", 2.2f, 0.2f );
		rayYaxis ();

		update_humanos_mordidos_ui ();

		timeCounterdownText.text = TimerCounterDown +"s";
		timeCounterdownText.Commit ();
		Invoke ("zombiesoundbreath", Random.Range (1f, 5f) );
	}

	/// <summary>
	/// Reschedules itself after a random 3 to 10 s, so the breathing repeats at irregular
	/// intervals.
	/// </summary>
	void zombiesoundbreath(){
		fx_sound.PlayOneShot ( zombie_sound, DeadHunter.effects_volumen );
		Invoke ("zombiesoundbreath", Random.Range (3f, 10f) );
	}

	/// <summary>
	/// Starts the round. It shows the joystick and UI, removes the intro UI, ticks the countdown
	/// once a second starting one second in, and wakes the mutants if a spawner is assigned.
	/// </summary>
	void Comenzar(){
		isPlaying = true;
		JoystickOBJ.SetActive ( true );
		beZombieUI.SetActive ( true );
		Destroy ( beZombieUI_initial );

		InvokeRepeating ("counterdown",1,1);
		if(mycreatemutantes){
			mycreatemutantes.activarZombies();
		}
		
	}


	/// <summary>
	/// Adds seconds to the countdown but caps it at 120: with 115 left, adding 10 gives 120. The
	/// popup shows +10s for 3 s.
	/// </summary>
	public void addExtraTime(int segundosadd){
		fx_sound.PlayOneShot (extratime_sound, DeadHunter.effects_volumen);

		timeextraSMS.SetActive ( true );
		TimerCounterDown += segundosadd;
		TimerCounterDown = Mathf.Min (120, TimerCounterDown);
		timeCounterdownText.text = TimerCounterDown +"s";
		timeCounterdownText.Commit ();
		extraTimeText.text = "+"+ segundosadd +"s";
		extraTimeText.Commit ();
		Invoke ("hideExtraTime", 3);
	}

	/// <summary>
	/// Seconds left. counterdown lowers it and bites raise it.
	/// </summary>
	public int TimerCounterDown =95;
	void hideExtraTime(){
		timeextraSMS.SetActive ( false );
	}

	/// <summary>
	/// Runs once a second, lowering the time left and raising TimeSurvive. At zero it stops itself
	/// and the sniper, marks the zombie dead, drops it as a ragdoll with an upward push at its
	/// center, and opens the end panel.
	/// </summary>
	void counterdown(){
		TimerCounterDown -= 1;
		TimeSurvive+=1;
		if ( TimerCounterDown <= 0 ) {
			CancelInvoke ( "counterdown" );
			isDead = true;
			CancelInvoke("francotirador_dispara");
			activaBody(Vector3.up, centro.transform, centro.position);
			show_endpanel();
		}
		timeCounterdownText.text = TimerCounterDown +"s";
		timeCounterdownText.Commit ();

	}

	/// <summary>
	/// Restores 25 life up to a cap of 100, and is ignored once dead. For example, 90 becomes 100.
	/// </summary>
	public void booster_life(){
		if ( isDead ) {
			return;
		}
		life += 25; 
		life = Mathf.Min (100, life);
		updateprogressbar ();
	}
	/// <summary>
	/// Hides the bar at full life and shows it otherwise. The fill is life/100, floored at 0 so
	/// overkill shows as empty.
	/// </summary>
	void updateprogressbar(){
		if (life >= 100) {
			progressBar.gameObject.SetActive ( false );
		} else {
			if (!progressBar.gameObject.activeSelf) {
				progressBar.gameObject.SetActive ( true );
			}
		}

		progressBar.Value = Mathf.Max (0, life / 100);
	}

	public tk2dTextMesh timeCounterdownText;
	public tk2dTextMesh humanos_mordidos_ui;
	public int humanos_maximo;
	public int humanos_mordidos;
	public int TimeSurvive;

	public GameObject humano_mordido_signalUI;


	public bool francotiradorActivado;
	public LayerMask francotiradorRaycast;
	public Vector3 francotiradorIA_position;
	public GameObject concreteSplatter;
	public GameObject bloodSplatter;
	public tk2dUIProgressBar progressBar;
	/// <summary>
	/// Starts the sniper loop once, and never before play starts. The flag is not cleared here, so
	/// later calls do nothing.
	/// </summary>
	public void activarFrancotirador(){
		if ( !isPlaying ) {
			return;
		}
		if (!francotiradorActivado) {
			francotiradorActivado = true;
			Invoke("francotirador_dispara", 1);
		}
	}

	/// <summary>
	/// Detectors whose highest level_warning sets how closely the sniper aims.
	/// </summary>
	public List<BeZombieDetectorHuman> myhumandetectors = new List<BeZombieDetectorHuman>();
	public int francotiradorNivelPrecision = 1;

	/// <summary>
	/// Fires one sniper shot from francotiradorIA_position at a random point near the zombie. The
	/// highest warning level among the detectors sets the scatter box and the alert colour; the
	/// point is also 0.5 to 2.7 above the zombie. A body part hit costs 40 times its damage
	/// multiplier. Any other hit leaves a concrete splatter oriented by the surface normal.
	/// </summary>
	public void francotirador_dispara(){
		int level_max = 0;
		foreach (BeZombieDetectorHuman _BeZombieDetectorHuman in myhumandetectors) {
			if(_BeZombieDetectorHuman.level_warning>level_max){
				level_max = _BeZombieDetectorHuman.level_warning;
			}
		}
		// At level 3 or more the shot sound plays up front, and solointento stops a hit from
		// playing it again.
		bool solointento = false;
		if ( level_max >= 3 ) {
			
			fx_sound.PlayOneShot (disparo_clip, DeadHunter.effects_volumen*0.5f);
			solointento = true;
		}
		float maximaPosisicionAleatoria = 10;
		// Scatter half-width: level 0 gives plus or minus 10 units and level 4 gives plus or minus
		// 0.5, so close exposure makes hits likely. The alert shows from level 2 up.
		switch (level_max) {
		case 0:
			maximaPosisicionAleatoria = 10;
			alert_sniper_obj.SetActive ( false );
			break;
		case 1: // a <= 20
			maximaPosisicionAleatoria = 8;
			alert_sniper_obj.SetActive ( false );
			break;
		case 2: // a <= 15
			maximaPosisicionAleatoria = 4;
			alert_sniper_obj.SetActive ( true );
			alert_sniper_sprite.color = new Color(1, 1, 0, 0.3f);
			break;
		case 3: // a <= 10
			maximaPosisicionAleatoria = 1;
			alert_sniper_obj.SetActive ( true );
			alert_sniper_sprite.color = new Color(1,0.5f,0,0.5f);
			break;
		case 4: // a <= 8
			maximaPosisicionAleatoria = 0.5f;
			alert_sniper_obj.SetActive ( true );
			alert_sniper_sprite.color = new Color(1, 0, 0, 0.7f);
			break;
		}
		Vector3 aleatorio = (this.tr.position + new Vector3 (Random.Range(-1*maximaPosisicionAleatoria, maximaPosisicionAleatoria), Random.Range(0.5f, 2.7f), Random.Range(-1*maximaPosisicionAleatoria, maximaPosisicionAleatoria)));;
		Vector3 directionToShoot = (aleatorio-francotiradorIA_position);
		RaycastHit hit;
		if (Physics.Raycast (francotiradorIA_position, directionToShoot.normalized, out hit, 100000, francotiradorRaycast.value)) {
			BeZombieBodyParameter tempbodytouched = hit.collider.transform.GetComponent<BeZombieBodyParameter>();
			if(tempbodytouched){
				// A multiplier of 1.5 costs 60 of the 100 life.
				float damage = tempbodytouched.damage_multiplier * 40;
				life -= damage;
				if ( solointento == false ) { 
					fx_sound.PlayOneShot (disparo_clip, DeadHunter.effects_volumen*0.5f);
				}
				Debug.LogWarning("HITINFO:"+hit.transform.name +"  life"+ life, transform);

				updateprogressbar();

				GameObject newcon = (GameObject)Instantiate(bloodSplatter, hit.point, Quaternion.LookRotation ( directionToShoot.normalized ));

				if(life <= 0){
					Debug.LogWarning("ESTAS MUERTO!");
					// Death stops the loop and throws the ragdoll along the shot. activaBody
					// scales this force by 35 more into an impulse.
					isDead = true;
					
					CancelInvoke("francotirador_dispara");
					activaBody(25*directionToShoot.normalized, hit.transform, hit.point);
					show_endpanel();
				}
				else{
					anim.SetTrigger ( "zombiehit" );
					fx_sound.PlayOneShot (zombie_dead, DeadHunter.effects_volumen*0.5f);
				}
				
			}
			else{
				Quaternion targetRotation = Quaternion.LookRotation(hit.normal, Vector3.down);
				GameObject newconcrete = (GameObject)Instantiate(concreteSplatter, hit.point, targetRotation);
			}
			
		}
		if ( !isDead || !isPlaying ) {
			// Schedules the next shot 0.5 to 1 s later.
			Invoke ("francotirador_dispara", Random.Range (0.5f, 1f));
		}
	}

	public Transform centro;
	public Transform cadera1;
	public Transform cadera2;
	public Transform pierna1;
	public Transform pierna2;
	public Transform pecho;
	public Transform cuello;
	public Transform hombro1;
	public Transform hombro2;
	public Transform brazo1;
	public Transform brazo2;

	public Transform targetCam;

	public Renderer bodyrenderer;
	public SkinnedMeshRenderer meshrenderer;
	public Mesh[] human_bodies;
	public Texture[] zombie_maintextures;
	public int cuerpo_id;
	/// <summary>
	/// cuerpo_id indexes both arrays, so it must be valid in each. The texture and mesh are set
	/// together.
	/// </summary>
	public void updateBody(){
		bodyrenderer.materials [ 0 ].mainTexture = zombie_maintextures [ cuerpo_id ];
		meshrenderer.sharedMesh = human_bodies [ cuerpo_id ];
	}

	void paso1(){
		actualspeed = 3;
		anim.SetFloat ( "speed", actualspeed );
		
	}


	/// <summary>
	/// Counts a bitten human and ends the game once the count reaches humanos_maximo.
	/// </summary>
	public void humano_mordido(){
		humanos_mordidos++;
		update_humanos_mordidos_ui ();
		if ( humanos_mordidos >= humanos_maximo ) {
			show_endpanel ();
		}
	}
	void update_humanos_mordidos_ui(){
		// Shows how many humans remain: with 3 of 5 bitten it shows 2.
		humanos_mordidos_ui.text = string.Empty + ( humanos_maximo - humanos_mordidos );
		humanos_mordidos_ui.Commit ();
	}

	public GameObject timeextraSMS;
	public GameObject PreEndGame;
	public tk2dTextMesh PreEndGame_text;
	public AudioSource music;
	public AudioSource fx_sound;

	public AudioClip disparo_clip;
	
	public AudioClip zombie_sound;
	public AudioClip zombie_morder;
	public AudioClip zombie_dead;
	
	public AudioClip extratime_sound;

	public GameObject alert_sniper_obj;
	public tk2dBaseSprite alert_sniper_sprite;
	public tk2dTextMesh extraTimeText;

	bool estamordiendo;
	/// <summary>
	/// A bite plays the sound, starts the attack animation, halts movement, grants 10 s and shows
	/// the signal. dejamorder ends it after 3 s. While estamordiendo is set, Update skips movement.
	/// </summary>
	public void muerde(){

		
		if ( isDead ) {
			return;
		}

		fx_sound.PlayOneShot (zombie_morder, DeadHunter.effects_volumen);
		anim.SetBool ("ataca", true);
		estamordiendo = true;
		dejar_correr ();
		Invoke ("dejamorder", 3);
		addExtraTime ( 10 );

		humano_mordido_signalUI.SetActive ( true );
		
	}

	void dejamorder(){
		anim.SetBool ("ataca", false);
		estamordiendo = false;
		humano_mordido_signalUI.SetActive ( false );
	}

	bool avanzar;
	void andar(){
		avanzar = true;
	}
	void dejar_andar(){
		avanzar = false;
	}

	bool esta_corriendo;
	/// <summary>
	/// Running raises the joystick speed factor in Update from 3 to 4.5.
	/// </summary>
	void correr(){
		avanzar = true;
		esta_corriendo = true;
	}
	void dejar_correr(){
		avanzar = false;
		esta_corriendo = false;
	}

	float offsetMove;

	void girar_izquierda(){
		offsetMove = -0.5f;
	}
	void girar_derecha(){
		offsetMove = 0.5f;
	}
	void dejar_girar(){
		offsetMove = 0;
	}

	public void rebote_moving(){
	}

	public Transform tr;
	public Transform actualtarget;
	public List<Transform> waypoints;
	public float actualspeed;
	

	/// <summary>
	/// Joystick-driven movement, skipped while biting, dead, not playing or ragdolled. Forward tilt
	/// sets speed, and backward input gives 0. Sideways tilt beyond a 0.2 dead zone sets a lateral
	/// offset, and the zombie moves toward and faces a target point placed ahead of it.
	/// </summary>
	void Update(){

		if ( estamordiendo || isDead || !isPlaying ) {
			return;
		}

		if ( isRigidbodyActivated ) {
			return;
		}

		Vector2 movedorzombieultimate = myjoystick.JoystickPosition;
		if ( movedorzombieultimate != Vector2.zero ) {
			avanzar = true;
			
			if ( esta_corriendo ) {
				actualspeed =  Mathf.Max (0, 4.5f * movedorzombieultimate.y);
			} else {
				actualspeed =  Mathf.Max (0, 3f * movedorzombieultimate.y);
			}


			if ( movedorzombieultimate.x > 0.2f ) {
				// The offset past the dead zone is halved: x = 1 gives 0.4, and x = -0.5 gives
				// -0.15.
				offsetMove = (movedorzombieultimate.x - 0.2f) * 0.5f;
			} else if (  movedorzombieultimate.x < -0.2f ) {
				offsetMove = (movedorzombieultimate.x + 0.2f) * 0.5f;
			} else {
				offsetMove = 0;
			}
		} else {

			offsetMove = 0; 
			avanzar = false;
		}

		bool giro_rapido=false;
		// When moving, aims 10 units ahead and turns fully toward the target this frame. When
		// idle, aims 1 unit ahead and turns only an eighth of the way, so the zombie keeps facing
		// forward without snapping.
		if ( avanzar ) {
			giro_rapido = true;
			actualtarget.position = tr.position + tr.forward * 10 + tr.right * offsetMove;
		} else {
			actualspeed = 0;
			giro_rapido = false;
			actualtarget.position = tr.position + tr.forward + tr.right * offsetMove;
		}
		
		Transform myTransform = tr;
		Vector3 destination = new Vector3 (actualtarget.position.x, myTransform.position.y, actualtarget.position.z);
		
		
		if (avanzar) {
			float sqrDist = (actualtarget.position - myTransform.position).sqrMagnitude;
			sqrDistmax = sqrDist;
			// A target within about 0.45 units stops movement.
			if ( sqrDist < 0.2f ) {
				actualspeed = 0;
				anim.SetFloat ( "speed", actualspeed );
			}
			// Height comes from the last ground ray, not from the target.
			destination = new Vector3(destination.x, posY, destination.z);

			myTransform.position = Vector3.MoveTowards(myTransform.position, destination, Time.deltaTime * actualspeed*multiplier_speed_transform );
			
			// When more than 0.05 units off the ground height, eases toward it at rapidezYaxis per
			// second.
			if (Mathf.Abs(myTransform.position.y - posY)>0.05f) {
				myTransform.position = Vector3.Lerp (myTransform.position, new Vector3 (myTransform.position.x, destination.y, myTransform.position.z), Time.deltaTime * rapidezYaxis);
			}

			tr.position = myTransform.position;
		}
		
		Vector3 relativeDirection = destination - myTransform.position;
		Quaternion newRotation;
		
		newRotation = Quaternion.LookRotation(relativeDirection);
		
		myTransform.rotation = Quaternion.Lerp(myTransform.rotation, newRotation, giro_rapido?1:0.125f);
		
		
		tr.rotation = myTransform.rotation;
	
		// Walking caps the animator speed value at 1.5 and plays the animation at 1.5x. Otherwise
		// the raw speed is passed.
		if (avanzar && !esta_corriendo) {
			anim.SetFloat ( "speed", Mathf.Min(1.5f, actualspeed) );
			anim.speed = 1.5f;
		} else {
			anim.SetFloat ( "speed", actualspeed );
		}
	}

	float posY;
	public LayerMask onlyRaycast;
	/// <summary>
	/// Casts 100 units down from 1 unit above the zombie, on onlyRaycast layers. posY changes only
	/// when the hit is more than 0.15 below the ray start, so surfaces nearer than that are
	/// ignored.
	/// </summary>
	void rayYaxis(){
		Ray ray = new Ray (tr.position + Vector3.up, -Vector3.up);
		RaycastHit hit2;
		if (Physics.Raycast (ray, out hit2, 100, (int)this.onlyRaycast)) {
			Debug.DrawLine(ray.origin, hit2.point, Color.red);
			if ( hit2.distance > 0.15f ) {
				this.posY = hit2.point.y;
			}
		}
	}
		

	bool isRigidbodyActivated;
	List<Rigidbody> myzombierigidbodys;
	public bool isDead;
	/// <summary>
	/// Switches to ragdoll. The first call adds a Rigidbody to each bone and joints it to its
	/// parent: hips and chest to the center, legs to hips, neck and shoulders to the chest, and
	/// arms to shoulders. Later calls only make the stored bodies non-kinematic. The camera target
	/// is parented to the center to follow the fall. If objeto has a Rigidbody, an impulse of 35
	/// times fuerza is applied at punto. The animator is switched off so physics moves the bones.
	/// Repeat calls while ragdolled do nothing.
	/// </summary>
	public void activaBody(Vector3 fuerza, Transform objeto, Vector3 punto){
		if ( !isRigidbodyActivated ) {
			targetCam.parent = centro;
			if (myzombierigidbodys == null) {
				myzombierigidbodys = new List<Rigidbody> ();
				centro.gameObject.AddComponent (typeof(Rigidbody));
				
				cadera1.gameObject.AddComponent (typeof(Rigidbody));
				CharacterJoint temp_c1 = cadera1.gameObject.AddComponent (typeof(CharacterJoint)) as CharacterJoint;
				temp_c1.connectedBody = centro.GetComponent<Rigidbody> ();
				myzombierigidbodys.Add (centro.GetComponent<Rigidbody> ());
				myzombierigidbodys.Add (cadera1.GetComponent<Rigidbody> ());
				
				cadera2.gameObject.AddComponent (typeof(Rigidbody));
				CharacterJoint temp_c2 = cadera2.gameObject.AddComponent (typeof(CharacterJoint)) as CharacterJoint;
				temp_c2.connectedBody = centro.GetComponent<Rigidbody> ();
				myzombierigidbodys.Add (cadera2.GetComponent<Rigidbody> ());
				
				pierna1.gameObject.AddComponent (typeof(Rigidbody));
				CharacterJoint temp_p1 = pierna1.gameObject.AddComponent (typeof(CharacterJoint)) as CharacterJoint;
				temp_p1.connectedBody = cadera1.GetComponent<Rigidbody> ();
				myzombierigidbodys.Add (pierna1.GetComponent<Rigidbody> ());
				
				pierna2.gameObject.AddComponent (typeof(Rigidbody));
				CharacterJoint temp_p2 = pierna2.gameObject.AddComponent (typeof(CharacterJoint)) as CharacterJoint;
				temp_p2.connectedBody = cadera2.GetComponent<Rigidbody> ();
				myzombierigidbodys.Add (pierna2.GetComponent<Rigidbody> ());
				
				pecho.gameObject.AddComponent (typeof(Rigidbody));
				CharacterJoint temp_pecho = pecho.gameObject.AddComponent (typeof(CharacterJoint)) as CharacterJoint;
				temp_pecho.connectedBody = centro.GetComponent<Rigidbody> ();
				myzombierigidbodys.Add (pecho.GetComponent<Rigidbody> ());
				
				cuello.gameObject.AddComponent (typeof(Rigidbody));
				CharacterJoint temp_cuello = cuello.gameObject.AddComponent (typeof(CharacterJoint)) as CharacterJoint;
				temp_cuello.connectedBody = pecho.GetComponent<Rigidbody> ();
				myzombierigidbodys.Add (cuello.GetComponent<Rigidbody> ());
				
				hombro1.gameObject.AddComponent (typeof(Rigidbody));
				CharacterJoint temp_h1 = hombro1.gameObject.AddComponent (typeof(CharacterJoint)) as CharacterJoint;
				temp_h1.connectedBody = pecho.GetComponent<Rigidbody> ();
				myzombierigidbodys.Add (hombro1.GetComponent<Rigidbody> ());
				
				hombro2.gameObject.AddComponent (typeof(Rigidbody));
				CharacterJoint temp_h2 = hombro2.gameObject.AddComponent (typeof(CharacterJoint)) as CharacterJoint;
				temp_h2.connectedBody = pecho.GetComponent<Rigidbody> ();
				myzombierigidbodys.Add (hombro2.GetComponent<Rigidbody> ());
				
				brazo1.gameObject.AddComponent (typeof(Rigidbody));
				CharacterJoint temp_b1 = brazo1.gameObject.AddComponent (typeof(CharacterJoint)) as CharacterJoint;
				temp_b1.connectedBody = hombro1.GetComponent<Rigidbody> ();
				myzombierigidbodys.Add (brazo1.GetComponent<Rigidbody> ());
				
				brazo2.gameObject.AddComponent (typeof(Rigidbody));
				CharacterJoint temp_b2 = brazo2.gameObject.AddComponent (typeof(CharacterJoint)) as CharacterJoint;
				temp_b2.connectedBody = hombro2.GetComponent<Rigidbody> ();
				myzombierigidbodys.Add (brazo2.GetComponent<Rigidbody> ());
			} else {
				foreach ( Rigidbody ZombieC_RB in myzombierigidbodys ) {
					ZombieC_RB.isKinematic = false;
				}
			}
			progressBar.Value = 0;

			isRigidbodyActivated = true;
			
			
			Rigidbody rb3D = objeto.GetComponent<Rigidbody> ();
			if (rb3D) {
				rb3D.AddForceAtPosition(35f*fuerza, punto, ForceMode.Impulse);
			}
			
			
			
			
			progressBar.gameObject.SetActive ( false );
			anim.enabled = false;
		}
	}
	/// <summary>
	/// Recovers from ragdoll. The bodies go kinematic and the animator resumes. The root moves to
	/// 0.25 below the center, and the camera target returns under the center's parent at height
	/// 2.415. The get-up triggers then fire. Does nothing once dead.
	/// </summary>
	public void DesactivaBody(){


		if ( isDead ) {
			return;
		}
		if ( isRigidbodyActivated ) {
			isDead = false;
			isRigidbodyActivated = false;
			foreach ( Rigidbody ZombieC_RB in myzombierigidbodys ) {
				ZombieC_RB.isKinematic = true;
			}
			
			anim.enabled = true;
			
			tr.position = centro.position + new Vector3(0, -0.25f, 0);
			
			targetCam.parent = centro.transform.parent;
			targetCam.localPosition = new Vector3 (0, 2.415f, 0);
			targetCam.localRotation = new Quaternion (0, 0, 0, 0);
			
			anim.SetTrigger ( "downzombie" );
			anim.SetTrigger ( "upandzombie" );

			if ( life > 0 ) {
				progressBar.gameObject.SetActive ( true );
				updateprogressbar ();
			}
		}

	}




	/// <summary>
	/// Running boost: the first call runs for 10 s, and each call during a boost adds 5 s, so two
	/// calls give 15 s.
	/// </summary>
	public void booster(){
		if ( !esta_corriendo ) {
			esta_corriendo = true;
			Invoke ("check_booster", 1);
			tiempo_booster = 10;
		} else {
			tiempo_booster += 5;
		}
	}

	int tiempo_booster = 10;
	/// <summary>
	/// Counts down one second per call. At zero it ends running and resets the counter to 10.
	/// </summary>
	void check_booster(){
		tiempo_booster -= 1;
		if ( tiempo_booster <= 0 ) {
			esta_corriendo = false;
			tiempo_booster = 10;
		} else {
			Invoke ("check_booster", 1);
		}

	}

	/// <summary>
	/// Knocks the zombie down. The force is multiplier times direction plus a random offset within
	/// plus or minus desviacion on each axis, applied at the center. Movement stops, and recovery
	/// comes after 6 s for a multiplier of 5 or more, otherwise after 5 s.
	/// </summary>
	public void activaTrampa(Vector3 direction, float multiplier, float desviacion){
		
		activaBody (multiplier * direction + new Vector3 (Random.Range (-1 * desviacion, desviacion), Random.Range (-1 * desviacion, desviacion), Random.Range (-1 * desviacion, desviacion)), centro.transform, centro.position);
		avanzar = false;

		actualspeed = 0;

		anim.SetFloat ("speed", actualspeed);

		if ( multiplier >= 5 ) {
			//ataque mas fuerte = mayor tiempo en la lona
			Invoke ("DesactivaBody", 6);
		} else {
			Invoke ("DesactivaBody", 5);
		}
	}

	bool unfinal = false;
	/// <summary>
	/// Ends the game only once, since unfinal blocks repeats. It hides the joystick and fades the
	/// music to 0 over 2 s. The message is picked by priority: death, then time out, then all
	/// humans bitten. The final UI opens after 3 s.
	/// </summary>
	void show_endpanel(){
		if (unfinal ) {
			return;
		}
		JoystickOBJ.SetActive ( false );
		if (DeadHunter.music_volumen > 0 && music) {
			iTween.AudioTo (music.gameObject, iTween.Hash ("volume", (int)0, "time", (int)2, "easetype", iTween.EaseType.linear));
		}
		
		fx_sound.PlayOneShot (zombie_dead, DeadHunter.effects_volumen);
		unfinal = true;
		PreEndGame.SetActive ( true );
		if ( life <= 0 ) {
			PreEndGame_text.text = LoadLanguage.gettext ("YOU DIED");
		} else {
			if ( TimerCounterDown <= 0 ) {
				PreEndGame_text.text = LoadLanguage.gettext ("TIME OUT");
			} else {
				if ( humanos_maximo <= humanos_mordidos ) {
					PreEndGame_text.text = LoadLanguage.gettext ("COMPLETED!");
				}
			}
		}
		PreEndGame_text.Commit ();
		
		Invoke ("show_endpanel_2", 3);
	}
	/// <summary>
	/// Hides the game UI and creates the final panel from Resources.
	/// </summary>
	void show_endpanel_2(){
		beZombieUI.SetActive ( false );
		GameObject tempObj = Instantiate (Resources.Load("Prefabs/UIFinalGameBeZombie")) as GameObject;
	}
	

	/// <summary>
	/// Clears both multiplayer mode flags before loading the main scene.
	/// </summary>
	void salir(){
		DeadHunter.MODE_MULTIPLAYER = false;
		DeadHunter.MODE_MULTIPLAYER_ISZOMBIE = false;
		UnityEngine.SceneManagement.SceneManager.LoadScene ( "main" );
	}
}
