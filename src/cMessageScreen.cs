/*
 * Shows a remotely supplied message. On each enable it pulls the title, text and an optional URL
 * from the remote data manager, shows the buttons that match, fills the text and marks the message
 * as shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ElneRex.RemoteData;

public class cMessageScreen : cScreen
{
	public GameObject	m_OK;
	public GameObject	m_No;
	public GameObject	m_Yes;
	public TextMeshProUGUI  m_TitleText;
	public TextMeshProUGUI  m_MessageText;

	private string	m_Title;
	private string	m_Message;
	private string	m_URL;

    //-----------------------------------------------------------------------------
    // Singleton
    //-----------------------------------------------------------------------------
    private static cMessageScreen ms_Instance = null;
    public static cMessageScreen GetInstance()
    {
        return ms_Instance;
    }

    //-----------------------------------------------------------------------------
    // cScreen interface
    //-----------------------------------------------------------------------------
    void Awake()
    {
        ms_Instance = this;
    }

    void OnDestroy()
    {
        ms_Instance = null;
    }

    void OnEnable()
    {
		cRemoteDataManager.GetInstance().GetFFMessageContents(out m_Title, out m_Message, out m_URL);
		// With no URL there is nothing to open, so only OK is offered. With a URL, the user
		// chooses Yes or No.
		if (String.IsNullOrEmpty(m_URL))
		{
			m_OK.SetActive(true);
			m_No.SetActive(false);
			m_Yes.SetActive(false);
		}
		else
		{
			m_OK.SetActive(false);
			m_No.SetActive(true);
			m_Yes.SetActive(true);
		}

        m_TitleText.text = m_Title;
        m_MessageText.text = m_Message;
		cRemoteDataManager.GetInstance().SetFFMessageShown();
    }

    /// <summary>
    /// Returns the URL read at the last enable, which may be null or empty when only OK was shown.
    /// </summary>
    public string GetURL()
	{
		return m_URL;
	}
}
