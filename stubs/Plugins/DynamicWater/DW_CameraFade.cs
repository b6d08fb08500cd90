// Stand-in for the Dynamic Water demos' screen fade: nothing is drawn. The overlay colour runs its
// alpha over game time after the delay (from 1 to 0 fading in, 0 to 1 fading out), then the end
// action is called.
using System;
using UnityEngine;

public class DW_CameraFade : MonoBehaviour
{
	static DW_CameraFade instance;
	Color overlay;
	bool fadeIn;
	float duration, delay, elapsed;
	Action onFadeFinish;

	public static void StartAlphaFade(Color newScreenOverlayColor, bool isFadeIn, float fadeDuration, float fadeDelay, Action OnFadeFinish = null)
	{
		if (instance == null) instance = new GameObject("DW_CameraFade").AddComponent<DW_CameraFade>();
		instance.overlay = newScreenOverlayColor;
		instance.overlay.a = isFadeIn ? 1f : 0f;
		instance.fadeIn = isFadeIn;
		instance.duration = fadeDuration;
		instance.delay = fadeDelay;
		instance.elapsed = 0f;
		instance.onFadeFinish = OnFadeFinish;
		instance.enabled = true;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float t = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
		overlay.a = fadeIn ? 1f - t : t;
		if (t < 1f) return;
		enabled = false;
		if (onFadeFinish != null) onFadeFinish();
	}
}
