/*
 * Builds the playable roster at startup and answers roster queries for the rest of the game. Awake
 * reads character names from an XML resource, and each name's position there is its numeric ID. It
 * then instantiates every template whose name is listed, twice: a hidden copy for play and a
 * hidden copy moved to the 3DUI layer for character select. Both lists are filled in step, so
 * index j is the same character in each. Later lookups, random picks and counts scan these lists
 * and ask each cPlayer whether it is unlocked. EquipSelectedPlayer picks the object the player
 * controller uses and may rewrite and save the stored selection.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using ElneRex.SaveData;

public class cPlayerManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so GetInstance returns null before the manager wakes
	/// or after it is destroyed.
	/// </summary>
	static private cPlayerManager ms_Instance = null;
	/// <summary>
	/// Holds -1 until SetLastPurchaseID is called; this class only stores and returns it.
	/// </summary>
	static private int ms_LastPurchaseID = -1;

	public List<GameObject>	m_PlayerTemplates;
	public GameObject		m_DefaultPlayer;

	/// <summary>
	/// A name's index in this list is its character ID; for example, the third Character element
	/// gets ID 2.
	/// </summary>
	List<string>			m_CharacterIDs = new List<string>();
	List<GameObject>		m_Players = new List<GameObject>();
	List<GameObject>		m_CharacterSelectPlayers = new List<GameObject>();

	static public cPlayerManager GetInstance() {
		return ms_Instance;
	}
	void Awake() {
		ms_Instance = this;

		// Load the character ids.
		TextAsset CharacterIDsXML = Resources.Load("CharacterIDs", typeof(TextAsset)) as TextAsset;
		if (CharacterIDsXML != null) {
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(CharacterIDsXML.text);
			// Only direct children named Character under a root named Characters are read, and
			// other nodes are skipped; if a name repeats, GetNameID returns its first index.
			XmlNode node = doc.SelectSingleNode("Characters");
			if (node != null) {
				XmlNode child = node.FirstChild;
				while (child != null) {
					if (child.Name == "Character") {
						m_CharacterIDs.Add(child.InnerText);
					}
					child = child.NextSibling;
				}
			}
		}

		// Now instantiate the characters.
		int i = 0;
		int j = 0;
		while (i < m_PlayerTemplates.Count) {
			GameObject NewPlayer = Instantiate(m_PlayerTemplates[i]);
			// GetNameID returns -1 for a name that is not in the XML, which sends the template to
			// the rejection branch.
			int ID = this.GetNameID(NewPlayer.GetComponent<cPlayer>().m_PlayerName);

			if (ID >= 0) {
				m_Players.Add(NewPlayer);
				m_Players[j].GetComponent<cPlayer>().SetID(ID);
				m_Players[j].GetComponent<cPlayer>().SetIndex(j);
				m_Players[j].GetComponent<cPlayer>().CreateScreenEffect();
				m_Players[j].GetComponent<cPlayer>().SetUICharacter(false);
				m_Players[j].SetActive(false);

				// Create another version for the character select slider.
				m_CharacterSelectPlayers.Add(Instantiate(m_PlayerTemplates[i]));
				m_CharacterSelectPlayers[j].GetComponent<cPlayer>().SetID(ID);
				m_CharacterSelectPlayers[j].GetComponent<cPlayer>().SetIndex(j);
				m_CharacterSelectPlayers[j].GetComponent<cPlayer>().SetUICharacter(true);
				m_CharacterSelectPlayers[j].SetActive(false);

				// Move the obects to their much further away layers.
				cObjectManager.SetObjectsLayer(m_CharacterSelectPlayers[j], "3DUI");
				j++;
			} else {
				Debug.Log("Cannot load player "+NewPlayer.GetComponent<cPlayer>().m_PlayerName);
				// A rejected template gets no character-select copy either, which keeps both lists
				// the same length.
				Destroy(NewPlayer);
			}
			i++;
		}
	}
	void OnDestroy() {
		ms_Instance = null;
	}
	/// <summary>
	/// Matches on character ID, not list index, and returns null when no player has that ID.
	/// </summary>
	public GameObject GetPlayer(int NameID) {
		int Count = 0;
		while (Count < m_Players.Count) {
			if (m_Players[Count].GetComponent<cPlayer>().GetID() == NameID) {
				return m_Players[Count];
			}
			Count++;
		}
		return null;
	}
	public List<GameObject> GetPlayers() {
		return m_Players;
	}
	public List<GameObject> GetCharacterSelectPlayers() {
		return m_CharacterSelectPlayers;
	}
	public GameObject GetCharacterSelectPlayer(int NameID) {
		int Count = 0;
		// The count comes from m_Players while the index goes into m_CharacterSelectPlayers; Awake
		// adds to both lists together, so their lengths match.
		while (Count < m_Players.Count) {
			if (m_CharacterSelectPlayers[Count].GetComponent<cPlayer>().GetID() == NameID) {
				return m_CharacterSelectPlayers[Count];
			}
			Count++;
		}
		return null;
	}
	public int GetPlayerCount() {
		return m_Players.Count;
	}
	public GameObject GetSelectedPlayer() {
		int SelectedCharacter = cSaveDataComponent_Player.GetInstance().GetSaveData().GetSelectedCharacter();
		return this.GetPlayer(SelectedCharacter);
	}
	public void EquipSelectedPlayer() {
		// A loaned player takes priority and skips the saved selection entirely.
		cPlayer Player = cPlayerLoans.GetInstance().GetLoanPlayer(true);

		if (Player != null) {
			// The player has been defeated by a special character. Use them to complete the life.
			cPlayerController.GetInstance().SetPlayer(Player.gameObject);
		} else {
			// Uses the saved selection once the Christmas auto-equip flag is set or when no
			// default is assigned. Otherwise it forces the default and saves it, and
			// SetSelectedCharacter also sets that flag, so later calls take this first branch.
			if (cSaveDataComponent_Player.GetInstance().GetSaveData().HasAutoEquippedCharacter(cSaveDataComponent_Player.eAutoEquipCharacters.AUTO_EQUIP_CHRISTMAS_15) || m_DefaultPlayer == null) {
				// Get the currently selected character, provided they are still unlocked.
				int SelectedCharacter = cSaveDataComponent_Player.GetInstance().GetSaveData().GetSelectedCharacter();
				Player = this.GetPlayer(SelectedCharacter).GetComponent<cPlayer>();
			} else {
				int DefaultCharacter = this.GetNameID(m_DefaultPlayer.GetComponent<cPlayer>().m_PlayerName);
				Player = this.GetPlayer(DefaultCharacter).GetComponent<cPlayer>();
				cSaveDataComponent_Player.GetInstance().GetSaveData().SetSelectedCharacter(DefaultCharacter);
				cSaveDataManager.GetInstance().SaveGame();
			}
			if (Player != null) {
				// A random-character entry is replaced by a random unlocked character other than
				// the one the controller currently holds.
				if (Player.m_RandomCharacter) {
					cPlayerController.GetInstance().SetPlayer(this.GetRandomAvailablePlayer(cPlayerController.GetInstance().GetPlayer()));
				} else {
					if (Player.IsUnlocked() == false) {
						// They are not unlocked, reset the selected character to the first one.
						Player = this.GetPlayer(0).GetComponent<cPlayer>();
						cSaveDataComponent_Player.GetInstance().GetSaveData().SetSelectedCharacter(0);
						cSaveDataManager.GetInstance().SaveGame();
					}
					cPlayerController.GetInstance().SetPlayer(Player.gameObject);
				}
			}
		}
	}
	/// <summary>
	/// Candidates are unlocked characters that are not random entries. A single candidate is
	/// returned even if it is the current player. Otherwise the current player is removed first, so
	/// with candidates A (current) and B, B is chosen. Returns null when no candidates exist.
	/// </summary>
	public GameObject GetRandomAvailablePlayer(cPlayer CurrentPlayer) {
		List<int> Available = new List<int>();
		int Count = 0;
		while (Count < m_Players.Count) {
			cPlayer Player = m_Players[Count].GetComponent<cPlayer>();
			if (Player.m_RandomCharacter == false && Player.IsUnlocked() == true) {
				Available.Add(Player.GetID());
			}
			Count++;
		}
		if (Available.Count > 0) {
			if (Available.Count == 1) {
				// Only the unlocked character is available.
				return this.GetPlayer(Available[0]);
			}
			if (CurrentPlayer != null) {
				// More than one character available, make sure the current character is removed.
				Available.Remove(CurrentPlayer.GetID());
			}
			int Random = UnityEngine.Random.Range(0, Available.Count);
			return this.GetPlayer(Available[Random]);
		}
		return null;
	}
	/// <summary>
	/// Stores indexes into the character-select list rather than IDs, excludes random, free and
	/// special characters, and does not check unlock state.
	/// </summary>
	public GameObject GetRandomGatchaPlayer() {
		List<int> Available = new List<int>();
		int Count = 0;
		while (Count < m_CharacterSelectPlayers.Count) {
			cPlayer Player = m_CharacterSelectPlayers[Count].GetComponent<cPlayer>();
			if (Player.m_RandomCharacter == false && Player.m_Free == false && Player.m_SpecialCharacter == false) {
				Available.Add(Count);
			}
			Count++;
		}
		if (Available.Count > 0) {
			int Random = UnityEngine.Random.Range(0, Available.Count);
			return m_CharacterSelectPlayers[Available[Random]];
		}
		return null;
	}
	/// <summary>
	/// Picks a locked, non-credit character whose ID is above 0, so the first XML name is never
	/// chosen, and which is not in ExcludeCharacters. Special characters are included only when
	/// bIncludeSpecial is true.
	/// </summary>
	public GameObject GetRandomUnpurchasedCharacter(bool bIncludeSpecial, List<GameObject> ExcludeCharacters = null) {
		List<int> Available = new List<int>();
		int Count = 0;
		while (Count < m_CharacterSelectPlayers.Count) {
			cPlayer Player = m_CharacterSelectPlayers[Count].GetComponent<cPlayer>();
			if (Player.IsUnlocked() == false && Player.m_CreditCharacter == false && Player.GetID() > 0 && IsCharacterInList(m_CharacterSelectPlayers[Count], ExcludeCharacters) == false) {
				if (Player.m_SpecialCharacter == true) {
					if (bIncludeSpecial == true) {
						// Only include special characters if permitted.
						Available.Add(Count);
					}
				} else {
					Available.Add(Count);
				}
			}
			Count++;
		}
		if (Available.Count > 0) {
			int Random = UnityEngine.Random.Range(0, Available.Count);
			return m_CharacterSelectPlayers[Available[Random]];
		}
		return null;
	}
	/// <summary>
	/// Compares by ID, so a play copy and a character-select copy of the same character count as a
	/// match; a null list gives false.
	/// </summary>
	public bool IsCharacterInList(GameObject Character, List<GameObject> Characters) {
		if (Characters != null) {
			int Count = 0;
			while (Count < Characters.Count) {
				if (Character.GetComponent<cPlayer>().GetID() == Characters[Count].GetComponent<cPlayer>().GetID()) {
					return true;
				}
				Count++;
			}
		}
		return false;
	}
	public bool IsPotoGoldUnlocked() {
		int Count = 0;
		while (Count < m_Players.Count) {
			cPlayer Player = m_Players[Count].GetComponent<cPlayer>();
			if (Player.m_UnlockPotoGold == true && Player.IsUnlocked() == true) {
				return true;
			}
			Count++;
		}
		return false;
	}
	public bool AreAnySpecialCharactersUnlocked() {
		int Count = 0;
		while (Count < m_Players.Count) {
			cPlayer Player = m_Players[Count].GetComponent<cPlayer>();
			if (Player.m_SpecialCharacter == true && Player.IsUnlocked() == true) {
				return true;
			}
			Count++;
		}
		return false;
	}
	/// <summary>
	/// Counts unlocked characters that are not random entries. bActuallyUnlocked also drops free
	/// ones, so three unlocked characters with one free give 3 by default and 2 with the flag.
	/// </summary>
	public int GetCharactersOwned(bool bActuallyUnlocked = false) {
		int Count = 0;
		int Unlocked = 0;
		while (Count < m_Players.Count) {
			cPlayer Player = m_Players[Count].GetComponent<cPlayer>();
			if (Player.m_RandomCharacter == false && Player.IsUnlocked() == true) {
				if (bActuallyUnlocked) {
					if (Player.m_Free == false) {
						Unlocked++;
					}
				} else {
					Unlocked++;
				}
			}
			Count++;
		}
		return Unlocked;
	}
	static public int GetLastPurchaseID() {
		return ms_LastPurchaseID;
	}
	static public void SetLastPurchaseID(int ID) {
		ms_LastPurchaseID = ID;
	}
	/// <summary>
	/// Linear search returning the first matching index, or -1 when the name is absent.
	/// </summary>
	private int GetNameID(string Name) {
		int Count = 0;
		while (Count < m_CharacterIDs.Count) {
			if (m_CharacterIDs[Count] == Name) {
				return Count;
			}
			Count++;
		}
		return -1;
	}
}
