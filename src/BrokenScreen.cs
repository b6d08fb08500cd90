/*
 * Gives every instance one shared copy of the first renderer's material. Before each render it
 * shifts that copy's horizontal texture offset by a random 1 to 2 units.
 */
using UnityEngine;

[System.Serializable]
public class BrokenScreen : MonoBehaviour
{
	[System.NonSerialized]
	public static Material brokenMaterial;

	public virtual void Start(){
		if (brokenMaterial == null) {
			brokenMaterial = new Material(GetComponent<Renderer>().sharedMaterial);
		}
		GetComponent<Renderer>().material = brokenMaterial;
	}

	public virtual void OnWillRenderObject(){
		float valuemainTextureOffsetX = brokenMaterial.mainTextureOffset.x;
		valuemainTextureOffsetX = brokenMaterial.mainTextureOffset.x + Random.Range(1f, 2f);
		Vector2 temp_mainTextureOffset  = brokenMaterial.mainTextureOffset;
		temp_mainTextureOffset.x = valuemainTextureOffsetX;
		brokenMaterial.mainTextureOffset = temp_mainTextureOffset;
	}

	public virtual void Main(){
	}
}
