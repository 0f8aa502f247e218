// Stand-in for the billing plug-in's PurchaseWithMarket: paid with real money through the app store,
// under a product id. (The plug-in keeps the product id and price in a market item; they are flat here.)
namespace Soomla.Store
{
	public class PurchaseWithMarket : PurchaseType
	{
		public string ProductId;
		// The price that the catalogue gives; the app store's own listing decides the real charge.
		public double MarketPrice;

		public PurchaseWithMarket(string productId, double marketPrice)
		{
			ProductId = productId;
			MarketPrice = marketPrice;
		}
	}
}
