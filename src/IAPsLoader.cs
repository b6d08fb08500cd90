/// <summary>
/// The IAP packs' content bundle (IAP_GENERA) and the version of it that the device holds.
/// </summary>
public static class IAPsLoader
{
	private const int BUILT_IN_VERSION = 1;

	private const string VERSION_SERVER_URL = "http://assets.example/AssetBundles/iaps/android/version.txt";

	public const string BUNDLE_NAME = "http://assets.example/AssetBundles/iaps/android/IAPsBundle.unity3d";

	public static int GetLocalVersion()
	{
		return SaveLoadData.loadInt(VERSION_SERVER_URL, BUILT_IN_VERSION);
	}
}
