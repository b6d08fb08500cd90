/*
 * Turns a character into a ragdoll and, when it is hit at a point, severs the limb nearest that
 * point. On its first call, manual_cutter runs activecutter, which registers the listed bones as
 * severables and stores them in bones_list; it then hands the character's controller to physics
 * and adds a ragdoll. Next it picks the closest bone and schedules prefinalcut and finalcut, which
 * call LimbHacker, followed by show_visceras. cutter performs only the ragdoll step and severs
 * nothing. The firsttime flag makes setup happen at most once across both entry points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class HackOnStart : MonoBehaviour {
	public bool activarcorte = false;
	public string jointName;
	public Material infill;
	public GameObject shadowrenderer;


	public Transform[] Ragbones;
	bool firsttime;

	List<Transform> bones_list;
	string bonename = string.Empty;
	Vector3 positionExplosion;
	PersonControl2 mycontrol;

	// Use this for initialization
	void Start () {
		positionExplosion = transform.position;
	}

	void activecutter(){
		if(shadowrenderer){
			Destroy(shadowrenderer);
		}
		// Only bones whose names match a case below become severables, so the rest of the tree
		// cannot be cut.
		Hackable limbHack = gameObject.AddComponent<Hackable>();
		IEnumerable<Transform> bones = LimbHacker.FindBonesInTree(gameObject);
		List<Transform> severabletestlist  = new List<Transform>();
		foreach (Transform bone in bones)
			{
				switch(bone.name) {
					case "mixamorig:Spine" :
						severabletestlist.Add(bone);
						break;
					case "mixamorig:Spine1" :
						severabletestlist.Add(bone);
						break;
					case "mixamorig:Spine2" :
						severabletestlist.Add(bone);
						break;
					case "mixamorig:LeftArm" :
						severabletestlist.Add(bone);
						break;
					case "mixamorig:RightArm" :
						severabletestlist.Add(bone);
						break;
					case "mixamorig:Neck" :
						severabletestlist.Add(bone);
						break;
					case "mixamorig:LeftUpLeg" :
						severabletestlist.Add(bone);
						break;
					case "mixamorig:RightUpLeg" :
						severabletestlist.Add(bone);
						break;
					case "mixamorig:LeftFoot" :
						severabletestlist.Add(bone);
						break;
					case "mixamorig:RightFoot" :
						severabletestlist.Add(bone);
						break;
					case "mixamorig:LeftForeArm":
						severabletestlist.Add(bone);
						break;
					case "mixamorig:RightForeArm":
						severabletestlist.Add(bone);
						break;
					
				}
			}
			limbHack.severables = severabletestlist.ToArray();
			bones_list = severabletestlist;
			if(infill){
				limbHack.infillMaterial = infill;
			}
		
	}

	public void cutter (){
		// Because firsttime is shared with manual_cutter, whichever method runs first does the
		// one-time setup. Disabling the component afterwards also keeps later manual_cutter calls
		// from cutting.
		if(firsttime){
			return;
		}
		firsttime = true;
		PersonControl2 control = GetComponent<PersonControl2>();
		if(control){
			mycontrol=control;
			control.enabled=false;
			control.activaBody(1000f,1f,Vector3.zero,control.centro,control.centro.position,0);
			control.Unasolatextura();
		}
		ToRagdollOrNot toRag = gameObject.AddComponent<ToRagdollOrNot>();
		toRag.bones = Ragbones;
		if (enabled){
		enabled= false;
		}
	}


	public void manual_cutter (Vector3 positionInWorldSpace,Vector3 normalHit, float TimeWait){
		if(!firsttime){
			firsttime = true;
			activecutter();
			// This overrides the position set in Start, so the viscera spawn where the hit landed.
			positionExplosion = positionInWorldSpace;
			PersonControl2 control = GetComponent<PersonControl2>();
			if(control){
				control.enabled=false;
				control.activaBody(1000f,1f,Vector3.up,control.centro,control.centro.position,0);
				control.Unasolatextura();
			}
			ToRagdollOrNot toRag = gameObject.AddComponent<ToRagdollOrNot>();
			toRag.bones = Ragbones;
		}

		if (enabled){

			
			// Only bones closer than 10 units count. If none is that close, bonename keeps its
			// previous value, which is empty on the first hit.
			float MinDistance = 10f;
			foreach (Transform item in bones_list)
			{
				float distance = Vector3.Distance(item.position,positionInWorldSpace);
				
				if (distance<MinDistance){
					MinDistance=distance;
					bonename=item.name;
				}
			}
			// The delays run prefinalcut before finalcut: 0.05 s, then 0.1 s, both in scaled time.
			Invoke("prefinalcut",0.05f);
			Invoke("finalcut",0.1f);
		}
	}

	void prefinalcut (){

			LimbHacker.instance.PreCall();
	}

	void finalcut () {
			Debug.Log("BONE: "+ bonename);
			// A hit on either upper leg severs both legs. An upper-arm hit also takes the head,
			// and a forearm or hand hit also cuts at Spine1. Any other bone is cut at itself.
			switch(bonename) {
					
					case "mixamorig:LeftUpLeg":
						LimbHacker.instance.severByJoint(gameObject,"mixamorig:LeftUpLeg");
						LimbHacker.instance.severByJoint(gameObject,"mixamorig:RightUpLeg");
						break;
					case "mixamorig:RightUpLeg":
						LimbHacker.instance.severByJoint(gameObject,"mixamorig:LeftUpLeg");
						LimbHacker.instance.severByJoint(gameObject,"mixamorig:RightUpLeg");
						break;
					case "mixamorig:LeftArm":
						LimbHacker.instance.severByJoint(gameObject,bonename);
						LimbHacker.instance.severByJoint(gameObject,"mixamorig:Head");
						break;
					case "mixamorig:RightArm":
						LimbHacker.instance.severByJoint(gameObject,bonename);
						LimbHacker.instance.severByJoint(gameObject,"mixamorig:Head");
						break;
					case "mixamorig:LeftForeArm":
						LimbHacker.instance.severByJoint(gameObject,bonename);
						LimbHacker.instance.severByJoint(gameObject,"mixamorig:Spine1");
						break;
					case "mixamorig:RightForeArm":
						LimbHacker.instance.severByJoint(gameObject,bonename);
						LimbHacker.instance.severByJoint(gameObject,"mixamorig:Spine1");
						break;
					case "mixamorig:RightHand":
						LimbHacker.instance.severByJoint(gameObject,bonename);
						LimbHacker.instance.severByJoint(gameObject,"mixamorig:Spine1");
						break;
					case "mixamorig:LeftHand":
						LimbHacker.instance.severByJoint(gameObject,bonename);
						LimbHacker.instance.severByJoint(gameObject,"mixamorig:Spine1");
						break;
					default:
						LimbHacker.instance.severByJoint(gameObject,bonename);
						break;
				}
				Invoke("show_visceras",0.1f);
	}

	void show_visceras () {
				// Disabling here ends the cutting sequence, because manual_cutter only severs
				// while the component is enabled. With blood effects off, the component stays
				// enabled.
				if(enabled){
				if(DeadHunter.show_bloodfx){
					GameObject visceras = Instantiate(Resources.Load("Prefabs/bloodvisceras"),positionExplosion,Quaternion.identity) as GameObject;
					enabled =false;
				}
			}
	}
	
	 // Update is called once per frame
	void Update () {
		
	}
	

}
