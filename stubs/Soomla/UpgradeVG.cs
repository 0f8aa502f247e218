// Stand-in for the billing plug-in's UpgradeVG: one upgrade level of another good.
namespace Soomla.Store
{
	public class UpgradeVG : VirtualGood
	{
		// The good that this level upgrades.
		public string GoodItemId;

		public UpgradeVG(string goodItemId, string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			GoodItemId = goodItemId;
		}
	}
}
