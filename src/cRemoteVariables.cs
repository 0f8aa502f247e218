/*
 * Keeps tunable ad, loan and purchase counters as inspector defaults and overwrites some of them
 * when remote data arrives. Awake publishes the instance and subscribes to
 * cRemoteData.OnRemoteDataProcessed, and OnDestroy clears the instance and unsubscribes, so the
 * handler runs only while this component exists. The handler refreshes five integer fields; the
 * gatcha price, coin and pot-of-gold values are not touched by it.
 */
using System.Xml;
using UnityEngine;
using ElneRex;
using ElneRex.IAP;
using ElneRex.RemoteData;

public class cRemoteVariables : MonoBehaviour
{
	public string m_RemoteDataCRCName;

	public int m_RunsBetweenVideoAdPreWatch;
	public int m_RunsBetweenVideoAdPostWatch;

	public int m_RunsBetweenLoanCharacter;
	public int m_RunsBetweenSuggestedPurchase;
	public int m_GatchaPrice;

	public int m_LoanPurchaseReward;
	
	// default values
	public float m_CoinSpawnProbability;
	public int m_CoinsPerSet;

	public float m_PotogoldSpawnProbabiity;
	public int m_PotogoldValue;

    private static cRemoteVariables ms_Instance = null;

    public static cRemoteVariables GetInstance()
    {
        return ms_Instance;
    }

    void Awake()
    {
        ms_Instance = this;
        cRemoteData.OnRemoteDataProcessed += onRemoteDataProcessed;

    }

    void OnDestroy()
    {
        ms_Instance = null;
        cRemoteData.OnRemoteDataProcessed -= onRemoteDataProcessed;
    }

	public void onRemoteDataProcessed(cRemoteData remoteData, string crcName)
	{
		// The event is raised for each processed data set; only the one whose name compares equal
		// to m_RemoteDataCRCName is applied, and any other name is ignored.
		if( string.Compare(crcName, m_RemoteDataCRCName)==0 )
		{
			XmlNode node = remoteData.GetNodeFromXML(m_RemoteDataCRCName);
			// Each read hands in the field's current value alongside the key and node, so the
			// inspector default is what the lookup has to fall back on.
			m_RunsBetweenVideoAdPreWatch = remoteData.GetIntFromXml("RunsBetweenVideoAdPreWatch", node, m_RunsBetweenVideoAdPreWatch);
			m_RunsBetweenVideoAdPostWatch = remoteData.GetIntFromXml("RunsBetweenVideoAdPostWatch", node, m_RunsBetweenVideoAdPostWatch);

			m_RunsBetweenLoanCharacter = remoteData.GetIntFromXml("RunsBetweenLoanCharacter", node, m_RunsBetweenLoanCharacter);
			m_RunsBetweenSuggestedPurchase = remoteData.GetIntFromXml("RunsBetweenSuggestedPurchase", node, m_RunsBetweenSuggestedPurchase);
			m_LoanPurchaseReward = remoteData.GetIntFromXml("LoanPurchaseReward", node, m_LoanPurchaseReward);
		}
	}
}
