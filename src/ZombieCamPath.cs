using UnityEngine;
using System.Collections.Generic;

public class ZombieCamPath : MonoBehaviour {
	public CameraPathBezierAnimator cameranimator;
	public CameraPathBezier camerapath;

	public List<Vector3> positions;//using vector3 instead of Transform because there may be a situation when we won't be using transforms, will use paid and invisible
	public CameraPathBezierControlPoint mysecondcontrolpoint;

	public createmutantes mycreatemutantes;

	public Transform ZombieCamTransform;//wish to keep a copy of this so wont screw up things around though :p

	int actual_index;

	public GameObject zombie_layer_template, human_layer_template;//these are objs used for showing things around cam

	// Use this for initialization
	void Start () {
		// The templates stay hidden so only the clones show.
		zombie_layer_template.SetActive(false);
		human_layer_template.SetActive(false);

		mycreatemutantes = FindObjectOfType<createmutantes>();

		//set points and hand them to the camera path
		create_points();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void create_points(){

		int i;
		foreach(Transform t in mycreatemutantes.zombiestr){
			GameObject g = (GameObject) Instantiate(zombie_layer_template, t.position, t.rotation);
			g.transform.parent = zombie_layer_template.transform.parent;
			g.SetActive(true);

			g.transform.parent = null;
		}

		// Int Random.Range excludes the maximum, so an empty list gives 0 and the lookup below
		// throws.
		int ri =Random.Range(0, mycreatemutantes.zombiesPersonControl.Count);

		PersonControl2 z = mycreatemutantes.zombiesPersonControl[ri];
		// A missing zombie stops here, after the zombie markers are made but before the human
		// markers.
		if(!z){
			return;
		}

		//set the points
		positions = new List<Vector3>();
		//first do the newly attacked person
		positions.Add(z.transform.position + new Vector3(0,2,5));
		positions.Add(z.transform.position + new Vector3(10, 10, 0));
		//then, maybe, if ratio is high (for better view) go where survivor is, so that will get free dynamic cam
		//find the survivors postion
		AutoFireCS autoFire = FindObjectOfType<AutoFireCS>();
		if(autoFire){

			// SpawnsPlayer must exist, and SpawnPlayerID must be a valid child index under it.
			GameObject spawnTarget = GameObject.Find ("SpawnsPlayer");
			SpawnPlayerValues[] itemSpawnTargets = new SpawnPlayerValues[spawnTarget.transform.childCount];
			i = 0;
			foreach (Transform itemTarget in spawnTarget.transform) {
				itemSpawnTargets [i] = itemTarget.GetComponent<SpawnPlayerValues> ();
				i++;
			}
			Vector3 pl =itemSpawnTargets[LoadMission.SpawnPlayerID].transform.position;
			//prop:x = spawngamer : y
			//		mutante		: x

			Vector3 colp = z.transform.position + (pl - z.transform.position) * .85f;
			colp = new Vector3(colp.x, 5, colp.z);
			positions.Add(colp );
		}

		ZombieCamTransform.position = z.transform.position;
		camerapath.target = z.transform;

		foreach(Transform t in mycreatemutantes.humanstr){
			GameObject g = (GameObject) Instantiate(human_layer_template, t.position, t.rotation);
			g.transform.parent = human_layer_template.transform.parent;
			g.SetActive(true);

			g.transform.parent = null;
		}

	

		bool isalightct = true;//we can use only 1 of the points
		if(positions.Count == 1){
			positions.Add(z.transform.position + new Vector3(0.5f, 0.5f, 0));
			isalightct = false;
		}
		// Six passes: points below positions.Count are raised 1 unit, and each later pass deletes
		// index positions.Count, so a six-point path ends with positions.Count points.
		for(i=0;i<=5;i++){
			if(i < positions.Count){
				if(i ==1 && isalightct == false){
					camerapath.ChangePositionAndRotation(i, positions[i] + new Vector3(0,1,0), z.transform.rotation);
				}else{
					camerapath.ChangePosition(i, positions[i]+ new Vector3(0,1,0));
				}

			}else{
				camerapath.DeletePoint(positions.Count, true);
			}
		}



		// Playback starts half a second after the points are set.
		Invoke("nextPoint", 0.5f);

	}

	void nextPoint(){
		cameranimator.Play();
	}
}
