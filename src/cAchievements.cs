using System.Collections.Generic;
using System.Xml;
using ElneRex.FFSocial;
using UnityEngine;

/// <summary>
/// Loads the achievement table once the social agent is known and submits progress to that
/// platform.
/// </summary>
public class cAchievements : MonoBehaviour
{
	private List<cAchievement> m_Achievements;

	private Dictionary<string, double> m_Dictionary = new Dictionary<string, double>();

	private static cAchievements ms_Instance = null;

	public static cAchievements GetInstance()
	{
		return ms_Instance;
	}

	private void Awake()
	{
		ms_Instance = this;
		cNativeSocial.DoAfterAgentIsSet(delegate
		{
			string socialName = cNativeSocial.Agent.SocialName;
			string text = null;
			// The platform decides which child element holds the achievement's name; any other
			// platform leaves m_Achievements null, so UpdateAchievements does nothing.
			switch (socialName)
			{
			case "GameCenter":
				text = "AppleName";
				break;
			case "GooglePlay":
				text = "GoogleName";
				break;
			default:
				if (Debug.isDebugBuild)
				{
					Debug.Log((object)("Achievement mapping for '" + socialName + "' not found"));
				}
				break;
			}
			if (text != null)
			{
				m_Achievements = new List<cAchievement>();
				TextAsset textAsset = Resources.Load("Achievements", typeof(TextAsset)) as TextAsset;
				if (textAsset != null)
				{
					XmlDocument xmlDocument = new XmlDocument();
					// No resolver, so external entities and DTDs in the XML are not fetched.
					xmlDocument.XmlResolver = null;
					xmlDocument.LoadXml(textAsset.text);
					XmlNode xmlNode = xmlDocument.SelectSingleNode("Achievements");
					if (xmlNode != null)
					{
						for (XmlNode xmlNode2 = xmlNode.FirstChild; xmlNode2 != null; xmlNode2 = xmlNode2.NextSibling)
						{
							if (xmlNode2.Name == "Achievement")
							{
								XmlNode xmlNode3 = xmlNode2.FirstChild;
								string text2 = null;
								string Type = null;
								int Amount = 0;
								while (xmlNode3 != null)
								{
									if (xmlNode3.Name == text)
									{
										text2 = xmlNode3.InnerText;
									}
									else if (xmlNode3.Name == "Type")
									{
										Type = xmlNode3.InnerText;
									}
									else if (xmlNode3.Name == "Amount")
									{
										// int.Parse throws on a missing or non-numeric Amount,
										// which aborts the rest of the loading.
										Amount = int.Parse(xmlNode3.InnerText);
									}
									xmlNode3 = xmlNode3.NextSibling;
								}
								// Entries without a name for this platform are skipped; entries
								// with an unknown Type are dropped by IsValid.
								if (text2 != null)
								{
									cAchievement cAchievement2 = new cAchievement(text2, Type, Amount);
									if (cAchievement2.IsValid())
									{
										m_Achievements.Add(cAchievement2);
									}
								}
							}
						}
					}
				}
			}
		});
	}

	private void OnDestroy()
	{
		ms_Instance = null;
	}

	public void UpdateAchievements()
	{
		if (m_Achievements != null)
		{
			m_Dictionary.Clear();
			for (int i = 0; i < m_Achievements.Count; i++)
			{
				m_Achievements[i].AddToDictionary(m_Dictionary);
			}
			// The platform is only contacted when at least one achievement progressed.
			if (m_Dictionary.Count > 0)
			{
				cNativeSocial.Agent.SubmitAchievements(m_Dictionary, showDialogue: true);
			}
			// Persists the stored progress values written by AddToDictionary.
			PlayerPrefs.Save();
		}
	}
}
