/*
 * Drives one scene character, human or zombie, from setup to death. Start applies the body mesh
 * and textures for person_actual_type and cuerpo_id. It then keeps sampling ground height.
 * activarzombie or activarhumano schedule the rise and walk start. Each Update eases speed, walks
 * through the waypoint lists to the final target and watches animator states to turn bitten humans
 * into zombies. activaBody adds up damage and builds a ragdoll once damage reaches
 * damage_objetive. Freeze and slow motion pause the animator and reschedule pending start invokes
 * from timestamps taken against timeStartScript.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PersonControl2 : MonoBehaviour {
	
	/// <summary>
	/// When set, starttowalk uses a target speed of 2 instead of startspeed.
	/// </summary>
	public bool isControlbyPlayer;
	public AutoFireCS autofirecs;
	/// <summary>
	/// Ensures convierteenzombie reports humano_atacado to autofirecs only once for this character.
	/// </summary>
	bool sendtoautofire;
	
	/// <summary>
	/// Gates the speed easing in Update; set by starttowalk, or at once by activarzombie when
	/// start_to_walk is zero, and cleared once findejuego holds and the character has stopped.
	/// </summary>
	public bool isActive;
	public bool findejuego;
	
	/// <summary>
	/// Indexes human_bodies, human_maintextures and zombie_maintextures, so it must be in range of
	/// every array that the chosen type reads.
	/// </summary>
	public int cuerpo_id;
	
	public Renderer bodyrenderer; //body
	public SkinnedMeshRenderer meshrenderer; //head
	public Mesh[] human_bodies;
	public Texture[] human_maintextures;
	public Texture[] zombie_maintextures;
	public Texture neckbloodTexture;	
	public Material DecalMaterial;
	/// <summary>
	/// Two-slot array of body material plus decal material, built by AddDecalMaterial; the decal
	/// slot is materials[1] for every later decal call.
	/// </summary>
	Material[] materialestotales;
	public Texture zombieTexture;
	/// <summary>
	/// Material arrays saved before the radar and Spanky overlays are appended, so the Remove
	/// methods can put them back.
	/// </summary>
	Material[] materiales_preradar;
	Material[] materiales_preSpankys;
	bool materiales_preSpankys_assigned;
	
	Animator anim;							// Reference to the animator component.
	public AnimatorStateInfo currentBaseState;			// Reference to the current state of the animator, used for transition.
	AnimatorStateInfo nextBaseState;
	
	/// <summary>
	/// Hashes compared with currentBaseState.nameHash in Update and changehumanlook.
	/// </summary>
	static int idleState = Animator.StringToHash("Base Layer.human_idle");	// These integers are references to our animator's states
	static int lookState = Animator.StringToHash("Base Layer.human_look");	// and are used to check state for various actions to occur.
	static int idleAlertaState = Animator.StringToHash("Base Layer.human_idle_alerta");
	static int mirandoState = Animator.StringToHash("Base Layer.human_mirando");
	static int asustadoState = Animator.StringToHash("Base Layer.human_asustado");
	static int agachadoState = Animator.StringToHash("Base Layer.human_agachado");
	static int agonyState = Animator.StringToHash("Base Layer.agony");
	static int humanmordidoScreamState = Animator.StringToHash("Base Layer.human_mordido");
	static int zombieLocomotionState = Animator.StringToHash("Base Layer.zombie_locomotion");
	static int zombieAttackState = Animator.StringToHash("Base Layer.zombie_attack");
	static int zombieMuerdeState = Animator.StringToHash("Base Layer.zombie_neck_bite");
	static int zombieinitialScreamState = Animator.StringToHash("Base Layer.zombie_initial_scream");
	static int zombiegroundState = Animator.StringToHash("Base Layer.zombie_ground");
	
	CapsuleCollider col;
	
	/// <summary>
	/// check_person_type also treats 0 as human; type 1 becomes type 2 two seconds after the
	/// initial scream state.
	/// </summary>
	public int person_actual_type;
	// 1: zombie normal, 2: zombie grande, 3: zombie agarrado, 4: zombie que se levanta del suelo
	public int isobjetive;
	
	public Transform initialpos;
	public Transform targetOfthePerson;
	/// <summary>
	/// When a waypoint is reached, Update drops entry 0 from this list, waittimes and spawnIDs
	/// together, so the three must stay aligned. spawnIDs is read at index 0 right after a removal,
	/// so it needs an entry beyond the waypoints.
	/// </summary>
	public List<Transform> waypoints_intermedios;
	public List<float> waittimes;
	/// <summary>
	/// True while DelaySpeed holds the character; action_attack starts no new hold while it is set.
	/// </summary>
	bool iswaittime;
	public int initial_spawnID;
	public List<int> spawnIDs;
	public int actual_spawnID;
	
	/// <summary>
	/// actualspeed moves toward targetspeed each frame; startspeed is what starttowalk assigns.
	/// </summary>
	public float actualspeed;
	public float targetspeed;
	public float startspeed;
	/// <summary>
	/// Delays in seconds after activation; the walk fires at start_to_up plus start_to_walk.
	/// </summary>
	public float start_to_up;
	public float start_to_walk;
	/// <summary>
	/// When set, movement is computed on barcotransf and copied back to tr; is_linkbarco_rotation
	/// makes the first LookAt happen once.
	/// </summary>
	public bool islinktobarco;
	public Transform barcotransf;
	bool is_linkbarco_rotation;
	/// <summary>
	/// damage builds up in activaBody; a hit that brings the total to damage_objetive or beyond
	/// starts the ragdoll.
	/// </summary>
	public float damage_objetive = 100;
	public float damage;
	
	public bool ishuman;
	public bool isdead;
	public bool ishumanlooking;
	public bool ishumanatacado;
	public bool iszombieattacking;
	
	/// <summary>
	/// Bones joined into a ragdoll by activaBody: hips and chest join centro, legs join hips, neck
	/// and shoulders join the chest, arms join shoulders.
	/// </summary>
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

	public bool isRigidbodyActivated;
	
	/// <summary>
	/// Hidden until the first non-fatal hit; its Value is 1 minus damage over damage_objetive.
	/// </summary>
	public tk2dUIProgressBar progressBar;
	public Transform tr;
	
	public LayerMask onlyRaycast;
	
	Camera cameramain;
	
	public GameObject bloodbiter;
	
	public bool activar_cam_muerte;
	
	/// <summary>
	/// Ground height from rayYaxis, used as the target y for movement.
	/// </summary>
	float posY;
	
	/// <summary>
	/// Update overwrites this every frame with the current squared distance to the next waypoint,
	/// the final target or the initial position.
	/// </summary>
	public float sqrDistmax = 10; // la distancia maxima entre zombie y su wp
	
	/// <summary>
	/// Set to DeadHunter.SpeedSlowMotions during slow motion and back to 1 afterwards; it scales
	/// the movement step in Update.
	/// </summary>
	float multiplier_speed_transform = 1; //para el slowmotion
	float old_anim_speed;
	float old_anim_speed_beforespankys;
	public bool isfreezeAnimation;
	public bool start_to_walk_done;
	public bool start_to_up_done;
	/// <summary>
	/// Time.time stamps used to reschedule starttowalk and upzombie_action after a freeze or slow
	/// motion; timeStartScript is the activation time.
	/// </summary>
	float timeStartScript;
	float timeStartFreezeAnimation;
	float timeStarttowalkWhenFreeze;
	float timeStarttoUpWhenFreeze;
	bool isSpankyactive;
	float timeStartSpanky;
	float timeStartwalkWhenSpanky;
	float timeStartUpWhenSpanky;
	/// <summary>
	/// idle_value moves toward idle_target by idle_diference per step to blend the animator's idle
	/// parameter.
	/// </summary>
	float idle_value;
	float idle_target;
	float idle_diference;
	public GameObject sombrero;
	bool sombrerofuera;
	
	bool delayingspeed;
	
	/// <summary>
	/// While set, Update copies position, and rotation if linkRotationBool is set, from
	/// linkMovementTransform; the ragdoll clears it.
	/// </summary>
	public bool linkMovementBool;
	public Transform linkMovementTransform;
	public bool linkRotationBool;
	public Vector3 linkMovementTransform_initialpos;
	/// <summary>
	/// Rate of the y correction Lerp; Start halves it for fast characters.
	/// </summary>
	float rapidezYaxis = 1;
	
	bool dog_attacking;
	
	public AudioClip[] audio_inicial_zombies;
	public AudioClip[] audio_injures_zombies;
	public AudioClip[] audio_attack_zombies;
	public AudioClip[] audio_dead_zombies;
	
	AudioSource additional_fx;
	
	/// <summary>
	/// Derived in Start from the player's spawn values and used to choose the stereo pan side.
	/// </summary>
	int player_ubicacion; //0: derecha, 1: izquierda, 2: abajo, 3: arriba
	
	/// <summary>
	/// Level time of the last injury sound; another plays only once 0.5 s have passed.
	/// </summary>
	float time_sound_injures;
	
	/// <summary>
	/// When active, the health bar is placed above centro and the ragdoll joins the neck joint to
	/// this object instead of cuello.
	/// </summary>
	public GameObject calabaza;
	
	Material RadarMaterial;
	
	/// <summary>
	/// Steps left in the radar fade; each step lasts one second.
	/// </summary>
	int counterRadar=20;
	
	/// <summary>
	/// play_audio_1 always reschedules itself, so its pending call is cancelled here.
	/// </summary>
	void OnDisable(){
		CancelInvoke("play_audio_1");
	}
	
	/// <summary>
	/// Caches components, hides the health bar, applies the character type and finds the player
	/// camera outside the editor modes. It then snaps the character to the ground and starts the
	/// repeating ground ray and idle changes.
	/// </summary>
	void Start () {
		if (bloodbiter)
			bloodbiter.SetActive(false);
			
		anim = GetComponent<Animator> ();
		
		tr=transform;
		
		progressBar.Value=1;
		progressBar.gameObject.SetActive(false);
			
		check_person_type();

		if (!DeadHunter.MODE_LEVEL_EDITOR && !DeadHunter.MODE_LEVEL_LOCAL_EDITOR) {
			GameObject cam = GameObject.Find ("CameraPlayer");
			if (cam) {
				cameramain = cam.GetComponent<Camera> ();
			}
		}
		
		// Ground is sampled every 1.5 s, or every 0.5 s with slower y easing when actualspeed is
		// above 1.5. check_person_type has already set actualspeed to 0 for types 0 to 4.
		float rayinvokerelative=1.5f;
		if(actualspeed>1.5f){
			
			rayinvokerelative=0.5f;
			rapidezYaxis=0.5f;
		}
		
		InvokeRepeating("rayYaxis",1,rayinvokerelative);
		// A ray is cast at once so posY is valid before the position is snapped to it.
		rayYaxis();
		tr.position=new Vector3(tr.position.x,posY,tr.position.z);

		//Invokea continuacion la animacion de cambiar idle
		InvokeRepeating("changeidlevalue",UnityEngine.Random.Range(1f,2f),6);
		
		//fx
		additional_fx=GetComponent<AudioSource>();
		if(additional_fx)
			additional_fx.volume = DeadHunter.effects_volumen*0.6f;
		
		// A nonzero offsetX_max puts the player on the right or left by the sign of invertX;
		// otherwise below or above.
		if(autofirecs){
			if(autofirecs.spawnplayervalues[autofirecs.spawnID].offsetX_max!=0)
				if(autofirecs.spawnplayervalues[autofirecs.spawnID].invertX>0)
					player_ubicacion=0;
				else
					player_ubicacion=1;
			else
				if(autofirecs.spawnplayervalues[autofirecs.spawnID].invertX>0)
						player_ubicacion=2;
					else
						player_ubicacion=3;
		}
	}
	
	/// <summary>
	/// Schedules the zombie start from now. For example, start_to_up 2 and start_to_walk 3 make a
	/// type 4 zombie rise at 2 s and walk at 5 s. A zero delay marks that phase done at once, and a
	/// zero walk delay activates immediately.
	/// </summary>
	public void activarzombie(){
		float timeinvoke=0;
		timeStartScript=Time.time;
		if(start_to_walk>0)
			timeinvoke+=start_to_walk;
		else
			start_to_walk_done=true;
		
		if(start_to_up>0)
			timeinvoke+=start_to_up;
		else
			start_to_up_done=true;
			
		if(start_to_up>0 && person_actual_type==3)
			Invoke("bitgroundup_action",start_to_up);
		
		if(start_to_up>0 && person_actual_type==4)
			Invoke("upzombie_action",start_to_up);
				
			
		if(start_to_walk>0)
			Invoke("starttowalk",timeinvoke);
		else
			isActive=true;
			
		// The first ambient sound comes after an integer 8 to 19 seconds.
		if(autofirecs && DeadHunter.effects_volumen>0)
			Invoke("play_audio_1",UnityEngine.Random.Range(8,20));	
	}
	
	/// <summary>
	/// Pans the ambient sound toward whichever side of the look position the zombie is on, as read
	/// from player_ubicacion. It plays only during the game for a living zombie, and it reschedules
	/// itself after 10 to 19 s whether or not it played.
	/// </summary>
	void play_audio_1(){
		if(additional_fx && audio_inicial_zombies.Length>0 && DeadHunter.status_game==DeadHunter.GameStatus.Game && !ishuman && !isdead){	
			switch(player_ubicacion){
				case 0:
					if(tr.position.x>autofirecs.look_position.x)
						additional_fx.panStereo=1;
					else
						additional_fx.panStereo=-1;
					break;
				case 1:
					if(tr.position.x<autofirecs.look_position.x)
						additional_fx.panStereo=1;
					else
						additional_fx.panStereo=-1;
					break;
				case 2:
					if(tr.position.z<autofirecs.look_position.z)
						additional_fx.panStereo=1;
					else
						additional_fx.panStereo=-1;
					break;
				case 3:
					if(tr.position.z>autofirecs.look_position.z)
						additional_fx.panStereo=1;
					else
						additional_fx.panStereo=-1;
					break;
			}
			
			if(DeadHunter.effects_volumen>0)
				additional_fx.PlayOneShot(audio_inicial_zombies[UnityEngine.Random.Range(0,audio_inicial_zombies.Length)],DeadHunter.effects_volumen*0.5f);
		}
		Invoke("play_audio_1",UnityEngine.Random.Range(10,20));
	}
	
	/// <summary>
	/// Humans have no rise phase, so only the walk is scheduled; isActive is left as it is when
	/// start_to_walk is zero.
	/// </summary>
	public void activarhumano(){
		float timeinvoke=0;
		timeStartScript=Time.time;
		start_to_up_done=true;
		
		if(start_to_walk>0)
			timeinvoke+=start_to_walk;
		else
			start_to_walk_done=true;
				
		if(start_to_walk>0)
			Invoke("starttowalk",timeinvoke);
	}
	
	/// <summary>
	/// While frozen or in slow motion it records the time and returns; unfreeze_animation or
	/// updateSpeedAnimation schedule it again.
	/// </summary>
	void starttowalk(){
		
		if(isfreezeAnimation){
			timeStarttowalkWhenFreeze=Time.time;
			return;
		}
		
		if(isSpankyactive){
			timeStartwalkWhenSpanky=Time.time;
			return;
		}
		
		start_to_walk_done=true;
		
		targetspeed=startspeed;
		if(isControlbyPlayer)
			targetspeed=2;
					
		isActive=true;
	}
	
	/// <summary>
	/// Sets the body mesh and textures, the tag and the animator parameters for person_actual_type,
	/// then writes the resulting speed to the animator.
	/// </summary>
	void check_person_type(){
		if(human_bodies.Length>0)
			meshrenderer.sharedMesh=human_bodies[cuerpo_id];
		
		if(DeadHunter.resolucion==DeadHunter.calidad.alta)
			meshrenderer.quality=SkinQuality.Bone1;
		meshrenderer.quality=SkinQuality.Bone1; //bug en ios si utilizas Bone2 con personajes androides

		switch(person_actual_type){
			case 0: //humano
				actualspeed=0;
				ishuman=true;
				// The decal slot must exist before addDecalTexture writes to materials[1]; it
				// starts fully transparent.
				AddDecalMaterial();
				bodyrenderer.materials[0].mainTexture=human_maintextures[cuerpo_id];
				addDecalTexture(neckbloodTexture,0);
				meshrenderer.quality=SkinQuality.Bone1; //bug en ios si utilizas Bone2 con personajes androides
				gameObject.tag="human";
				disable_human_extremidades();
				break;
			case 1: //zombie normal
				actualspeed=0;
				anim.SetTrigger("mordido");
				anim.SetBool("iszombie",true);
				ishuman=false;
				anim.SetInteger("typezombieaction",UnityEngine.Random.Range(0,2));
				bodyrenderer.materials[0].mainTexture=zombie_maintextures[cuerpo_id];
				gameObject.tag="zombie";
				break;
			case 2: //zombie grande
				actualspeed=0;
				ishuman=false;
				anim.SetBool("iszombie",true);
				anim.SetInteger("typezombieaction",UnityEngine.Random.Range(0,2));
				bodyrenderer.materials[0].mainTexture=zombie_maintextures[cuerpo_id];
				gameObject.tag="zombie";
				break;
			case 3: //zombie agarrado
				actualspeed=0;
				anim.SetTrigger("bitgrounddown");
				// Type 3 with cuerpo_id 0 schedules its rise here as well as in activarzombie.
				if(cuerpo_id==0)
					Invoke("bitgroundup_action",start_to_up);
				anim.SetBool("iszombie",true);
				ishuman=false;
				anim.SetInteger("typezombieaction",UnityEngine.Random.Range(0,2));
				bodyrenderer.materials[0].mainTexture=zombie_maintextures[cuerpo_id];
				
				gameObject.tag="zombie";
				break;
			case 4: //zombie que sale del suelo
				actualspeed=0;
				anim.SetTrigger("downzombie");
				anim.SetBool("iszombie",true);
				ishuman=false;
				anim.SetInteger("typezombieaction",UnityEngine.Random.Range(0,2));
				bodyrenderer.materials[0].mainTexture=zombie_maintextures[cuerpo_id];
				gameObject.tag="zombie";
				break;
		}
		
		anim.SetFloat("speed",actualspeed);
	}
	
	/// <summary>
	/// Humans keep their limb colliders off until the ragdoll or the zombie conversion turns them
	/// back on.
	/// </summary>
	void disable_human_extremidades(){
		//brazo1,brazo2,hombro1,hombro2,pierna1,pierna2
		brazo1.GetComponent<Collider>().enabled=false;
		brazo2.GetComponent<Collider>().enabled=false;
		hombro1.GetComponent<Collider>().enabled=false;
		hombro2.GetComponent<Collider>().enabled=false;
		pierna1.GetComponent<Collider>().enabled=false;
		pierna2.GetComponent<Collider>().enabled=false;
	}
	void enable_human_extremidades(){
		//brazo1,brazo2,hombro1,hombro2,pierna1,pierna2
		brazo1.GetComponent<Collider>().enabled=true;
		brazo2.GetComponent<Collider>().enabled=true;
		hombro1.GetComponent<Collider>().enabled=true;
		hombro2.GetComponent<Collider>().enabled=true;
		pierna1.GetComponent<Collider>().enabled=true;
		pierna2.GetComponent<Collider>().enabled=true;
	}
	
	void upzombie_action(){
		if(isfreezeAnimation){
			timeStarttoUpWhenFreeze=Time.time;
			return;
		}
		if(isSpankyactive){
			timeStartUpWhenSpanky=Time.time;
			return;
		}
		start_to_up_done=true;
		if(anim)
			anim.SetTrigger("upandzombie");
	}
	
	/// <summary>
	/// Every 6 s, while nearly still, it sometimes screams (1 in 5) and blends idle toward a new
	/// random value. The step is a twentieth of the gap every 0.1 s for 2 s, so 0.2 to 0.8 moves by
	/// 0.03 per step, and cancel_idle then snaps to the exact target.
	/// </summary>
	void changeidlevalue(){
		if(anim && actualspeed<=0.1f){
			CancelInvoke("changing_idle_value");
			
			if(UnityEngine.Random.Range(0,5)==0 && !anim.GetBool("ataca") && !delayingspeed)
				anim.SetTrigger("scream");
				
			idle_target=UnityEngine.Random.Range(0f,1f);
			idle_diference=(idle_target-idle_value)*0.05f;
			InvokeRepeating("changing_idle_value",0.1f,0.1f);
			Invoke("cancel_idle",2);
		}
	}
	
	void changing_idle_value(){
		idle_value+=idle_diference;
		anim.SetFloat("idle",idle_value);
	}
	
	void cancel_idle(){
		idle_value=idle_target;
		idle_diference=0;
		CancelInvoke("changing_idle_value");
		anim.SetFloat("idle",idle_value);
	}
	
	void bitgroundup_action(){
		if(anim){
			anim.SetTrigger("bitgroundup");
		}
	}
	
	/// <summary>
	/// Keeps only the first material on the body renderer.
	/// </summary>
	public void Unasolatextura(){
		Material[] materialestotales_onetexture=new Material[1];
		materialestotales_onetexture[0]=bodyrenderer.materials[0];
		bodyrenderer.sharedMaterials=materialestotales_onetexture;
	}
	
	/// <summary>
	/// Adjusts the overlay stored in RadarMaterial, so one of the radar Add methods must have run
	/// first.
	/// </summary>
	public void beZombieRadarMaterialAt(float alpha_target){
		RadarMaterial.color=new Color(1,1,1,alpha_target);
	}
	
	public void beZombieAddRadarMaterial(){
		
		if(isdead)
			return;
			
		Material[] materialOriginales=new Material[bodyrenderer.materials.Length];
		materialOriginales=bodyrenderer.materials;
		Material[] materialesTo=new Material[materialOriginales.Length+1];
		
		for (int i = 0; i < materialOriginales.Length; i++) {
			materialesTo[i]=materialOriginales[i];
		}
		
		// An instantiated copy, so color changes affect only this character's overlay.
		Material myMaterial=Instantiate( Resources.Load("materials/thinRadarRed", typeof(Material))) as Material;
		
		materialesTo[materialOriginales.Length]=myMaterial;
		myMaterial.color=new Color32(255,0,0,90);
		
		RadarMaterial=myMaterial;
		
		bodyrenderer.sharedMaterials=materialesTo;
	}
	
	/// <summary>
	/// Saves the current materials and appends a red overlay for zombies or a green one for humans,
	/// loaded from Resources without a copy; the fade counter is reset to 20.
	/// </summary>
	public void AddRadarMaterial(){
		
		counterRadar=20;
		
		if(isdead)
			return;
		
		materiales_preradar=new Material[bodyrenderer.materials.Length];
		materiales_preradar=bodyrenderer.materials;
		
		Material[] materialesTo=new Material[materiales_preradar.Length+1];
		
		for (int i = 0; i < materiales_preradar.Length; i++) {
			materialesTo[i]=materiales_preradar[i];
		}
		
		if(!ishuman){
			
			Material myMaterial=Resources.Load("materials/thinRadarRed", typeof(Material)) as Material;
				
			materialesTo[materiales_preradar.Length]=myMaterial;
			myMaterial.color=new Color32(255,0,0,90);
			
			RadarMaterial=myMaterial;
		}else{ //human that learn radar, humans gets the green radar if autofire is set as Learn_Radar
			
			Material myMaterial=Resources.Load("materials/thinRadarGreen", typeof(Material)) as Material;
				
			materialesTo[materiales_preradar.Length]=myMaterial;
			myMaterial.color=new Color32(0,255,0,90);
			
			RadarMaterial=myMaterial;
		}
		bodyrenderer.sharedMaterials=materialesTo;
	}
	
	/// <summary>
	/// Each call lowers the counter, sets alpha to counter times 0.015 (19 gives 0.285) and calls
	/// itself again after 1 s. After 20 steps it restores the saved materials.
	/// </summary>
	public void RemoveRadarMaterial(){
		if(isdead)
			return;
		
		if(counterRadar>0){
			counterRadar--;
			
			Invoke("RemoveRadarMaterial",1);
			
			float alphaRadar=(counterRadar)*(0.015f);
			RadarMaterial.color=new Color(RadarMaterial.color.r,RadarMaterial.color.g,RadarMaterial.color.b,alphaRadar);
			return;
		}
		
		if(materiales_preradar.Length>0)
			bodyrenderer.sharedMaterials=materiales_preradar;
	}
	
	//Solo zombie
	public void AddSpankyMaterial(){
		
		if(isdead || ishuman)
			return;
		
		materiales_preSpankys_assigned=true;
		
		materiales_preSpankys=new Material[bodyrenderer.materials.Length];
		materiales_preSpankys=bodyrenderer.materials;
		
		Material[] materialesTo=new Material[materiales_preSpankys.Length+1];
		
		for (int i = 0; i < materiales_preSpankys.Length; i++) {
			materialesTo[i]=materiales_preSpankys[i];
		}
		
		Material myMaterial=Resources.Load("materials/thinRadarWhite", typeof(Material)) as Material;
			
		materialesTo[materiales_preSpankys.Length]=myMaterial;
		
		bodyrenderer.sharedMaterials=materialesTo;
	}
	
	/// <summary>
	/// The flag allows one restore per AddSpankyMaterial, so a second removal does nothing.
	/// </summary>
	public void RemoveSpankysMaterial(){
		//Si el material spanky fue removido fuera de scrript, no podemos volver a asignar
		//un material que existia antes del spanky, por ejemplo
		//si desde el primer Spanky se dispara al zombie y este se remueve, en el segundo spanky
		//tendremos la informacion del $materiales_preSpankys antiguo
		if(ishuman)
			return;
		
		if(materiales_preSpankys_assigned){
			materiales_preSpankys_assigned=false;
			bodyrenderer.sharedMaterials=materiales_preSpankys;
		}
	}
	
	/// <summary>
	/// The decal is appended only when the body has a single material, so calling it again adds no
	/// more slots.
	/// </summary>
	void AddDecalMaterial(){
		//solo humanos
		if(bodyrenderer.materials.Length==1)
		{
			materialestotales=new Material[2];
			materialestotales[0]=bodyrenderer.material;
			materialestotales[1]=DecalMaterial;
			bodyrenderer.sharedMaterials=materialestotales;
		}
	}
	
	void addDecalTexture(Texture mytexture,float initialalpha){
		bodyrenderer.materials[1].SetColor("_TintColor",new Color(0.62f,0.62f,0.62f,initialalpha));
	}
	
	/// <summary>
	/// Raises the decal tint alpha by 0.025 every 0.05 s until it reaches finalvalue; from 0 to 1
	/// that is 40 steps, about 2 seconds.
	/// </summary>
	IEnumerator changeValueDecalTexture(float finalvalue){
		float initialvalue=bodyrenderer.materials[1].GetColor("_TintColor").a;
		while(bodyrenderer.materials[1].GetColor("_TintColor").a<finalvalue){
			initialvalue+=0.025f;
			bodyrenderer.materials[1].SetColor("_TintColor",new Color(0.62f,0.62f,0.62f,initialvalue));
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	void changeDecalTextureToZombie(){
		if(zombieTexture)
			bodyrenderer.materials[1].mainTexture=zombieTexture;
	}
	
	/// <summary>
	/// A human bitten by a zombie stops and plays the bitten animation, with blood after 0.5 s.
	/// With human_died_permitted 3, two humans reached lets it convert (3 &lt;= 3) and three does
	/// not. On conversion the decal switches at once, the camera follows at 1 s and the conversion
	/// runs at 3 s.
	/// </summary>
	public void atacado(Vector3 target){
		print (transform.name + " atacado!");
		targetspeed=0;
		anim.SetBool("iszombie",false);
		anim.SetTrigger("mordido");
		Invoke("salesangre",0.5f);
		
		if(LoadMission.human_died_permitted>1 && DeadHunter.humanos_alcanzados+1<=LoadMission.human_died_permitted){
			changeDecalTextureToZombie();
			Invoke("humano_to_zombie",3);
			Invoke("activarCamaraMordido",1);
		}
	}
	
	/// <summary>
	/// Fades the neck decal fully in, shows the blood effect on the shoulder when blood is enabled
	/// and hides it 6 s later.
	/// </summary>
	void salesangre(){
		StartCoroutine("changeValueDecalTexture",1);
		if(bloodbiter && DeadHunter.show_bloodfx){
			bloodbiter.SetActive(true);
			//parent: hombro1
			bloodbiter.transform.parent=hombro1;
		}
		Invoke("endsalesangre",6);
	}
	
	void endsalesangre(){
		if(bloodbiter)
			bloodbiter.SetActive(false);
	}
	
	/// <summary>
	/// Moves this character from the human lists of createmutantes to the zombie lists. The index
	/// is taken before removal so the parallel warning lists drop the matching entry. The rise
	/// trigger follows 5 s later.
	/// </summary>
	void humano_to_zombie(){
		if(DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE)
			return;
		
		if(DeadHunter.MODE_SCENEPREVIEW) //a veces al terminar una escen 
			return;
		
		if(autofirecs.endgame)
			return;
		print("se convierte en zombie!");
		
		createmutantes mymutantes=FindObjectOfType<createmutantes>();
		if(mymutantes){
			
			int indicepersonajemodificado=mymutantes.humanPersonControl.IndexOf(this);
			
			//remove/adds
			mymutantes.humanPersonControl.Remove(this);
			mymutantes.zombiesPersonControl.Add(this);
			
			//remove/adds
			mymutantes.humanstr.Remove(transform);
			mymutantes.zombiestr.Add(transform);
			
			mymutantes.human_warnings.RemoveAt(indicepersonajemodificado);
			mymutantes.warnings_orientations.RemoveAt(indicepersonajemodificado);
			mymutantes.warnings_orientations_w.RemoveAt(indicepersonajemodificado);
			
			isobjetive=1;
			autofirecs.add_zombie_panels_zombies();
			enable_human_extremidades();
		}
		
		anim.SetBool("iszombie",true);
		isdead=false;
		
		Invoke("humano_to_zombie_2",5);
		
	}
	
	void humano_to_zombie_2(){
		anim.SetTrigger("upandzombie");	
	}
	
	//Camara up to see the humans eat the neck
	void activarCamaraMordido(){
		// The camera target is offset up and back from the bitten human.
		if(autofirecs)
			autofirecs.activarCamMordido(tr.position+new Vector3(-2,18,-20));
		
	}

	/// <summary>
	/// Because the multiplier is 0, no damage is added; activaBody builds the ragdoll only when the
	/// character is human or already at damage_objetive.
	/// </summary>
	void muere(){
		activaBody(100,0,Vector3.zero,centro,tr.position,3);
		ishuman=false;
	}
	
	// Public functions
	
	//attack
	public void action_attack(){
		
		// Skipped in scene preview and when the local multiplayer player is a zombie.
		if(DeadHunter.MODE_SCENEPREVIEW)
			return;
		
		if(DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE)
			return;

		autofirecs.lastzombiemordiendo_pos=tr.position;
		// Attacks only with a target and not while already attacking. Speed is held at 0 for 5 s
		// unless a wait is running, and the attack flag clears after 5 s.
		if(targetOfthePerson!=null && !anim.GetBool("ataca")){
			anim.SetBool("ataca",true);
			actualspeed=0;
			if(!iswaittime)
				StartCoroutine(DelaySpeed(0,targetspeed,5));
			
			if(additional_fx && audio_attack_zombies.Length>0 && bodyrenderer.isVisible && DeadHunter.status_game==DeadHunter.GameStatus.Game && DeadHunter.effects_volumen>0)
				additional_fx.PlayOneShot(audio_attack_zombies[UnityEngine.Random.Range(0,audio_attack_zombies.Length)],0.75f);
				
			Invoke("continue_walk_after_attack",5);
		}
	}
	
	//ataques del perro
	public void action_dog_on(){
		// dog_attacking limits this to once per dog attack. Below 80% damage it adds 15% of
		// damage_objetive as a zone 1 hit, so 15 for an objective of 100, which can also knock off
		// the hat.
		if(!dog_attacking){
			StartCoroutine(DelaySpeed(0,targetspeed,DeadHunter.action_dog_time));
			actualspeed=0;
			anim.SetInteger("typezombieaction",1);
			anim.SetBool("ataca",true);
			Invoke("action_dog_off",DeadHunter.action_dog_time);
			
			//disparar al pecho que es la unica zona sin una corrutina
			if(damage<damage_objetive*0.8f)
				activaBody(damage_objetive*0.15f,1,transform.forward,pecho,pecho.position,1);
			
			dog_attacking=true;
		}
	}
	
	public void action_dog_off(){
		anim.SetBool("ataca",false);
		dog_attacking=false;
	}
	
	void continue_walk_after_attack(){
		anim.SetBool("ataca",false);
	}
	 
	// Update is called once per frame
	void Update () {
		
		// Link following runs before the freeze check, so linked characters keep following while
		// frozen.
		if(linkMovementBool){
			tr.position=linkMovementTransform.position;
			
			if(linkRotationBool)
				tr.rotation=linkMovementTransform.rotation;
		}
		
		if(findejuego && actualspeed==0)
			isActive=false;
		
		// While frozen, animator checks and movement are skipped.
		if(isfreezeAnimation)
			return;
		

		currentBaseState = anim.GetCurrentAnimatorStateInfo(0);	// set our currentState variable to the current state of the Base Layer (0) of animation
		nextBaseState = anim.GetNextAnimatorStateInfo(0);		// set our nextState variable to the current state of the Base Layer (0) of animation
		
		// A human entering the alert idle starts the look-variation loop once.
		if(currentBaseState.nameHash==idleAlertaState &&  !ishumanlooking && ishuman){
			ishumanlooking=true;
			changehumanlook();
		}
		
		// ishumanatacado makes each conversion path fire once; the delays let the pose settle
		// first.
		if(currentBaseState.nameHash==agonyState && !ishumanatacado){
			ishumanatacado=true;
			Invoke("convierteenzombie",0.2f); //gives time to fix position
		}
		
		//parche
		if(person_actual_type==1){
			actualspeed=0;
		}
		
		if(currentBaseState.nameHash==humanmordidoScreamState && !ishumanatacado){
			ishumanatacado=true;
			isdead=true;
			Invoke("convierteenzombie",0.75f); //gives time to fix position
		}
	
		//parche para personaje mordido y bajar a ser zombie 0
		if(currentBaseState.nameHash==zombieinitialScreamState){
			Invoke("zombietype2",2);
		}
		
		if(
			currentBaseState.nameHash==zombieMuerdeState || currentBaseState.nameHash==zombieAttackState
		){
			if(!iszombieattacking){
				
				iszombieattacking=true;
			}
		}
			
			
		//dejar de andar -> hambriento humano
		if(targetOfthePerson==null)
			targetspeed=0;
			
		// Speed changes at 0.5 per second, or 2 for a human stopping. From 1 to 0 that takes 0.5 s
		// for such a human and 2 s otherwise.
		if(isActive){
			float value_multiplier=0.5f;
			if(targetspeed==0 && ishuman)
				value_multiplier=2;
			
			//aceleración o desaceleración des velocidades
			actualspeed=Mathf.MoveTowards(actualspeed,targetspeed,value_multiplier*Time.deltaTime);
			anim.SetFloat("speed",actualspeed);
		}

		
		//mover al personajero al punto de destino
		bool isinPasaje=false;
		
		// On a boat, movement is computed on the boat transform.
		Transform mytr=tr;
		if(islinktobarco){
			mytr=barcotransf;
		}
		
		if(targetOfthePerson!=null && !isdead){
			Vector3 posicionadestino=new Vector3(targetOfthePerson.position.x,mytr.position.y,targetOfthePerson.position.z);
			
			// A waypoint within squared distance 0.5 (about 0.71 units) counts as reached. Its
			// wait time starts a pause, and the heads of all three lists are dropped.
			if(waypoints_intermedios.Count>0){
				float sqrmag=(waypoints_intermedios[0].position-mytr.position).sqrMagnitude;
				sqrDistmax=sqrmag;
				if(sqrmag<0.5f){
					
					waypoints_intermedios.RemoveAt(0);
					if(islinktobarco)
						isinPasaje=true;
					
					if(waittimes[0]>0)
						StartCoroutine(DelaySpeed(0,targetspeed,waittimes[0]));
						
					waittimes.RemoveAt(0);
					spawnIDs.RemoveAt(0);
					actual_spawnID=spawnIDs[0];
					
				}
			}else{
				// With no waypoints left, the final target within squared distance 0.2 ends the
				// walk and keeps the last spawn ID.
				float sqrmag=(targetOfthePerson.position-mytr.position).sqrMagnitude;
				sqrDistmax=sqrmag;
				if(sqrmag<0.2f){
					actual_spawnID=spawnIDs[spawnIDs.Count-1];
					targetOfthePerson=null;
					targetspeed=0;
				}
			}
			
			
			// While still on the first spawn, distance is measured from the initial position
			// instead.
			if(initial_spawnID==spawnIDs[0]){
				float sqrmag=(initialpos.position-mytr.position).sqrMagnitude;
				sqrDistmax=sqrmag;
			}
			
			if(waypoints_intermedios.Count>0){
				posicionadestino=new Vector3(waypoints_intermedios[0].position.x,mytr.position.y,waypoints_intermedios[0].position.z);
			}
			

			//mira distancias para la camara en muerte
			if(sqrDistmax<(15)){
				activar_cam_muerte=true;
			}else{
				activar_cam_muerte=false;
			}
			
			
			// The step is speed times slow-motion factor per second; y is eased toward posY only
			// when more than 0.05 off and not on a boat.
			posicionadestino=new Vector3(posicionadestino.x,posY,posicionadestino.z);
			mytr.position=Vector3.MoveTowards(mytr.position,posicionadestino,Time.deltaTime*actualspeed*multiplier_speed_transform);
			
			if(Mathf.Abs(mytr.position.y-posY)>0.05f && !islinktobarco){ //siempre mayor que 0 o la diferencia entre Y del zombie y lo que debe ser es mayor que 0
				
				mytr.position=Vector3.Lerp(mytr.position,new Vector3(mytr.position.x,posicionadestino.y,mytr.position.z),Time.deltaTime*rapidezYaxis);
			}
			
			//rota y mira al objetivo en eje "y" solamente para no inclinarse hacia atrás
			if(!islinktobarco){
				Vector3 dirObjetivo=(posicionadestino-mytr.position);
				Quaternion dirrot=Quaternion.LookRotation(dirObjetivo);
				// The Lerp factor scales with actualspeed, so a stopped character does not turn.
				mytr.rotation=Quaternion.Lerp (mytr.rotation,dirrot,actualspeed*0.5f);
			}else{
				barcotransf.position=mytr.position; //solo la parte del personaje, no el barco (se queja que el target es un hijo del otro)
				
				// On a boat the character faces the destination once at the start and again right
				// after each waypoint.
				if(!is_linkbarco_rotation){
					is_linkbarco_rotation=true;
					mytr.LookAt(posicionadestino);
				}
				
				if(isinPasaje){
					
					mytr.LookAt(posicionadestino);
				}
			}
			
			tr.position=mytr.position;
			tr.rotation=mytr.rotation;
		}else{
			// Without a target, or when dead, the death camera is always allowed.
			activar_cam_muerte=true;
			
			if(islinktobarco){
				tr.position=barcotransf.position;
			}
		}
		
		// A damaged bar keeps facing the camera.
		if(progressBar.Value<1){
			updateprogressbar();
		}
		
	}
	
	
	void zombietype2(){
		
		if(person_actual_type==1){
		person_actual_type=2;
		}
		
	}
	
	/// <summary>
	/// Casts from 1 unit above the feet down 100 units against onlyRaycast; hits closer than 0.15
	/// from the origin leave posY as it was.
	/// </summary>
	void rayYaxis(){
		Ray ray=new Ray(tr.position+Vector3.up,-Vector3.up);
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit,100,onlyRaycast)){
			Debug.DrawLine (ray.origin, hit.point,Color.red);
			if(hit.distance>0.15f)
				posY=hit.point.y;
		}
	}
	
	/// <summary>
	/// cameramain is only found outside the level editor modes.
	/// </summary>
	void updateprogressbar(){
		if(calabaza && calabaza.activeSelf)
			progressBar.transform.position=centro.position+new Vector3(0.25f,1.5f,0);
		
		progressBar.transform.LookAt(cameramain.transform);
	}
	
	void stoptoattack(){
		anim.SetBool("ataca",false);
	}
	
	/// <summary>
	/// Reports the attack once if still human, then marks the character as a zombie and stops it.
	/// </summary>
	void convierteenzombie(){
		if(DeadHunter.MODE_SCENEPREVIEW)
			return;
		
		//previene que se ejecute dos veces
		
		if(!sendtoautofire && ishuman){
			
			if(autofirecs)
				autofirecs.humano_atacado();
			
			sendtoautofire=true;
		}
		
		ishumanatacado=true;
		ishumanlooking=false;
		ishuman=false;

		anim.SetBool("iszombie",true);
		anim.SetFloat("speed",0);
		targetspeed=0;
	}
	
	/// <summary>
	/// Picks a random human action 0 to 3 in the alert states and repeats every 2 to 4 s while
	/// ishumanlooking stays true.
	/// </summary>
	void changehumanlook(){
		if(currentBaseState.nameHash==idleAlertaState || currentBaseState.nameHash==mirandoState || currentBaseState.nameHash==asustadoState)
			anim.SetInteger("typehumanaction",UnityEngine.Random.Range(0,4));
				
		if(ishumanlooking)
			Invoke("changehumanlook",UnityEngine.Random.Range(2f,4f));
	}
	
	void changespeed(float newspeed){
		targetspeed=newspeed;
	}
	
	//After shooting they get some sound and make some movements
	IEnumerator DelaySpeed(float initialspeed,float finalspeed,float timetowait){
		
		if(!delayingspeed){
			anim.ResetTrigger("scream");
			delayingspeed=true;
			iswaittime=true;
			targetspeed=initialspeed;
			yield return new WaitForSeconds(timetowait);
			iswaittime=false;
			delayingspeed=false;
			
			if(!isdead && damage<damage_objetive)
				targetspeed=finalspeed;
		}else{
			yield return null;
		}
	}
	
	public void tellme(string mytext){
	}
	
	/// <summary>
	/// Only the target speed is changed here.
	/// </summary>
	public void changeSpeedAndAnimation(float newspeed,float speedanimation){
		changespeed(newspeed);
	}
	
	/// <summary>
	/// Turning it on saves the animator speed, applies DeadHunter.SpeedSlowMotions and records the
	/// start. Turning it off reschedules pending starts from the time used before slow motion. With
	/// start_to_up 2, start_to_walk 3 and slow motion from 1.5 s, the walk comes 3.5 s and the rise
	/// 0.5 s after it ends.
	/// </summary>
	public void updateSpeedAnimation(bool activate){
		
		if(activate){
			
			if(anim){
				old_anim_speed_beforespankys=anim.speed;
				anim.speed=DeadHunter.SpeedSlowMotions;
				isSpankyactive=true;
				timeStartSpanky=Time.time;
			}
			multiplier_speed_transform=DeadHunter.SpeedSlowMotions;
			
		}else{
			
			
			if(anim){
				anim.speed=old_anim_speed_beforespankys;
				
				isSpankyactive=false;
				if(!start_to_walk_done){
					CancelInvoke("starttowalk");
					float timeinvoke=(start_to_up+start_to_walk)-(timeStartSpanky-timeStartScript);
					Debug.Log(transform.name+" empezara a andar en:"+timeinvoke);
					Invoke("starttowalk",timeinvoke);
				}
					
				if(!start_to_up_done && !ishuman){
					CancelInvoke("upzombie_action");
					float timeinvokeupzombie=(start_to_up)-(timeStartSpanky-timeStartScript);
					Invoke("upzombie_action",timeinvokeupzombie);
					Debug.Log(transform.name+" empezara a levantarse en:"+timeinvokeupzombie);
				}
					
				timeStartSpanky=0;
				timeStartwalkWhenSpanky=0;
			}
				
			multiplier_speed_transform=1;
		}
	}
	
	public void slowmotion_die(){
		
	}
	
	//-----------------------
	// FREEZE
	//-----------------------
	public void freeze_animation(){
		
		// The freeze start is stored only while a start action is pending; with animator speed 0,
		// Update returns early.
		if(anim){
			
			//checks if they are start to walk or are start to up zombies
			if(!start_to_walk_done || !start_to_up_done){
				timeStartFreezeAnimation=Time.time;
			}
			
			
			old_anim_speed=anim.speed;
			anim.speed=0;
			
			isfreezeAnimation=true;
		}
	}
	
	public void unfreeze_animation(){
		
		if(anim){
			
			// If the walk fired during the freeze, it is rescheduled after the gap between freeze
			// start and that call. Otherwise the time left is computed from activation, so a
			// freeze 1 s into a 5 s start leaves 4 s.
			if(!start_to_walk_done){
				CancelInvoke("starttowalk");
				
				if(timeStarttowalkWhenFreeze!=0){
					Invoke("starttowalk",(timeStarttowalkWhenFreeze-timeStartFreezeAnimation));
				}else
					//si al parar todo la GameObject no estaba parada en start_to_walk,
					//sumamos la diferencia entre el timeStart(cuando llego el objetivo)-TimeStartFreeze
					Invoke("starttowalk",(start_to_up+start_to_walk)-(timeStartFreezeAnimation-timeStartScript));
			}
			
			if(!start_to_up_done){
				CancelInvoke("upzombie_action");
				if(timeStarttoUpWhenFreeze!=0){
					Invoke("upzombie_action",(timeStarttoUpWhenFreeze-timeStartFreezeAnimation));
				}else
					//si al parar todo la GameObject no estaba parada en start_to_up,
					//sumamos la diferencia entre el timeStart(cuando llego el objetivo)-TimeStartFreeze
					Invoke("upzombie_action",(start_to_up)-(timeStartFreezeAnimation-timeStartScript));
			}
			
			
			anim.speed=old_anim_speed;
			
			isfreezeAnimation=false;
		}
	}
	//-----------------------
	// END FREEZE
	//-----------------------
	
	void desactivaBody(){
		
		// Every child rigidbody is put to sleep and made kinematic to hold the ragdoll pose, then
		// the object is destroyed after the configured time.
		Rigidbody[] RigidChildElements = gameObject.GetComponentsInChildren<Rigidbody>();
		
		
		foreach (Rigidbody rigid in RigidChildElements) {
			rigid.transform.GetComponent<Rigidbody>().Sleep();
			rigid.transform.GetComponent<Rigidbody>().isKinematic=true; //da el error de que aun no esta en el sleepmode, utilizamos isKinematic
		}
		Invoke("hidemutante",DeadHunter.time_to_destroy_zombies_fired);
	}
	
	void hidemutante(){
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Zone 1 knocks the hat off once. A zombie below damage_objetive takes the hit: damage is
	/// added, the bar shown, speed lowered by 0.1 past half damage, and movement paused 1.9 s on
	/// zones 1 and 3 or past a quarter. Otherwise, or for a human, the ragdoll is built once. With
	/// objective 100 and damage 40, a 30 shot at multiplier 2 totals 100 and starts the ragdoll.
	/// </summary>
	public void activaBody(float damageShoot,float multiplier,Vector3 fuerza, Transform objeto, Vector3 punto, int zonebody) {
		
		//sombrero
		if(zonebody==1 && !sombrerofuera){
			if(sombrero){
				print("disparo en el sombrero!!");
				sombrero.transform.parent=null;
				sombrero.gameObject.AddComponent(typeof(BoxCollider));
				sombrero.gameObject.AddComponent(typeof(Rigidbody));
				sombrero.GetComponent<Rigidbody>().AddForceAtPosition(fuerza*15,punto, ForceMode.Impulse);
				sombrerofuera=true;
			}
		}
		
		float totalDamage=(multiplier*damageShoot)+damage;
		if(totalDamage<damage_objetive && !ishuman){
			damage+=multiplier*damageShoot;
			updateprogressbar();
			progressBar.gameObject.SetActive(true);
			progressBar.Value=1-Mathf.Min(1,(damage/damage_objetive));
			
			//1 Cabeza, 2 Cuello, 3 Tronco, 4 Extremidades
			if(damage>0.5f*damage_objetive && targetspeed>=0.2f)
				targetspeed-=0.1f;
			
			
			
			if(zonebody==1 || zonebody==3 || damage>0.25f*damage_objetive){
				anim.SetTrigger("zombiehit");
				if(isActive)
					StartCoroutine(DelaySpeed(0,targetspeed,1.9f));
			}else{
				anim.SetTrigger("zombiehit");
			}
			
			
			
			if(additional_fx && audio_injures_zombies.Length>0 && bodyrenderer.isVisible && DeadHunter.status_game==DeadHunter.GameStatus.Game && DeadHunter.effects_volumen>0 && time_sound_injures+0.5f<Time.timeSinceLevelLoad){
				time_sound_injures=Time.timeSinceLevelLoad;
				additional_fx.PlayOneShot(audio_injures_zombies[UnityEngine.Random.Range(0,audio_injures_zombies.Length)],0.5f);
			}
			
		}else if(!isRigidbodyActivated){
			
			
			if(calabaza && calabaza.activeSelf)
				cuello = calabaza.transform;
			//quitar conexion de cabeza (jointcabeza y jointbrazos)
			linkMovementBool=false;
			
			progressBar.Value=0;
			
			if(ishuman){
				//necesita el colider			
				enable_human_extremidades();
			}
			
			isRigidbodyActivated=true;
			
			
			centro.gameObject.AddComponent(typeof(Rigidbody));
			cadera1.gameObject.AddComponent(typeof(Rigidbody));
			CharacterJoint cadera1Joint=cadera1.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
			cadera1Joint.connectedBody=centro.GetComponent<Rigidbody>();
			
			cadera2.gameObject.AddComponent(typeof(Rigidbody));
			CharacterJoint cadera2Joint=cadera2.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
			cadera2Joint.connectedBody=centro.GetComponent<Rigidbody>();
			//cadera2-pierna1-cadera1
			
			pierna1.gameObject.AddComponent(typeof(Rigidbody));
			CharacterJoint pierna1Joint=pierna1.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
			pierna1Joint.connectedBody=cadera1.GetComponent<Rigidbody>();
			
			pierna2.gameObject.AddComponent(typeof(Rigidbody));
			CharacterJoint pierna2Joint=pierna2.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
			pierna2Joint.connectedBody=cadera2.GetComponent<Rigidbody>();
			//pierna2-pierna1-cadera2
			
			pecho.gameObject.AddComponent(typeof(Rigidbody));
			CharacterJoint pechoJoint=pecho.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
			pechoJoint.connectedBody=centro.GetComponent<Rigidbody>();
			
			cuello.gameObject.AddComponent(typeof(Rigidbody));
			CharacterJoint cuelloJoint=cuello.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
			cuelloJoint.connectedBody=pecho.GetComponent<Rigidbody>();
			//cuello-pecho/centro
			
			hombro1.gameObject.AddComponent(typeof(Rigidbody));
			CharacterJoint hombro1Joint=hombro1.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
			hombro1Joint.connectedBody=pecho.GetComponent<Rigidbody>();
			
			hombro2.gameObject.AddComponent(typeof(Rigidbody));
			CharacterJoint hombro2Joint=hombro2.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
			hombro2Joint.connectedBody=pecho.GetComponent<Rigidbody>();
			//hombro1-hombro2-pecho
			
			brazo1.gameObject.AddComponent(typeof(Rigidbody));
			CharacterJoint brazo1Joint=brazo1.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
			brazo1Joint.connectedBody=hombro1.GetComponent<Rigidbody>();
			
			brazo2.gameObject.AddComponent(typeof(Rigidbody));
			CharacterJoint brazo2Joint=brazo2.gameObject.AddComponent(typeof(CharacterJoint)) as CharacterJoint;
			brazo2Joint.connectedBody=hombro2.GetComponent<Rigidbody>();
			
			// objeto gets the 35x impulse only if it is one of the bones that received a
			// rigidbody.
			Rigidbody rg=objeto.GetComponent<Rigidbody>();
			
			if(rg){rg.AddForceAtPosition(fuerza*35,punto, ForceMode.Impulse);}
			
			progressBar.gameObject.SetActive(false);
			anim.enabled=false;
			isdead=true;
			
			// The ragdoll pose is held after 4 s by desactivaBody.
			Invoke("desactivaBody",4);
			
			if(additional_fx && audio_dead_zombies.Length>0 && bodyrenderer.isVisible && !ishuman && DeadHunter.effects_volumen>0)
				additional_fx.PlayOneShot(audio_dead_zombies[UnityEngine.Random.Range(0,audio_dead_zombies.Length)],0.75f);
		} 
	}
	
	/// <summary>
	/// Brings a ragdolled character back to its animation: the pending freeze is cancelled, the
	/// root moves to the chest, the animator is turned on and the rise plays. Ground height is
	/// sampled before and after the move.
	/// </summary>
	public void DesactivaTempBody(){

		if(isRigidbodyActivated){
			Debug.Log("anim.rootPosition:"+anim.rootPosition);
			CancelInvoke("desactivaBody");
			
			isRigidbodyActivated=false;
			
			rayYaxis();
			
			anim.rootPosition=pecho.position;
			tr.position=pecho.position;
			Debug.Log("anim.rootPosition:"+anim.rootPosition);
			anim.SetTrigger("upandzombie");
			anim.enabled=true;
			
			rayYaxis();
		}
	}
}
