// Stand-in for the Limb Hacker plug-in (mesh slicing of skinned characters): no mesh is cut or
// drawn. Severing a joint of a Hackable character splits that joint, with the bones below it, off
// as an object of its own, and hands both pieces to the character's slice handlers.
using System.Collections.Generic;
using UnityEngine;

public class Hackable : MonoBehaviour
{
	public Transform[] severables;
	public Material infillMaterial;
}

public class LimbHacker
{
	public static readonly LimbHacker instance = new LimbHacker();

	/// <summary>The bones of a character: every transform below its root.</summary>
	public static IEnumerable<Transform> FindBonesInTree(GameObject go)
	{
		foreach (Transform child in go.transform)
		{
			yield return child;
			foreach (Transform bone in FindBonesInTree(child.gameObject)) yield return bone;
		}
	}

	/// <summary>Readies the slicer before a cut; there is nothing to ready here.</summary>
	public void PreCall()
	{
	}

	public void severByJoint(GameObject go, string jointName)
	{
		if (go.GetComponent<Hackable>() == null) return;
		foreach (Transform bone in FindBonesInTree(go))
			if (bone.name == jointName)
			{
				bone.parent = null;
				Debug.Log("[LimbHacker] " + go.name + ": " + jointName + " severed");
				foreach (AbstractSliceHandler handler in go.GetComponents<AbstractSliceHandler>())
					handler.handleSlice(new[] { go, bone.gameObject });
				return;
			}
	}
}
