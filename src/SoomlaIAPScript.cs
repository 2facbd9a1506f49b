/*
 * Gives the store one good, a lifetime item, whose ID the tests also use to mark it owned.
 */
using Soomla.Store;

public class SoomlaIAPScript : IStoreAssets
{
	public const string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads_lifetime";

	public static VirtualGood NO_ADS_LTVG = new LifetimeVG (NO_ADS_LIFETIME_PRODUCT_ID);

	public VirtualGood[] GetGoods()
	{
		return new VirtualGood[] { NO_ADS_LTVG };
	}
}
