/*
 * Lays out the track as a row of set clones along z, keeps it ahead of the player and moves it
 * back toward the origin. Awake loads numbered set prefabs from Resources, files each under the
 * difficulties it lists, and pre-builds pools of inactive clones. Reset, run one frame after Awake
 * and whenever called, fills m_ActiveSets from back to front; OnPlayerLand swaps sets behind the
 * player for new ones appended at the end. m_SetsGenerated picks each new set's difficulty,
 * m_NextSetStartDistance numbers its rows, and each set's band result feeds the next set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ElneRex.FFSocial;
using UnityEngine;
using Random = UnityEngine.Random;

public class cSetManager : MonoBehaviour
{
    //////////////////////////////////////////////////////////////////////////

    public int m_EasySets;
    public int m_MediumSets;
    public int m_HardSets;

    /// <summary>
    /// Highest set number tried in Awake; numbers with no resource are skipped.
    /// </summary>
    public int m_TotalSets;
    /// <summary>
    /// Upper bound on sets laid out by Reset; fewer appear if the pool runs dry.
    /// </summary>
    public int m_VisibleSets = 6;
    /// <summary>
    /// Clones made per template for each graded difficulty it lists, which caps how often that
    /// template can be on the track at once.
    /// </summary>
    public int m_SetCopies = 3;

    /// <summary>
    /// Pool indexed [difficulty][template index][copy]; an active clone is in use and an inactive
    /// one is free.
    /// </summary>
    private List<List<List<GameObject>>> m_SetObjects = new List<List<List<GameObject>>>();
    /// <summary>
    /// Sets on the track in z order from back to front; new sets are appended after the last entry.
    /// </summary>
    private List<cSet> m_ActiveSets = new List<cSet>();

    private List<GameObject> m_StartSetTemplates = new List<GameObject>();
    private List<GameObject> m_EasySetTemplates = new List<GameObject>();
    private List<GameObject> m_MediumSetTemplates = new List<GameObject>();
    private List<GameObject> m_HardSetTemplates = new List<GameObject>();
    private List<GameObject> m_VeryHardSetTemplates = new List<GameObject>();
    private List<GameObject> m_TutorialStartTemplate = new List<GameObject>();
    private List<GameObject> m_TutorialTemplate = new List<GameObject>();

    /// <summary>
    /// How many of the most recently appended sets CanSpawnSet checks for a repeat of the same
    /// template.
    /// </summary>
    public int m_SetSpawnInterval;
    /// <summary>
    /// Forward z distance, summed over landings, after which OnPlayerLand moves the whole track
    /// back.
    /// </summary>
    public int m_ResetDistance;

    public GameObject m_EdgeFillerTemplate;
    public GameObject m_GargoyleTemplate;

    public List<GameObject> m_LeftWallTopTemplates;
    /// <summary>
    /// Cumulative thresholds in ascending order, parallel to m_LeftWallTopTemplates.
    /// </summary>
    public List<float> m_LeftWallTopProbabilities;

    /// <summary>
    /// Sets placed since the last Reset, including recycle attempts that found no set; drives
    /// GetNextSetDifficulty.
    /// </summary>
    private int m_SetsGenerated;
    /// <summary>
    /// Distance number for the first row of the next set appended; grows by each set's truncated
    /// length.
    /// </summary>
    private int m_NextSetStartDistance;

    private Vector3 m_PreviousPlayerPosition;
    private float m_fDistanceSincePositionReset;

    public AnimationCurve m_CoinCollectAnimation;

    /// <summary>
    /// When on, Reset puts a free clone of m_SetToTest second on the track instead of a random set.
    /// </summary>
    public bool m_TestSet;
    public GameObject m_SetToTest;

    //////////////////////////////////////////////////////////////////////////

    private static cSetManager ms_Instance = null;

    public static cSetManager GetInstance()
    {
        return ms_Instance;
    }

    //////////////////////////////////////////////////////////////////////////

    void Awake()
    {
        // Set first so the clones built below can reach the manager through GetInstance during
        // their Initialise.
        ms_Instance = this;

        // One list per difficulty up to but not including NOT_SET, so NOT_SET has no pool.
        for (int i = 0; i < (int)cSet.eDifficulty.NOT_SET; ++i)
        {
            m_SetObjects.Add(new List<List<GameObject>>());
        }

        for (int i = 1; i <= m_TotalSets; ++i)
        {
            GameObject SetObject = (GameObject)Resources.Load("CombinedSets/Sets/Set" + i + "_combined");
            if (SetObject)
            {
                // Deactivating the loaded prefab makes every clone start inactive, so a clone's
                // OnEnable first runs when the track takes it.
                SetObject.SetActive(false);

                cSet Set = SetObject.GetComponent<cSet>();

                //no difficulty found for the set, skip it
                if (Set.m_Difficulty.Count == 0)
                    continue;

                // A template is filed once per difficulty it lists, so it can sit in several lists
                // and get separate clones and IDs in each.
                for (int j = 0; j < Set.m_Difficulty.Count; ++j)
                {
                    switch (Set.m_Difficulty[j])
                    {
                        case cSet.eDifficulty.START:
                            m_StartSetTemplates.Add(SetObject);
                            break;
                        case cSet.eDifficulty.EASY:
                            m_EasySetTemplates.Add(SetObject);
                            break;
                        case cSet.eDifficulty.MEDIUM:
                            m_MediumSetTemplates.Add(SetObject);
                            break;
                        case cSet.eDifficulty.HARD:
                            m_HardSetTemplates.Add(SetObject);
                            break;
                        case cSet.eDifficulty.VERY_HARD:
                            m_VeryHardSetTemplates.Add(SetObject);
                            break;
                        case cSet.eDifficulty.TUTORIAL_START:
                            m_TutorialStartTemplate.Add(SetObject);
                            break;
                        case cSet.eDifficulty.TUTORIAL:
                            m_TutorialTemplate.Add(SetObject);
                            break;
                        case cSet.eDifficulty.NOT_SET:
                            break;
                    }
                }
            }
        }

        for (int i = 0; i < m_StartSetTemplates.Count; ++i)
        {
            m_SetObjects[(int)cSet.eDifficulty.START].Add(new List<GameObject>());
            for (int j = 0; j < m_SetCopies; ++j)
            {
                // Index i becomes the set ID, so all copies of one template share difficulty and
                // ID, which is how CanSpawnSet spots repeats.
                m_SetObjects[(int)cSet.eDifficulty.START][i].Add(CreateSetFromTemplate(m_StartSetTemplates, i, cSet.eDifficulty.START));
            }
        }

        for (int i = 0; i < m_EasySetTemplates.Count; ++i)
        {
            m_SetObjects[(int)cSet.eDifficulty.EASY].Add(new List<GameObject>());
            for (int j = 0; j < m_SetCopies; ++j)
            {
                m_SetObjects[(int)cSet.eDifficulty.EASY][i].Add(CreateSetFromTemplate(m_EasySetTemplates, i, cSet.eDifficulty.EASY));
            }
        }

        for (int i = 0; i < m_MediumSetTemplates.Count; ++i)
        {
            m_SetObjects[(int)cSet.eDifficulty.MEDIUM].Add(new List<GameObject>());
            for (int j = 0; j < m_SetCopies; ++j)
            {
                m_SetObjects[(int)cSet.eDifficulty.MEDIUM][i].Add(CreateSetFromTemplate(m_MediumSetTemplates, i, cSet.eDifficulty.MEDIUM));
            }
        }

        for (int i = 0; i < m_HardSetTemplates.Count; ++i)
        {
            m_SetObjects[(int)cSet.eDifficulty.HARD].Add(new List<GameObject>());
            for (int j = 0; j < m_SetCopies; ++j)
            {
                m_SetObjects[(int)cSet.eDifficulty.HARD][i].Add(CreateSetFromTemplate(m_HardSetTemplates, i, cSet.eDifficulty.HARD));
            }
        }

        for (int i = 0; i < m_VeryHardSetTemplates.Count; ++i)
        {
            m_SetObjects[(int)cSet.eDifficulty.VERY_HARD].Add(new List<GameObject>());
            for (int j = 0; j < m_SetCopies; ++j)
            {
                m_SetObjects[(int)cSet.eDifficulty.VERY_HARD][i].Add(CreateSetFromTemplate(m_VeryHardSetTemplates, i, cSet.eDifficulty.VERY_HARD));
            }
        }

        for (int i = 0; i < m_TutorialStartTemplate.Count; ++i)
        {
            m_SetObjects[(int)cSet.eDifficulty.TUTORIAL_START].Add(new List<GameObject>());
            m_SetObjects[(int)cSet.eDifficulty.TUTORIAL_START][0].Add(CreateSetFromTemplate(m_TutorialStartTemplate, 0, cSet.eDifficulty.TUTORIAL_START));
        }

        for (int i = 0; i < m_TutorialTemplate.Count; ++i)
        {
            m_SetObjects[(int)cSet.eDifficulty.TUTORIAL].Add(new List<GameObject>());
            m_SetObjects[(int)cSet.eDifficulty.TUTORIAL][0].Add(CreateSetFromTemplate(m_TutorialTemplate, 0, cSet.eDifficulty.TUTORIAL));
        }

        // Deferring by one frame lets the scene's other objects run Awake and Start before Reset
        // reaches cPlayerController and the sets' OnEnable reaches other managers.
        StartCoroutine(InitialReset());

        // Active sets redraw their friend markers whenever scores arrive. OnDestroy removes the
        // handler so the static event no longer calls into a destroyed manager.
        cGameCenterManager.OnGetScoreSuccess += RefreshFriendsScores;
    }

    void OnDestroy()
    {
        ms_Instance = null;
        cGameCenterManager.OnGetScoreSuccess -= RefreshFriendsScores;
    }

    //////////////////////////////////////////////////////////////////////////

    public void Reset()
    {
        // Each active set resets itself, which also hides it. The loop below then hides every
        // pooled clone, so all clones are free before the track is rebuilt.
        for (int i = 0; i < m_ActiveSets.Count; ++i)
        {
            m_ActiveSets[i].Reset();
        }
        m_ActiveSets.Clear();

        m_SetsGenerated = 0;
        m_NextSetStartDistance = 0;

        // Distance toward the next shift is measured from the player's start point.
        m_PreviousPlayerPosition = cPlayerController.GetInstance().GetStartPosition();
        m_fDistanceSincePositionReset = 0.0f;

        for (int i = 0; i < (int)cSet.eDifficulty.NOT_SET; ++i)
        {
            for (int j = 0; j < m_SetObjects[i].Count; ++j)
            {
                for (int k = 0; k < m_SetObjects[i][j].Count; ++k)
                {
                    m_SetObjects[i][j][k].SetActive(false);
                }
            }
        }

        for (int i = 0; i < m_VisibleSets; ++i)
        {
            cSet NewSet = null;

            // The test set goes second, so the first slot still gets the opening set; if it has no
            // free clone, a normal set is used.
            if (m_TestSet && i == 1)
            {
                NewSet = GetTestSet();
            }

            if (NewSet == null)
            {
                NewSet = GetNextSet();
            }

            // With no free set the track starts shorter.
            if (NewSet == null)
            {
                break;
            }

            NewSet.gameObject.SetActive(true);
            m_ActiveSets.Add(NewSet);

            if (i == 0)
            {
                // The first set's near edge sits at z = -5: a length-10 set is centred at 0 and
                // spans -5 to 5.
                NewSet.SetPosition(new Vector3(0, 0, NewSet.GetDimensions().y / 2 - 5));
            }
            else
            {
                cSet LastSet = m_ActiveSets[i - 1];
                // Each set is centred half of both lengths past the previous one so they touch.
                // After a length-10 set at 0, a length-8 set goes to 0 + 5 + 4 = 9 and spans 5 to
                // 13.
                NewSet.SetPosition(new Vector3(0, 0, LastSet.GetPosition().z + NewSet.GetDimensions().y / 2 + LastSet.GetDimensions().y / 2));
            }

            // Row distances run on across sets: if the first set is 10 long, the second starts at
            // 10.
            NewSet.SetStartDistance(m_NextSetStartDistance);

            ++m_SetsGenerated;
            m_NextSetStartDistance += (int)NewSet.GetDimensions().y;
        }

        // Bands are applied after all sets are active, because activation replaces each set's
        // ground material. Each call returns how the following set must start.
        bool bStartAlternative = false;
        for (int i = 0; i < m_ActiveSets.Count; ++i)
        {
            bStartAlternative = m_ActiveSets[i].ApplyBands(bStartAlternative);
        }
    }

    IEnumerator InitialReset()
    {
        yield return null;
        Reset();
    }

    public void OnPlayerLand(Vector3 Position, bool bDying)
    {
        // If the position is on no set, SetIndex ends equal to the set count.
        int SetIndex = 0;
        for (; SetIndex < m_ActiveSets.Count; ++SetIndex)
        {
            cSet ActiveSet = m_ActiveSets[SetIndex];
            if (ActiveSet.IsWorldPositionOnSet(Position) == true)
            {
               break;
            }
        }

        if (bDying == false)
        {
            //player landed on 4th set or beyond, recycle the sets behind
            if (SetIndex >= 3)
            {
                // Two sets stay behind the one landed on: landing on index 4 recycles index 1 then
                // 0, and the landed set becomes index 2. Going from high to low keeps the lower
                // indices valid while RecycleSet removes entries.
                SetIndex -= 3;
                while (SetIndex >= 0)
                {
                    cSet NewSet = RecycleSet(m_ActiveSets[SetIndex]);
                    // Each replacement continues the band from the current last set, which is
                    // updated after every append. With no free set the track is one set shorter
                    // until the next landing.
                    if (NewSet != null)
                    {
                        NewSet.ApplyBands(m_ActiveSets[m_ActiveSets.Count - 1].ShouldNextSetStartAlternativeBand());
                        m_ActiveSets.Add(NewSet);
                    }
                    --SetIndex;
                    // Counted even when no set was found, so difficulty still moves on.
                    ++m_SetsGenerated;
                }
            }
        }

        if (m_fDistanceSincePositionReset >= m_ResetDistance)
        {
            // Once the player has moved m_ResetDistance forward, the track is laid out again from
            // its first set as in Reset. The player and camera are passed the same z shift.
            float PositionZShift = 0;
            for (int i = 0; i < m_ActiveSets.Count; ++i)
            {
                cSet ActiveSet = m_ActiveSets[i];
                if (i == 0)
                {
                    float PreviousPosition = ActiveSet.GetPosition().z;
                    ActiveSet.SetPosition(new Vector3(0, 0, ActiveSet.GetDimensions().y / 2 - 5));
                    // The shift is the new minus the old z of the first set, negative when the
                    // track moves back: a first set moved from z 300 to 0 gives -300.
                    PositionZShift = ActiveSet.GetPosition().z - PreviousPosition;
                }
                else
                {
                    cSet LastSet = m_ActiveSets[i - 1];
                    ActiveSet.SetPosition(new Vector3(0, 0, LastSet.GetPosition().z + ActiveSet.GetDimensions().y / 2 + LastSet.GetDimensions().y / 2));
                }
            }
            cPlayerController.GetInstance().OnPositionReset(PositionZShift);
            cGameCamera.GetInstance().OnPositionReset(PositionZShift);

            m_fDistanceSincePositionReset = 0;
        }
        else
        {
            // Adds the forward z moved since the previous landing; the landing that triggers a
            // shift adds nothing.
            m_fDistanceSincePositionReset += cPlayerController.GetInstance().gameObject.transform.position.z - m_PreviousPlayerPosition.z;
        }
        // Read after the OnPositionReset calls, so any move they make to the player is already in
        // the baseline for the next delta.
        m_PreviousPlayerPosition = cPlayerController.GetInstance().gameObject.transform.position;
    }

    public cSet GetSetAtWorldPosition(Vector3 Position)
    {
        // Returns the first match in back-to-front order, so a point on the edge shared by two
        // sets gives the rear one.
        for (int i = 0; i < m_ActiveSets.Count; ++i)
        {
            cSet ActiveSet = m_ActiveSets[i];
            if (ActiveSet.IsWorldPositionOnSet(Position) == true)
            {
                return ActiveSet;
            }
        }
        
        return null;
    }

    public GameObject GetRandomLeftWallTopTemplate()
    {
        // The first threshold at or above the roll wins: with [0.6, 0.9, 1.0], a roll of 0.75
        // gives template 1.
        float RNGNumber = Random.Range(0.0f, 1.0f);

        // if we dont find a matching probability then get the last item in the list
        int probabilityIndex = m_LeftWallTopProbabilities.Count - 1;

        for (int i = 0; i < m_LeftWallTopProbabilities.Count; i++)
        {
            if (RNGNumber <= m_LeftWallTopProbabilities[i])
            {
                probabilityIndex = i;
                break;
            }
        }

        return m_LeftWallTopTemplates[probabilityIndex];
    }

    public void RefreshFriendsScores()
    {
        // Every active set releases and rebuilds its markers from the latest scores.
        for (int i = 0; i < m_ActiveSets.Count; ++i)
        {
            cSet ActiveSet = m_ActiveSets[i];
            ActiveSet.RefreshFriendsScores();
        }
    }

    //////////////////////////////////////////////////////////////////////////

    GameObject CreateSetFromTemplate(List<GameObject> SetTemplateList, int Index, cSet.eDifficulty Difficulty)
    {
        GameObject SetObject = Instantiate(SetTemplateList[Index]);
        // The clone is put at the origin before Initialise, which cSet relies on when it places
        // wall tops and gargoyles by world position.
        SetObject.transform.position = Vector3.zero;

        cSet Set = SetObject.GetComponent<cSet>();
        Set.Initialise(Index, Difficulty);
        return SetObject;
    }

    cSet GetFreeSet(int SetID, cSet.eDifficulty Difficulty)
    {
        List<List<GameObject>> SetList = GetSetList(Difficulty);

        // Returns the first inactive copy of that template, or null when the ID is out of range or
        // every copy is on the track.
        if (SetID >=0 && SetID < SetList.Count)
        {
            for (int j = 0; j < SetList[SetID].Count; ++j)
            {
                if (SetList[SetID][j].activeSelf == false)
                {
                    return SetList[SetID][j].GetComponent<cSet>();
                }
            }   
        }

        return null;
    }

    cSet GetTestSet()
    {
        // Later lists overwrite earlier matches, so a template listed under several difficulties
        // is tested under the hardest from START to VERY_HARD. Tutorial lists are not searched.
        cSet.eDifficulty Difficulty = cSet.eDifficulty.NOT_SET;
        int SetID = 0;

        for (int i = 0; i < m_StartSetTemplates.Count; ++i)
        {
            if (m_SetToTest == m_StartSetTemplates[i])
            {
                Difficulty = cSet.eDifficulty.START;
                SetID = i;
            }
        }

        for (int i = 0; i < m_EasySetTemplates.Count; ++i)
        {
            if (m_SetToTest == m_EasySetTemplates[i])
            {
                Difficulty = cSet.eDifficulty.EASY;
                SetID = i;
            }
        }

        for (int i = 0; i < m_MediumSetTemplates.Count; ++i)
        {
            if (m_SetToTest == m_MediumSetTemplates[i])
            {
                Difficulty = cSet.eDifficulty.MEDIUM;
                SetID = i;
            }
        }

        for (int i = 0; i < m_HardSetTemplates.Count; ++i)
        {
            if (m_SetToTest == m_HardSetTemplates[i])
            {
                Difficulty = cSet.eDifficulty.HARD;
                SetID = i;
            }
        }
        
        for (int i = 0; i < m_VeryHardSetTemplates.Count; ++i)
        {
            if (m_SetToTest == m_VeryHardSetTemplates[i])
            {
                Difficulty = cSet.eDifficulty.VERY_HARD;
                SetID = i;
            }
        }

        if (Difficulty != cSet.eDifficulty.NOT_SET)
        {
            // The test set does not go through CanSpawnSet.
            return GetFreeSet(SetID, Difficulty);
        }

        return null;
    }

    cSet RecycleSet(cSet Set)
    {
        // The set is deactivated and out of m_ActiveSets before GetNextSet runs, so this same
        // clone can be picked again right away.
        Set.gameObject.SetActive(false);
        m_ActiveSets.Remove(Set);

        // Needs at least one set left after the removal; the new set is appended past the current
        // last one.
        cSet PreviousSet = m_ActiveSets[m_ActiveSets.Count - 1];

        cSet NewSet = GetNextSet();
        if (NewSet != null)
        {
            NewSet.SetPosition(new Vector3(0, 0, PreviousSet.GetPosition().z + NewSet.GetDimensions().y / 2 + PreviousSet.GetDimensions().y / 2));
            NewSet.gameObject.SetActive(true);
            NewSet.SetStartDistance(m_NextSetStartDistance);
            m_NextSetStartDistance += (int)NewSet.GetDimensions().y;
        }

        return NewSet;
    }

    cSet.eDifficulty GetNextSetDifficulty()
    {
        // Screenshot builds pick a uniform difficulty from EASY to VERY_HARD after the first set.
        // Int Random.Range excludes the max, hence the + 1.
        if (cGame.GetInstance().m_ScreenshotBuild && m_SetsGenerated > 0)
        {
            int RandomDifficulty = Random.Range((int)cSet.eDifficulty.EASY, (int)cSet.eDifficulty.VERY_HARD + 1);
            return (cSet.eDifficulty) RandomDifficulty;
        }

        // Checks run from the hardest threshold down. With 5 easy, 5 medium and 5 hard, set 0 is
        // the start set, 1 to 4 easy, 5 to 9 medium, 10 to 14 hard and 15 on very hard. With
        // m_EasySets at 0, set 0 already gets MEDIUM.
        if (m_SetsGenerated >= m_EasySets + m_MediumSets + m_HardSets)
        {
            return cSet.eDifficulty.VERY_HARD;
        }

        if (m_SetsGenerated >= m_EasySets + m_MediumSets)
        {
            return cSet.eDifficulty.HARD;
        }

        if (m_SetsGenerated >= m_EasySets)
        {
            return cSet.eDifficulty.MEDIUM;
        }

        if (m_SetsGenerated > 0)
        {
            // Without a finished tutorial, set 1 is a tutorial set and set 0 the tutorial start.
            if(cSaveDataComponent_Player.GetInstance().GetSaveData().HasPlayedTutorial() == false && m_SetsGenerated == 1)
            {
                return cSet.eDifficulty.TUTORIAL;
            }
            return cSet.eDifficulty.EASY;
        }

        if (cSaveDataComponent_Player.GetInstance().GetSaveData().HasPlayedTutorial() == false)
        {
            return cSet.eDifficulty.TUTORIAL_START;
        }

        return cSet.eDifficulty.START;
    }

    List<List<GameObject>> GetSetList(cSet.eDifficulty Difficulty)
    {
        // NOT_SET has no entry in m_SetObjects.
        return m_SetObjects[(int)Difficulty];
    }

    cSet GetNextSet()
    {
        cSet.eDifficulty NextSetDifficulty = GetNextSetDifficulty();

        // Takes at most one free clone per template, then picks uniformly, so each eligible
        // template is equally likely however many copies are free.
        List<cSet> FreeSets = new List<cSet>();
        List<List<GameObject>> SetList = GetSetList(NextSetDifficulty);
        for (int i = 0; i < SetList.Count; ++i)
        {
            cSet Set = GetFreeSet(i, NextSetDifficulty);

            if (Set != null && CanSpawnSet(Set) == true)
            {
                FreeSets.Add(Set);
            }
        }

        if (FreeSets.Count > 0)
        {
            return FreeSets[Random.Range(0, FreeSets.Count)];
        }

        // Null when every template of that difficulty is fully used or was placed recently;
        // callers then leave the track shorter.
        return null;
    }

    bool CanSpawnSet(cSet Set)
    {
        // Looks back over the last m_SetSpawnInterval sets. With interval 2 and the track ending
        // in easy ID 3 then easy ID 1, any copy of easy 1 or 3 is refused. Indices below 0 are
        // skipped when fewer sets are active.
        for (int i = 0; i < m_SetSpawnInterval; ++i)
        {
            int ActiveSetIndex = m_ActiveSets.Count - i - 1;
            if (ActiveSetIndex >= 0 && m_ActiveSets[ActiveSetIndex].GetDifficulty() == Set.GetDifficulty() && m_ActiveSets[ActiveSetIndex].GetID() == Set.GetID())
            {
                return false;
            }
        }

        return true;
    }

    //////////////////////////////////////////////////////////////////////////
}
