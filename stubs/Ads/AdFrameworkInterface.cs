// Stand-in for the ad plug-in's settings interface: keeps the offer-wall "VCS" check setting that
// the game gives it; no ad network reads it.
public class AdFrameworkInterface
{
	/// <summary>
	/// Last values given to EnableOfferWallVCSCheck.
	/// </summary>
	public bool m_bOfferWallVCSCheck = false;
	public float m_OfferWallVCSValue = 0.0f;

	//////// SINGLETON

	private static AdFrameworkInterface ms_Instance = null;

	public static AdFrameworkInterface GetInstance()
	{
		if (ms_Instance == null)
		{
			ms_Instance = new AdFrameworkInterface();
		}
		return ms_Instance;
	}

	public void EnableOfferWallVCSCheck(bool bEnable)
	{
		m_bOfferWallVCSCheck = bEnable;
	}

	public void EnableOfferWallVCSCheck(bool bEnable, float Value)
	{
		m_bOfferWallVCSCheck = bEnable;
		m_OfferWallVCSValue = Value;
	}
}
