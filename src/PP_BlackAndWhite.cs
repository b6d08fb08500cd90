using UnityEngine;

[AddComponentMenu("Image Effects/Aubergine/BlackAndWhite")]
[ExecuteInEditMode]
public class PP_BlackAndWhite : PostProcessBase
{
	public float threshold = 0.5f;
	
	/// <summary>
	/// Awake runs before OnEnable, so the material is built from the inspector-assigned shader
	/// here.
	/// </summary>
	void Awake()
	{
		material.SetFloat("_Threshold", (float)threshold);
	}
	
	void OnEnable()
	{
		shader = Shader.Find("Hidden/Aubergine/BlackAndWhite");
	}
	
	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{	
		// change the values of the shader per draw-call
		material.SetFloat("_Threshold", threshold);
		
		// apply the shader
		Graphics.Blit(source, destination, material);
	}
}
