/*
 * Charcoal image effect that finds its shader when enabled and passes lineColor to it each frame
 * before blitting the camera image.
 */
using UnityEngine;

[AddComponentMenu("Image Effects/Aubergine/Charcoal")]
[ExecuteInEditMode]
public class PP_Charcoal : PostProcessBase
{
	public Color lineColor = Color.black;
	
	void OnEnable()
	{
		shader = Shader.Find("Hidden/Aubergine/Charcoal");
	}
	
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		material.SetVector("_LineColor", lineColor);
		
		// apply the shader
		Graphics.Blit (source, destination, material);
	}
}
