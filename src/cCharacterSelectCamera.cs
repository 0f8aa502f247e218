/*
 * Narrows a camera's viewport each frame to a centred vertical strip as wide as the panel of the
 * active character select, gatcha or gift screen, checked in that order. Each screen is looked up
 * through its static instance, and this component exposes its own single registered instance the
 * same way.
 */
using UnityEngine;

public class cCharacterSelectCamera : MonoBehaviour 
{
	private static cCharacterSelectCamera ms_Instance = null;

	public static cCharacterSelectCamera GetInstance()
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

	void Update()
	{
		cCharacterSelectScreen CharactorSelectScreen = cCharacterSelectScreen.GetInstance();
		cGatchaScreen GatchaScreen = cGatchaScreen.GetInstance();
		cGiftScreen GiftScreen = cGiftScreen.GetInstance();

		if (CharactorSelectScreen != null && CharactorSelectScreen.gameObject.activeSelf)
		{
			// Panel width over screen width gives the viewport fraction; e.g. a 600-pixel panel on
			// a 1200-pixel screen gives 0.5, so x starts at 0.25 and the strip covers the middle
			// half. If no screen is active the rect is left unchanged.
			float PanelWidth = CharactorSelectScreen.GetPanelWidth()/Screen.width;

			GetComponent<Camera>().rect = new Rect((1.0f-PanelWidth)/2.0f,0.0f,PanelWidth,1.0f);
		}
		else if (GatchaScreen != null && GatchaScreen.gameObject.activeSelf)
		{
			float PanelWidth = GatchaScreen.GetPanelWidth()/Screen.width;

			GetComponent<Camera>().rect = new Rect((1.0f-PanelWidth)/2.0f,0.0f,PanelWidth,1.0f);
		}
		else if (GiftScreen != null && GiftScreen.gameObject.activeSelf)
		{
			float PanelWidth = GiftScreen.GetPanelWidth()/Screen.width;

			GetComponent<Camera>().rect = new Rect((1.0f-PanelWidth)/2.0f,0.0f,PanelWidth,1.0f);
		}
	}
}
