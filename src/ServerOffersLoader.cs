using System.Collections;
using UnityEngine;

/// <summary>
/// Brings the one-time offers' bundle from the server when it has a newer version than the
/// device. Without it, OffersManager reads the built-in OneTimeOffers text asset.
/// </summary>
public class ServerOffersLoader : MonoBehaviour
{
	private const int BUILT_IN_VERSION = 1;

	private const string VERSION_SERVER_URL = "http://assets.example/AssetBundles/offers/android/version.txt";

	public const string BUNDLE_NAME = "http://assets.example/AssetBundles/offers/android/OffersBundle.unity3d";

	private int GetCurrentLocalVersion()
	{
		return SaveLoadData.loadInt(VERSION_SERVER_URL, BUILT_IN_VERSION);
	}

	public bool ExistsBundle()
	{
		return GetCurrentLocalVersion() <= BUILT_IN_VERSION || AssetBundleLoaderManager.getAssetBundle(BUNDLE_NAME) != null;
	}

	public IEnumerator DownloadOffersFromServer()
	{
		WWW request = new WWW(VERSION_SERVER_URL);
		yield return request;
		if (!string.IsNullOrEmpty(request.error))
		{
			Debug.Log("[ServerOffersLoader] No server: " + request.error);
			yield break;
		}
		int serverVersion;
		if (int.TryParse(request.text, out serverVersion) && serverVersion > GetCurrentLocalVersion())
		{
			Debug.Log("[ServerOffersLoader] Server version: " + serverVersion);
			CoroutineWrapper cw = new CoroutineWrapper(this, AssetBundleLoaderManager.downloadAssetBundle(BUNDLE_NAME, serverVersion));
			yield return cw.coroutine;
			if ((int)cw.result == 1)
			{
				SaveLoadData.saveInt(VERSION_SERVER_URL, serverVersion);
			}
		}
	}
}
