using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Aubergine/Bleach")]
public class PP_Bleach : PostProcessBase
{	
	public float opacity = 0.1f;
	
	void Awake()
	{
		// Awake runs before OnEnable, so this builds the material before OnEnable looks up the
		// shader.
		material.SetFloat("_Opacity", (float)opacity);
	}
	
	void OnEnable()
	{
		shader = Shader.Find("Hidden/Aubergine/Bleach");
	}
	
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		// change the values of the shader per draw-call
		material.SetFloat("_Opacity", (float)opacity);
		
		// apply the shader
		Graphics.Blit (source, destination, material);
	}
}
