// Stand-in for the billing plug-in's VirtualCategory: a named group of goods, by item id.
using System.Collections.Generic;

namespace Soomla.Store
{
	public class VirtualCategory
	{
		public string Name;
		public List<string> GoodItemIds;

		public VirtualCategory(string name, List<string> itemIds)
		{
			Name = name;
			GoodItemIds = itemIds;
		}
	}
}
