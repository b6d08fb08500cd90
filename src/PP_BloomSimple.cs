/*
 * Bloom image effect that sends the strength field to its shader at Awake and again every frame
 * before blitting the camera image through the material.
 */
using UnityEngine;

[AddComponentMenu("Image Effects/Aubergine/BloomSimple")]
[ExecuteInEditMode]
public class PP_BloomSimple : PostProcessBase
{
	public float strength = 0.5f;
	
	void Awake()
	{
		material.SetFloat("_Strength", (float)strength);
	}
	
	void OnEnable()
	{
		shader = Shader.Find("Hidden/Aubergine/BloomSimple");
	}
	
	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		material.SetFloat("_Strength", strength);
		
		Graphics.Blit(source, destination, material);
	}
}
