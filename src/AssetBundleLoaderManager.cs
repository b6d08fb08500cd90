using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the content bundles (weapons, offers, IAPs) downloaded from the server, by their url.
/// When a bundle can't be had, getAssetBundle gives null and the callers read Resources instead.
/// </summary>
public static class AssetBundleLoaderManager
{
	private static readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

	public static AssetBundle getAssetBundle(string url)
	{
		AssetBundle bundle;
		bundles.TryGetValue(url, out bundle);
		return bundle;
	}

	/// <summary>
	/// Downloads the bundle at url; the last value it yields is 1 when the bundle was loaded and 0
	/// when not (the callers read it through CoroutineWrapper.result).
	/// </summary>
	public static IEnumerator downloadAssetBundle(string url, int version)
	{
		WWW www = new WWW(url);
		yield return www;
		if (!string.IsNullOrEmpty(www.error) || www.assetBundle == null)
		{
			Debug.Log("[AssetBundleLoaderManager] bundle " + url + " version " + version + " not loaded: " + www.error);
			yield return 0;
			yield break;
		}
		Unload(url, false);
		bundles[url] = www.assetBundle;
		yield return 1;
	}

	public static void Unload(string url, bool unloadAllLoadedObjects)
	{
		AssetBundle bundle;
		if (bundles.TryGetValue(url, out bundle))
		{
			bundle.Unload(unloadAllLoadedObjects);
			bundles.Remove(url);
		}
	}
}
