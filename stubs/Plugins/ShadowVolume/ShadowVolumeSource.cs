// Stand-in for the Shadow Volume plug-in's shadow source: no shadow is drawn; its colour is kept as plain state.
using UnityEngine;

public class ShadowVolumeSource : MonoBehaviour
{
	public Color ShadowColor;
}
