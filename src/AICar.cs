/*
 * Drives a car along a waypoint route chosen by LoadMission.CarPathId, steering and applying
 * torque through the front wheel colliders each frame while arranca and activo are true. Start
 * places the car at the matching spawn point and collects that route's waypoints. Update then
 * steers toward the current waypoint, derives engine RPM, picks a gear and sets motor torque and
 * steer angle. At the end of the route it checks the zombies on board and tells an AutoFireCS when
 * one is alive; public methods start, stop, pause and slow the car and control its engine sound.
 */
using UnityEngine;
using System.Collections.Generic;
public class AICar : MonoBehaviour
{
	public UnityEngine.Transform[] posicionesNacimiento;
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider BackLeftWheel;
	public WheelCollider BackRightWheel;
	public float[] GearRatio;
	int CurrentGear;
	private float EngineTorque=300f;
	private float MaxEngineRPM=300f;
	private float MinEngineRPM=100f;
	float EngineRPM;
	public bool arranca=true;
	public GameObject[] waypointContainers;
	GameObject waypointContainer;
	Transform[] waypoints;
	int currentWaypoint = 0;
	int initialWaypoint;
	float inputSteer;
	float inputTorque;
	public bool activo;
	float multiplier_slowmotion=1f;
	public AudioSource myaudio;
	public List<PersonControl2> zombies_subidos = new List<PersonControl2>();

	void Start()
	{
		// CarPathId counts from 1, so id 1 uses posicionesNacimiento[0]; an id of zero keeps the
		// car where the scene placed it.
		if(LoadMission.CarPathId!=0 && posicionesNacimiento.Length>0){
			transform.position=posicionesNacimiento[LoadMission.CarPathId-1].position;
			transform.rotation=posicionesNacimiento[LoadMission.CarPathId-1].rotation;
		}
		// Setting the centre of mass 1.5 units below the body's origin makes the car harder to
		// roll over in turns.
		GetComponent<Rigidbody>().centerOfMass = new Vector3( 0, -1.5f, 0 );
		currentWaypoint=initialWaypoint;
		GetWaypoints();


	}
	float old_timescale;
	bool ultimopunto=false;
	void Update()
	{
		if(arranca){
			if(activo){

				// Drag grows with speed: at 50 units per second it is 0.2, and in slow motion the
				// multiplier of 10 makes it 2.
				GetComponent<Rigidbody>().drag=multiplier_slowmotion*(GetComponent<Rigidbody>().velocity.magnitude/250);			


				NavigateTowardsWaypoint();
				// ShiftGears reads this RPM, so it must be computed first: the mean front wheel
				// RPM times the current gear ratio.
				EngineRPM=((FrontLeftWheel.rpm+FrontRightWheel.rpm)/2)*GearRatio[CurrentGear];
				ShiftGears();
				// Torque is divided by the gear ratio, so gears with higher ratios deliver less
				// torque.
				FrontLeftWheel.motorTorque = (EngineTorque/GearRatio[CurrentGear])*inputTorque;
					FrontRightWheel.motorTorque = (EngineTorque/GearRatio[CurrentGear])*inputTorque;
					// inputSteer can exceed 1, so the steer angle can go past 25 degrees.
					FrontLeftWheel.steerAngle = 25*inputSteer;
					FrontRightWheel.steerAngle = 25*inputSteer;
			}
		
		}
	}
	
	/// <summary>
	/// An upshift picks the lowest gear that keeps the left front wheel below MaxEngineRPM, and a
	/// downshift picks the highest gear still above MinEngineRPM. If no gear fits, the current gear
	/// stays.
	/// </summary>
	void ShiftGears()
	{
		int AppropriateGear=CurrentGear;
		
		if ( EngineRPM >= MaxEngineRPM )
		{
			for ( int i = 0; i < GearRatio.Length; i ++ )
			{
				if ( FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM )
				{
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
		
		if ( EngineRPM <= MinEngineRPM )
		{
			AppropriateGear = CurrentGear;
			
			for ( int j = GearRatio.Length-1; j >= 0; j -- )
			{
				if ( FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM )
				{
					AppropriateGear = j;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
	}

	public void start_car_game(){
		activo=true;
	}

	public void stop_car(){
		if(DeadHunter.effects_volumen>0 && (bool)myaudio){
			myaudio.Stop();
		}

		activo=false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
	}

	void GetWaypoints()
	{
		// The array is sized to include the container's own transform, which the loop skips, so
		// its last slot stays empty.
		var topTransforms = waypointContainers[LoadMission.CarPathId-1].GetComponentsInChildren<Transform>();
		waypoints = new Transform[topTransforms.Length];

		int index = 0;
		foreach ( var topTransform in topTransforms )
		{
			if ( topTransform != waypointContainers[LoadMission.CarPathId-1].transform )
			{
				waypoints[index] = topTransform;
				index++;
			}
		}
	}

	void NavigateTowardsWaypoint()
	{
		Transform waypoint = waypoints[currentWaypoint];
		Vector3 localTarget = new Vector3(waypoint.transform.position.x, transform.position.y, waypoint.transform.position.z);

		Vector3 steerVector = transform.InverseTransformPoint(localTarget);

		// Steering is the sideways share of the direction to the target, times 3. A target 0.1 to
		// the side gives 0.3 steer and about 0.7 torque (0.995 minus 0.3). A target at 45 degrees
		// gives 2.12 steer, so torque is a fixed 0.5.
		inputSteer= (steerVector.x / steerVector.magnitude)*3;
		if(Mathf.Abs(inputSteer)<1){
			inputTorque=(steerVector.z / steerVector.magnitude)-Mathf.Abs(inputSteer);
		}else{
			inputTorque=0.5f;
		}
		if ( steerVector.magnitude < 5f )
		{
			currentWaypoint++;
			// Reaching Length-1, the empty last slot, ends the route and restarts it from index 0.
			if ( currentWaypoint >= waypoints.Length-1 )
			{
				//Trayecto finalizado
				Debug.Log("final: "+currentWaypoint);
				final_trayecto();
				currentWaypoint = 0;
			}
		}
	}

	void final_trayecto(){
		bool existezombie=false;
		// Destroyed entries fail Unity's object truth test, so only existing passengers that are
		// not dead count.
		foreach(PersonControl2 zombie in zombies_subidos){
			if(zombie && !zombie.isdead && !existezombie){
				existezombie=true;
			}
		}
		if(existezombie){
			Debug.Log ("existe zombie en el coche!");
			AutoFireCS jighuan= FindObjectOfType<AutoFireCS>();
			if(jighuan){
				jighuan.final(false);
			}
		}else{
			Debug.Log ("NO existe zombie en el zombie!");
		}
	}

	public void start_audio(){
		if(DeadHunter.effects_volumen>0 && (bool)myaudio){	
			myaudio.volume=DeadHunter.effects_volumen*0.75f;
			myaudio.Play();
		}
	}
	public void pause_audio(){
		if(DeadHunter.effects_volumen>0 && (bool)myaudio){	
			myaudio.Pause();
		}
	}
	public void audio_slowly_off(){
		if(DeadHunter.effects_volumen>0 && (bool)myaudio){		
			iTween.AudioTo(gameObject,iTween.Hash("volume",0,"time",1,"easetype",iTween.EaseType.linear));
		}
	}
	//Ralentizar coche para dar mas sensacion
	public void slowmotion_ON(){
		Debug.Log ("enga a ver si quiere pararase....");
		// Slow motion cuts velocity to 5% and lowers the torque and RPM limits; slowmotion_OFF
		// doubles velocity and sets its own limits.
		multiplier_slowmotion=10;
		GetComponent<Rigidbody>().velocity=GetComponent<Rigidbody>().velocity*(5f/100f);
		GetComponent<Rigidbody>().angularVelocity=GetComponent<Rigidbody>().angularVelocity*(5f/100f);
		EngineTorque=100f;
		MaxEngineRPM=100;
		MinEngineRPM=50;
		if((bool)myaudio){	
			myaudio.pitch=0.5f;
		}
	}
	public void slowmotion_OFF(){
		multiplier_slowmotion=1;
		GetComponent<Rigidbody>().velocity=GetComponent<Rigidbody>().velocity*(200f/100f);
		GetComponent<Rigidbody>().angularVelocity=GetComponent<Rigidbody>().angularVelocity*(200f/100f);
		EngineTorque=250f;
		MaxEngineRPM=250;
		MinEngineRPM=100;
		if((bool)myaudio){		
			myaudio.pitch=1f;
		}
	}

	public void pause_car(bool pausar){
		if(pausar){
			// Pausing sleeps the rigidbody and pauses the sound; resuming wakes the rigidbody and
			// restarts the sound at the effects volume.
			GetComponent<Rigidbody>().Sleep();
			pause_audio();
		}else{
			GetComponent<Rigidbody>().WakeUp();
			start_audio();
		}
	}
}
