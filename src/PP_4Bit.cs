using UnityEngine;

[AddComponentMenu("Image Effects/Aubergine/4Bit")]
[ExecuteInEditMode]
public class PP_4Bit : PostProcessBase
{

	/// <summary>
	/// Cast to float and sent to the shader on every draw.
	/// </summary>
	public int bitDepth = 1;
	public float contrast = 1.0f;
	
	void OnEnable()
	{
		// Looked up on every enable. The base class builds the material from this shader on first
		// use.
		shader = Shader.Find("Hidden/Aubergine/4Bit");
	}
	
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		// change the values of the shader per draw-call
		material.SetFloat("_BitDepth", (float)bitDepth);
		material.SetFloat("_Contrast", contrast);
		
		// apply the shader
		Graphics.Blit (source, destination, material);
	}
}
