// Stand-in for the billing plug-in's LifetimeVG: a good bought once and owned for good.
namespace Soomla.Store
{
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}
}
