// Stand-in for the billing plug-in's PurchaseType: how an item is paid for.
namespace Soomla.Store
{
	public abstract class PurchaseType
	{
	}
}
