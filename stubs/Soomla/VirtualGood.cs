// Stand-in for the billing plug-in's VirtualGood: a purchasable good whose balance the store keeps.
namespace Soomla.Store
{
	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}
}
