// Stand-in for the billing plug-in's IStoreAssets: the catalogue that a game hands to the store when
// it opens it (the game's is ElneRex.Store.FatStore).
namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}
}
