using UnityEngine;

/// <summary>
/// HackOnStart adds it to a person it cuts, with the ragdoll bones. When LimbHacker hands back the
/// pieces of a sever (handleSlice), a piece that keeps some of those bones falls as a ragdoll
/// (their bodies freed); a piece with none gets one Rigidbody and falls whole.
/// </summary>
public class ToRagdollOrNot : AbstractSliceHandler {

	public Transform[] bones = new Transform[0];

	public override void handleSlice(GameObject[] results) {
		foreach (GameObject piece in results) {
			bool ragdoll = false;
			foreach (Rigidbody body in piece.GetComponentsInChildren<Rigidbody>()) {
				if (bones != null && System.Array.Exists(bones, bone => bone && bone.name == body.name)) {
					body.isKinematic = false;
					body.WakeUp();
					ragdoll = true;
				}
			}
			if (!ragdoll && !piece.GetComponent<Rigidbody>())
				piece.AddComponent<Rigidbody>();
		}
	}
}
