// Stand-in for the billing plug-in's VirtualItem: the base of every item in the catalogue.
namespace Soomla.Store
{
	public abstract class VirtualItem
	{
		public string Name;
		public string Description;

		public string ItemId { get; set; }

		protected VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}
}
