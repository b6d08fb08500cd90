using UnityEngine;

/// <summary>
/// The missions' content bundle. LoadMission prefers its missions when it is loaded, and reads
/// Resources or the copied files when it is not.
/// </summary>
public static class AssetBundleManager
{
	private const string BUNDLE_NAME = "http://assets.example/AssetBundles/missions/android/MissionsBundle.unity3d";

	public static AssetBundle getAssetBundle()
	{
		return AssetBundleLoaderManager.getAssetBundle(BUNDLE_NAME);
	}

	public static void Unload(bool unloadAllLoadedObjects)
	{
		AssetBundleLoaderManager.Unload(BUNDLE_NAME, unloadAllLoadedObjects);
	}
}
