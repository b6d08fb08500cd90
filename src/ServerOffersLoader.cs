using System.Collections;
using UnityEngine;

/// <summary>
/// Brings the offers' bundle (the one-time offers, OneTimeOffers, and the packs, IAP_GENERA) from
/// the server at each boot when the server holds a version past the built-in one, as
/// ServerWeaponsLoader does. Without it, OffersManager and IAPManager read Resources.
/// </summary>
public class ServerOffersLoader : MonoBehaviour
{
	private const int BUILT_IN_VERSION = 1;

	private const string VERSION_SERVER_URL = "http://assets.example/AssetBundles/offers/android/version.txt";

	public const string BUNDLE_NAME = "http://assets.example/AssetBundles/offers/android/OffersBundle.unity3d";

	public static int GetCurrentLocalVersion()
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
		if (int.TryParse(request.text, out serverVersion) && serverVersion > BUILT_IN_VERSION)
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
