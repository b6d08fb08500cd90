using UnityEngine;

/// <summary>
/// A shot that a camera rides: the bullet of the kill that ends a mission (AutoFireCS
/// instantiates bulletwithCamprefab and sets it up before its Start) or a missile
/// (MisilwithCamprefab, ismisil, which waits on the weapon until AutoFireCS fires it with
/// activateCam). It flies straight to targetpoint, covering distance in lifeTime, with bulletcam on.
/// On arrival the impact (a missile's blast, MisilTrigger) is let go; a bullet's camera then flies
/// on to nexttarget, or turns to the zombie; a missile is gone.
/// </summary>
public class BulletwithCam : MonoBehaviour {

	public float speed = 50f;
	public float lifeTime = 0.5f;
	public float distance;
	public Vector3 targetpoint;
	public Transform zombieobj;
	public Camera nexttarget;
	public Camera bulletcam;
	public GameObject impacto;
	public bool ismisil;

	Transform tr;
	bool volando;

	void Start() {
		if (ismisil)
			bulletcam.enabled = false;
		else
			activateCam();
	}

	public void activateCam() {
		tr = transform;
		tr.LookAt(targetpoint);
		bulletcam.enabled = true;
		volando = true;
	}

	void Update() {
		if (!volando)
			return;
		tr.position = Vector3.MoveTowards(tr.position, targetpoint, distance / Mathf.Max(0.01f, lifeTime) * Time.deltaTime);
		if ((tr.position - targetpoint).sqrMagnitude < 0.0001f)
			llegada();
	}

	void llegada() {
		volando = false;
		if (impacto) {
			impacto.transform.parent = null;
			impacto.transform.position = targetpoint;
			impacto.SetActive(true);
		}
		if (ismisil) {
			Destroy(gameObject);
		} else if (nexttarget) {
			iTween.MoveTo(gameObject, iTween.Hash("position", nexttarget.transform.position, "time", 1, "easetype", "linear"));
			iTween.RotateTo(gameObject, iTween.Hash("rotation", nexttarget.transform.eulerAngles, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
		} else if (zombieobj) {
			tr.LookAt(zombieobj);
		}
	}
}
