// Stand-in for the billing plug-in's error codes, passed as ints to StoreEvents.OnUnexpectedStoreError.
namespace Soomla.Store
{
	public enum SoomlaErrorCodes
	{
		S_ITUNES_GENERAL,
		S_VERIFICATION_NETWORK_ERROR,
		S_VERIFICATION_FAIL,
		S_VERIFICATION_UNEXPECTED_ERROR,
	}
}
