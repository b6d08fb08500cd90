/*
 * Plays a trailer scene. Each second from 60 s on, it checks whether level time has passed 85 s;
 * if so it fades to black, shows finalscreen 3 s later, fades back after 1 s, and 8 s after that
 * clears MODE_TRAILER and loads "main".
 */
using UnityEngine;

public class MODETRAILER : MonoBehaviour {
	
	GameObject camblack;

	public GameObject finalscreen;
	public Material finalscreen_material;

	bool unavez = false;
	public AudioSource mymusic;

	void Awake() {
		finalscreen.SetActive(false);

		GameObject ambientfx = GameObject.Find("ambientfx");
		if(ambientfx) {
			AudioSource myaudio = ambientfx.GetComponent<AudioSource>();
			myaudio.mute = true;
		}
	}

	
	void Start () {
		mymusic.Play();
		InvokeRepeating("Updating",60,1);
	}

	void Updating() {
		if(Time.timeSinceLevelLoad > 85 && !unavez) {
			unavez = true;
			CancelInvoke("Updating");
			camblack = GameObject.Find("CameraBlack");
			// Without CameraBlack the sequence stops here, because polling is already cancelled
			// and unavez is set.
			if(camblack) {
				camblack.SendMessage("activar_SLOW",SendMessageOptions.DontRequireReceiver);
				Invoke("final",3);
			}
		}
		return;
	}

	void final() {
		finalscreen.SetActive(true);	

		Invoke("final2",1f);
	}

	void final2() {
		if(camblack) {
			camblack.SendMessage("activarfromblackSLOW",SendMessageOptions.DontRequireReceiver);
		}
		Invoke("end",8f);
	}

	void end() {
		CancelInvoke("Updating");
		DeadHunter.MODE_TRAILER = false;
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}
	
}
