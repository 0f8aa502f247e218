using Soomla.Store;
using UnityEngine;

/// <summary>
/// Behind the start screen's restore button: asks the store plug-in to restore the purchases made
/// before (on another install or device). What it restores comes back as store balances.
/// </summary>
public class cRestorePurchases : MonoBehaviour
{
	private static cRestorePurchases ms_Instance = null;

	public static cRestorePurchases GetInstance()
	{
		return ms_Instance;
	}

	void Awake()
	{
		ms_Instance = this;
	}

	void OnDestroy()
	{
		ms_Instance = null;
	}

	public void StartResorePurchases()
	{
		SoomlaStore.RestoreTransactions();
	}
}
