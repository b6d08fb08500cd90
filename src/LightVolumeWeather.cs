/*
 * At start, moves and rotates a light to one of three preset transforms chosen by
 * LoadMission.weather, and sets the shadow volume to a black colour with a weather-specific alpha.
 */
using UnityEngine;

public class LightVolumeWeather : MonoBehaviour {

	public ShadowVolumeSource shadow_volume;
	public Transform trlight;
	public Transform[] weathers_pos;
	// Use this for initialization
	void Start () {
		// Only "sunny", "night" and "rain" match, using presets 0, 1 and 2. Any other string
		// leaves the light and shadow colour unchanged, and weathers_pos must hold at least three
		// entries for rain.
		switch(LoadMission.weather){
			case "sunny":
			trlight.position = weathers_pos[0].position;
			trlight.rotation = weathers_pos[0].rotation;
				shadow_volume.ShadowColor = new Color (0f, 0f, 0f,0.3f);
				break;

			case "night":
			trlight.position = weathers_pos[1].position;
			trlight.rotation = weathers_pos[1].rotation;
				shadow_volume.ShadowColor = new Color (0f, 0f, 0f,0.2f);
				break;

			case "rain":
			trlight.position = weathers_pos[2].position;
			trlight.rotation = weathers_pos[2].rotation;
				shadow_volume.ShadowColor = new Color (0f, 0f, 0f,0.2f);
				break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
