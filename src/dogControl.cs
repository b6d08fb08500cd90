using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The dog of the power-up. AutoFireCS lets it loose at initialpos, by the prey of the zombie
/// that createmutantes finds most dangerous, with that zombie's way back (ending at the zombie)
/// as waypoints_intermedios and the zombie's start as targetOfthePerson. It runs the waypoints,
/// then on to targetOfthePerson. When it meets a zombie (triggerdetectperson calls activatedog)
/// it holds it for DeadHunter.action_dog_time, then goes away (irse) and is gone at its target.
/// Freezes and slow motion of createmutantes reach it like the people.
/// </summary>
public class dogControl : MonoBehaviour {

	public bool isActive;
	public bool irse;
	public Transform initialpos;
	public Transform targetOfthePerson;
	public List<Transform> waypoints_intermedios = new List<Transform>();
	public float speed = 6f;

	Animator anim;
	Transform tr;
	float multiplier_speed = 1f;
	bool atacando;
	bool isfreezeAnimation;

	void Start() {
		anim = GetComponent<Animator>();
		tr = transform;
	}

	void Update() {
		if (!isActive || atacando || isfreezeAnimation)
			return;

		Transform destino = waypoints_intermedios.Count > 0 ? waypoints_intermedios[0] : targetOfthePerson;
		if (!destino) {
			isActive = false;
			return;
		}
		Vector3 posicion = new Vector3(destino.position.x, tr.position.y, destino.position.z);
		tr.LookAt(posicion);
		tr.position = Vector3.MoveTowards(tr.position, posicion, speed * multiplier_speed * Time.deltaTime);
		if (anim)
			anim.SetFloat("speed", speed * multiplier_speed);

		if ((posicion - tr.position).sqrMagnitude < 0.5f) {
			if (waypoints_intermedios.Count > 0) {
				waypoints_intermedios.RemoveAt(0);
			} else {
				isActive = false;
				if (anim)
					anim.SetFloat("speed", 0f);
				if (irse)
					gameObject.SetActive(false);
			}
		}
	}

	public void activatedog() {
		if (atacando || irse)
			return;
		atacando = true;
		if (anim)
			anim.SetBool("ataca", true);
		Invoke("dejar_zombie", DeadHunter.action_dog_time);
	}

	void dejar_zombie() {
		atacando = false;
		irse = true;
		isActive = true;
		if (anim)
			anim.SetBool("ataca", false);
	}

	public void freeze_animation() {
		isfreezeAnimation = true;
		if (anim)
			anim.speed = 0f;
	}

	public void unfreeze_animation() {
		isfreezeAnimation = false;
		if (anim)
			anim.speed = multiplier_speed;
	}

	public void update_speed(bool activate) {
		multiplier_speed = activate ? DeadHunter.SpeedSlowMotions : 1f;
		if (anim && !isfreezeAnimation)
			anim.speed = multiplier_speed;
	}
}
