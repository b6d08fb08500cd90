using UnityEngine;

using System;

[Serializable]
public class setupAtsMobileVegetationShaders : MonoBehaviour
{
	public Color VertexLitTranslucencyColor = new Color(0.73f, 0.85f, 0.4f, 1.0f);
	public float ShadowStrength = 0.8f;
	
	// Wind
	public Vector4 Wind = new Vector4(0.85f, 0.075f, 0.4f, 0.5f);
	public float WindFrequency = 0.75f;
	public float GrassWindFrequency = 1.5f;
	public int TreeDistance = 500;
	public int MediumDetailsDistance = 5;
	
	#region Lifetime
	
	public virtual void Start ()
	{
		// This also sets the frame rate for the whole application, not just for vegetation.
		Application.targetFrameRate = 100;
		Shader.SetGlobalColor ("_Wind", Wind);
		Shader.SetGlobalColor ("_GrassWind", Wind);
		
		// camera far plane
		float[] distances = new float[32];
		distances[8] = TreeDistance;
		distances[9] = MediumDetailsDistance;
		
		Camera camera = Camera.main;
		// Skips the cull distances when no camera is tagged MainCamera.
		if(camera != null){
			Camera.main.layerCullDistances = distances;
		}
		
		// this values are mostly setted from script because they are the same for all the mobile scenes
		Shader.SetGlobalColor ("_TranslucencyColor", VertexLitTranslucencyColor);
		Shader.SetGlobalFloat ("_TranslucencyViewDependency", 0.65f);
		Shader.SetGlobalFloat ("_ShadowStrength", ShadowStrength);
		
		// global offset scaling. Can be controlled via script to make shadow recede over time for example
		Shader.SetGlobalFloat ("_ShadowOffsetScale", 1.0f);
	}
	
	public virtual void Update ()
	{
		// Wind xyz swing between plus and minus Wind over time, while alpha stays at Wind.w so the
		// strength never changes sign.
		Color windDir = Wind * Mathf.Sin (Time.realtimeSinceStartup * WindFrequency);
		windDir.a = Wind.w;
		
		// Grass uses its own frequency so it sways at a different speed from trees; by default 1.5
		// against 0.75.
		Color windDirGrass = Wind * Mathf.Sin (Time.realtimeSinceStartup * GrassWindFrequency);
		windDirGrass.a = Wind.w;
		
		Shader.SetGlobalColor ("_Wind", windDir);
		Shader.SetGlobalColor ("_GrassWind", windDirGrass);
	}
	
	#endregion
	
	public virtual void Main ()
	{
	}
}
