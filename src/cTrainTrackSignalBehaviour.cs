/*
 * Switches a signal between green and red by swapping its renderer material and showing one of two
 * sets of objects cloned from templates. Trigger(true) shows the green set and hides the red;
 * Trigger(false) does the reverse and plays the attached sound if there is one.
 */
using UnityEngine;
using System.Collections.Generic;

public class cTrainTrackSignalBehaviour : MonoBehaviour 
{
	public Material m_GreenMaterial;
	public List<GameObject> m_GreeenTemplates;
	public Material m_RedMaterial;
	public List<GameObject> m_RedTemplates;
	public Renderer m_Renderer;

	private AudioSource m_AudioSource;

	List<GameObject> m_GreenObjects = new List<GameObject>();
	List<GameObject> m_RedObjects = new List<GameObject>();

	void Awake()
	{
		m_AudioSource = GetComponent<AudioSource>();
		
		for (int i = 0; i < m_GreeenTemplates.Count; i++)
		{
			// The clone starts unparented; reparenting keeps world position, so the template's
			// local position is restored to place it relative to the signal's parent.
			m_GreenObjects.Add(Instantiate(m_GreeenTemplates[i]));
			Vector3 position = m_GreenObjects[i].transform.localPosition;
			m_GreenObjects[i].transform.SetParent(transform.parent);
			m_GreenObjects[i].transform.localPosition = position;
		}

		for (int i = 0; i < m_RedTemplates.Count; i++)
		{
			m_RedObjects.Add(Instantiate(m_RedTemplates[i]));
			Vector3 position = m_RedObjects[i].transform.localPosition;
			m_RedObjects[i].transform.SetParent(transform.parent);
			m_RedObjects[i].transform.localPosition = position;
			// Red clones start hidden and green ones visible, so a fresh signal reads green.
			m_RedObjects[i].SetActive(false);
		}
	}

	public void Trigger(bool bOn)
	{
		if (bOn)
		{
			m_Renderer.material = m_GreenMaterial;

			for (int i = 0; i < m_GreenObjects.Count; i++)
			{
				m_GreenObjects[i].SetActive(true);
			}

			for (int i = 0; i < m_RedObjects.Count; i++)
			{
				m_RedObjects[i].SetActive(false);
			}
		}
		else
		{
			// Only the switch to red plays the sound.
			if (m_AudioSource)
			{
				m_AudioSource.Play();
			}
			m_Renderer.material = m_RedMaterial;

			for (int i = 0; i < m_GreenObjects.Count; i++)
			{
				m_GreenObjects[i].SetActive(false);
			}
			
			for (int i = 0; i < m_RedObjects.Count; i++)
			{
				m_RedObjects[i].SetActive(true);
			}
		}
	}
}
