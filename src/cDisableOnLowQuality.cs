using UnityEngine;

public class cDisableOnLowQuality : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		if(cGame.m_bLowQuality)
		{
			gameObject.SetActive(false);
		}
		// Checked once; the component then disables itself because it has no further work.
		enabled = false;
	}
}
