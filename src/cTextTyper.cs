/*
 * Replays a TextMeshPro label's original text letter by letter in an endless loop. Awake captures
 * the text once, OnEnable starts typing, and each finished pass calls Restart to clear the label
 * and start again.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class cTextTyper : MonoBehaviour
{
    public float m_letterPause = 0.2f;

    public TextMeshProUGUI m_text;

    private string m_message;

    void Awake()
    {
        if(m_text != null)
        {
            m_message = m_text.text;
        }
    }

    void OnEnable()
    {
        if(m_text != null)
        {
            Restart();
        }
    }

    void Restart()
    {
        // An empty message would restart the typing at once, without ever yielding.
        if(m_text != null && !string.IsNullOrEmpty(m_message))
        {
            m_text.text = string.Empty;
            StartCoroutine(TypeText());
        }
    }

    IEnumerator TypeText ()
    {
        foreach (char letter in m_message.ToCharArray()){
            m_text.text += letter;
            // The pause follows every character, including the last, so a finished line stays
            // visible for one m_letterPause before it is cleared.
            yield return new WaitForSeconds (m_letterPause);
        }

        // Looping through Restart keeps typing for as long as the object stays enabled.
        Restart();
    }
}
