/*
 * Builds the achievement list from the "Achievements" XML resource once the native social agent is
 * known. It keeps only entries that have a name for the current platform and a valid type.
 * UpdateAchievements gathers the progress that rose, submits it in one call and saves PlayerPrefs.
 * Before the agent callback runs, or on an unmapped platform, the list stays null and updates do
 * nothing.
 */
using System.Collections.Generic;
using System.Xml;
using ElneRex.FFSocial;
using UnityEngine;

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
		// Parsing is deferred because the name element to read depends on which social service the
		// agent reports.
		cNativeSocial.DoAfterAgentIsSet(delegate
		{
			string socialName = cNativeSocial.Agent.SocialName;
			string nameElement = null;
			switch (socialName)
			{
			case "GameCenter":
				nameElement = "AppleName";
				break;
			case "GooglePlay":
				nameElement = "GoogleName";
				break;
			default:
				if (Debug.isDebugBuild)
				{
					Debug.Log("Achievement mapping for '" + socialName + "' not found");
				}
				break;
			}
			if (nameElement != null)
			{
				m_Achievements = new List<cAchievement>();
				TextAsset textAsset = Resources.Load("Achievements", typeof(TextAsset)) as TextAsset;
				if (textAsset != null)
				{
					XmlDocument xmlDocument = new XmlDocument();
					// With no resolver, the parser fetches no external entities or DTDs.
					xmlDocument.XmlResolver = null;
					xmlDocument.LoadXml(textAsset.text);
					XmlNode rootNode = xmlDocument.SelectSingleNode("Achievements");
					if (rootNode != null)
					{
						for (XmlNode achievementNode = rootNode.FirstChild; achievementNode != null; achievementNode = achievementNode.NextSibling)
						{
							if (achievementNode.Name == "Achievement")
							{
								XmlNode childNode = achievementNode.FirstChild;
								string Name = null;
								string Type = null;
								int Amount = 0;
								while (childNode != null)
								{
									if (childNode.Name == nameElement)
									{
										Name = childNode.InnerText;
									}
									else if (childNode.Name == "Type")
									{
										Type = childNode.InnerText;
									}
									else if (childNode.Name == "Amount")
									{
										// int.Parse throws on non-numeric text, which ends the
										// load. Amount stays 0 if the element is absent.
										Amount = int.Parse(childNode.InnerText);
									}
									childNode = childNode.NextSibling;
								}
								// Entries lacking this platform's name element are skipped. A
								// missing Type makes the achievement invalid, so it is dropped.
								if (Name != null)
								{
									cAchievement achievement = new cAchievement(Name, Type, Amount);
									if (achievement.IsValid())
									{
										m_Achievements.Add(achievement);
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
			// The dictionary is cleared first, so only achievements that rose in this pass are
			// submitted.
			m_Dictionary.Clear();
			for (int i = 0; i < m_Achievements.Count; i++)
			{
				m_Achievements[i].AddToDictionary(m_Dictionary);
			}
			if (m_Dictionary.Count > 0)
			{
				cNativeSocial.Agent.SubmitAchievements(m_Dictionary, showDialogue: true);
			}
			PlayerPrefs.Save();
		}
	}
}
