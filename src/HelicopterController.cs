using UnityEngine;

/// <summary>
/// The helicopter of a helicopter mission (createmutantes turns HelicopterMaster on where the
/// mission file names a route). start_helicopter_game flies helicopter_obj along the Camera Path
/// helicopter_path[LoadMission.helicopter-1] in LoadMission.helicopterTime seconds, or in its
/// animator's pathTime where the mission gives none; AutoFireCS keeps the player on helicopter_obj.
/// Slow motion slows the flight, a pause (the secret box) holds it, stop_helicopter ends it.
/// </summary>
public class HelicopterController : MonoBehaviour {

	public GameObject helicopter_obj;
	public GameObject[] helicopter_path = new GameObject[0];
	public AudioSource myaudio;

	CameraPathBezier path;
	float pathtime;
	float percentage;
	float multiplier_slowmotion = 1f;
	bool volando;
	bool pausado;

	public void start_helicopter_game() {
		GameObject route = helicopter_path[Mathf.Clamp(LoadMission.helicopter, 1, helicopter_path.Length) - 1];
		path = route.GetComponent<CameraPathBezier>();
		pathtime = LoadMission.helicopterTime;
		if (pathtime <= 0)
			pathtime = route.GetComponent<CameraPathBezierAnimator>().pathTime;
		percentage = 0f;
		volando = true;
	}

	void Update() {
		if (!volando || pausado)
			return;
		percentage = Mathf.Min(1f, percentage + Time.deltaTime * multiplier_slowmotion / pathtime);
		helicopter_obj.transform.position = path.GetPathPosition(percentage);
		if (percentage >= 1f)
			volando = false;
	}

	public void stop_helicopter() {
		volando = false;
		if (myaudio)
			myaudio.Stop();
	}

	public void pause_helicopter(bool pausar) {
		pausado = pausar;
		if (pausar)
			pause_audio();
		else
			start_audio();
	}

	public void start_audio() {
		if (DeadHunter.effects_volumen > 0 && myaudio) {
			myaudio.volume = DeadHunter.effects_volumen * 0.75f;
			myaudio.Play();
		}
	}

	public void pause_audio() {
		if (myaudio)
			myaudio.Pause();
	}

	public void audio_slowly_off() {
		if (DeadHunter.effects_volumen > 0 && myaudio)
			iTween.AudioTo(myaudio.gameObject, iTween.Hash("volume", 0, "time", 1, "easetype", iTween.EaseType.linear));
	}

	public void slowmotion_ON() {
		multiplier_slowmotion = DeadHunter.SpeedSlowMotions;
		if (myaudio)
			myaudio.pitch = 0.5f;
	}

	public void slowmotion_OFF() {
		multiplier_slowmotion = 1f;
		if (myaudio)
			myaudio.pitch = 1f;
	}
}
