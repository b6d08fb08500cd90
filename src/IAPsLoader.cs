/// <summary>
/// The IAP packs' content (IAP_GENERA) comes in the offers' bundle, where IAPManager also finds
/// the packs' prefabs; its version is the one the device holds of that bundle.
/// </summary>
public static class IAPsLoader
{
	public const string BUNDLE_NAME = ServerOffersLoader.BUNDLE_NAME;

	public static int GetLocalVersion()
	{
		return ServerOffersLoader.GetCurrentLocalVersion();
	}
}
