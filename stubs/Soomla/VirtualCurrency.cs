// Stand-in for the billing plug-in's VirtualCurrency: an in-game currency (the game's catalogue has none).
namespace Soomla.Store
{
	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId)
			: base(name, description, itemId)
		{
		}
	}
}
