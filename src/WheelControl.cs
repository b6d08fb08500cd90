/*
 * Each frame, this turns a wheel model to match a WheelCollider's roll and steering. It also
 * switches a particle emitter on while the wheel's sideways slip is above a threshold.
 */
using UnityEngine;

public class WheelControl : MonoBehaviour {

	public WheelCollider rueda;
	public bool hasSkids;
	public ParticleSystem slipemision;
	float RotationValue;
	float gradoskids = 2;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = rueda.transform.rotation * Quaternion.Euler(RotationValue, rueda.steerAngle, 0);
		// Roll angle grows with rpm. For example, 60 rpm with deltaTime 0.02 adds 60*2*0.02*5 = 12
		// degrees.
		RotationValue += rueda.rpm * 2 * Time.deltaTime * 5f;

		if (hasSkids){
			WheelHit wheelHit							 = new WheelHit();
			rueda.GetGroundHit(out wheelHit);
			// Either sign of slip counts. The emitter turns off again once slip drops to 2 or
			// less.
			if(Mathf.Abs(wheelHit.sidewaysSlip) > gradoskids){
				if(slipemision){
					slipemision.enableEmission	 = true;
				}
			}else{
				if(slipemision){
					slipemision.enableEmission	 = false;
				}
			}
		}
	}
}
