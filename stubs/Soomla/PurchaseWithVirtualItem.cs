// Stand-in for the billing plug-in's PurchaseWithVirtualItem: paid with an amount of another item
// (a currency).
namespace Soomla.Store
{
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId;
		public int Amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}
	}
}
