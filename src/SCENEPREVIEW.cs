/*
 * Mutes the ambient sound, plays music and polls a camera path every half second; at 75 percent it
 * starts the CameraBlack fade and loads the missions scene three seconds later.
 */
using UnityEngine;


using UnityEngine.SceneManagement;

public class SCENEPREVIEW : MonoBehaviour {

	GameObject camblack;

	bool unavez;


	public AudioSource mymusic;
	public CameraPathBezierAnimator ultimaanimation;
	void Awake()
	{
		GameObject playerfx= GameObject.Find("ambientfx");
		if (playerfx) {
			var playeraudio = playerfx.GetComponent<AudioSource> ();
			playeraudio.mute = true;
		}
	}
	// Use this for initialization
	void Start () {
		mymusic.Play ();
		InvokeRepeating("Updating",1,0.5f);
	}
	void Updating() {
		if (ultimaanimation.percentage >= 0.75f && !unavez) {
			unavez = true;
			CancelInvoke ("Updating");
			camblack = GameObject.Find ("CameraBlack");
			// Without a CameraBlack object, end is not scheduled and the scene stays loaded.
			if (camblack) {
				camblack.SendMessage ("activar_SLOW", SendMessageOptions.DontRequireReceiver);
				Invoke("end",3f);
			}
		}

	}
	void end() {
		CancelInvoke ("Updating");
		DeadHunter.MODE_SCENEPREVIEW = false;

		SceneManager.LoadScene ("missions");
	}
}
