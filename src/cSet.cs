/*
 * Builds one section of the track from a set prefab clone and answers position, tile and collision
 * queries for it. Initialise turns tile data and child objects into cTile objects, sorts them,
 * measures the footprint and adds left wall tops and a gargoyle. The manager then activates the
 * clone and calls ApplyBands and SetStartDistance along the track. Activation rerolls coins and
 * swaps in the player's ground material. Lookups scan m_Tiles in sorted order, and friend score
 * markers are pooled objects placed on rows by distance.
 */
using System.Collections.Generic;
using UnityEngine;

public class cSet : MonoBehaviour
{
    //////////////////////////////////////////////////////////////////////////

    private int m_ID;
    private eDifficulty m_SetDifficulty;
    /// <summary>
    /// Set by SetStartDistance to the distance of the first row minus 5; row i of the set stands
    /// for distance m_StartDistance + i.
    /// </summary>
    private int m_StartDistance;
    /// <summary>
    /// Width along x and length along z in world units, measured once by CalculateDimensions. The
    /// length, truncated to int, is also the number of unit rows.
    /// </summary>
    private Vector2 m_Dimensions;
    /// <summary>
    /// Result of the last ApplyBands call, read by the manager to carry the band pattern into the
    /// set appended after this one.
    /// </summary>
    private bool m_bNextSetStartsAlternativeBand;

    [HideInInspector]
    public List<cTile> m_Tiles = new List<cTile>();

    [HideInInspector]
    public List<GameObject> m_Coins = new List<GameObject>();

    /// <summary>
    /// Difficulties this template is listed under. The manager's Awake files the template once per
    /// entry, and an empty list keeps it out of play.
    /// </summary>
    public List<eDifficulty> m_Difficulty = new List<eDifficulty>();

    [HideInInspector]
    public GameObject m_GroundTiles;
    /// <summary>
    /// Material whose _UV_Offset ApplyBands sets; SetupGround replaces it on every activation.
    /// </summary>
    private Material m_GroundMaterial;

    [HideInInspector]
    public List<GameObject> m_ExpectedSpecialTile = new List<GameObject>();

    [HideInInspector]
    public List<sTileObject> m_EcpectedStandardTile = new List<sTileObject>();

    [System.Serializable]
    public struct sTileObject
    {
        public Vector3 localPosition;
        public Vector3 localScale;
        public cTile.eTileTypes type;
    };

    /// <summary>
    /// Pooled markers currently shown on this set; RefreshFriendsScores hands them all back before
    /// placing new ones.
    /// </summary>
    private List<GameObject> m_FriendScores = new List<GameObject>();

    //////////////////////////////////////////////////////////////////////////

    public void Initialise(int ID, eDifficulty Difficulty)
    {
        m_ID = ID;
        m_SetDifficulty = Difficulty;

        // Called once per clone by cSetManager right after instantiation. All tiles are gathered
        // before SortTiles, and CalculateDimensions needs at least one tile because it starts from
        // m_Tiles[0].
        for (int i = 0; i < m_EcpectedStandardTile.Count; ++i)
        {
            cTile Tile = GetTileFromObject(m_EcpectedStandardTile[i]);
            if (Tile != null)
            {
                m_Tiles.Add(Tile);
            }
        }

        for (int i = 0; i < m_ExpectedSpecialTile.Count; ++i)
        {
            cTile Tile = GetTileFromObject(m_ExpectedSpecialTile[i]);
            if (Tile != null)
            {
                m_Tiles.Add(Tile);
            }
        }

        if (m_GroundTiles)
        {
            Renderer GroundRenderer = m_GroundTiles.GetComponent<Renderer>();
            // Until the first SetupGround, m_GroundMaterial stays null unless the material has
            // _UV_Offset. Reading .material gives this renderer its own copy, so the offset does
            // not reach other sets.
            if (GroundRenderer && GroundRenderer.sharedMaterial.HasProperty("_UV_Offset") == true)
            {
                m_GroundMaterial = m_GroundTiles.GetComponent<Renderer>().material;
            }
        }

        // Tiles are ordered by type before anything reads m_Tiles, since GetTileAtWorldPosition
        // and OnCollision return the first match.
        SortTiles();

        InitialiseTiles();

        CalculateDimensions();

        // The clone waits inactive in the pool until the manager places it; activating it then
        // runs OnEnable.
        gameObject.SetActive(false);

        GameObject EdgeFiller = cSetManager.GetInstance().m_EdgeFillerTemplate;
        GameObject Gargoyle = cSetManager.GetInstance().m_GargoyleTemplate;

        // Centre of the leftmost, nearest unit cell of a set centred on its origin, as
        // IsWorldPositionOnSet treats it. For width 5 and length 10 this gives (-2, 0, -4.5).
        // Width is clamped to 9, so wider sets start at x = -4.
        Vector3 StartLocalPosition = new Vector3((Mathf.Clamp(-m_Dimensions.x, -9, 0) + 1) / 2, 0, (-m_Dimensions.y + 1)/ 2);

        int iSetLength = (int)m_Dimensions.y;
        // Int Random.Range excludes the upper bound, so the gargoyle row is 1 to length - 1 and
        // never the first row.
        int GargoyleRow = Random.Range(1, iSetLength);
        for (int i = 0; i < iSetLength; ++i)
        {
            List<cTile> Tiles = GetTilesAtLocalPosition(StartLocalPosition);
            foreach (cTile Tile in Tiles)
            {
                // The break means only the first tile with a left edge filler gets a wall top, so
                // each row holds at most one.
                if (Tile.HasLeftEdgeFiller() == true)
                {
                    GameObject LeftWallTopObject = GameObject.Instantiate(cSetManager.GetInstance().GetRandomLeftWallTopTemplate());
                    // The position is assigned while the object has no parent and kept by
                    // SetParent(..., true). It lands on the intended local spot because
                    // CreateSetFromTemplate puts the set at the world origin before calling
                    // Initialise.
                    LeftWallTopObject.transform.localPosition = new Vector3(StartLocalPosition.x, StartLocalPosition.y + 2, StartLocalPosition.z);
                    LeftWallTopObject.transform.SetParent(gameObject.transform, true);

                    if (i == GargoyleRow)
                    {
                        GameObject GargoyleObject = GameObject.Instantiate(Gargoyle);
                        GargoyleObject.transform.localPosition = StartLocalPosition;
                        GargoyleObject.transform.SetParent(gameObject.transform, true);
                    }

                    break;
                }
                else
                {
                    // A tile without a left edge filler on the gargoyle row pushes the gargoyle
                    // on, so the next row is tried instead.
                    if (i == GargoyleRow)
                    {
                        ++GargoyleRow;
                    }
                }
            }
            // Rows are one unit long, so stepping z by 1 moves to the next row.
            ++StartLocalPosition.z;
        }
    }

    public void Reset()
    {
        // Returns the set to the pool. Tiles are reset, the object is hidden so GetFreeSet sees it
        // as free, and the start distance is cleared.
        for (int i = 0; i < m_Tiles.Count; ++i)
        {
            m_Tiles[i].Reset();
        }

        gameObject.SetActive(false);

        m_StartDistance = 0;
    }

    void OnEnable()
    {
        // Runs each time the manager activates this set. Each coin is hidden, then shown when its
        // roll is at most the remote spawn probability, until the per-set cap is reached. Coins
        // are scanned in list order, so with probability 0.5 and a cap of 2 the earlier coins are
        // likelier to fill the slots.
        int CoinCount = 0;
        for (int i = 0; i < m_Coins.Count; ++i)
        {
            float CoinProbability = Random.Range(0.0f, 1.0f);
            m_Coins[i].SetActive(false);
            if (CoinProbability <= cRemoteVariables.GetInstance().m_CoinSpawnProbability)
            {
                if (CoinCount < cRemoteVariables.GetInstance().m_CoinsPerSet)
                {
                    m_Coins[i].GetComponent<cCoin>().Show();
                    ++CoinCount;
                }
            }
        }

        // This replaces the ground material, so any band offset must be applied after activation,
        // which is the order the manager uses.
        SetupGround();
    }

    //////////////////////////////////////////////////////////////////////////

    public int GetID()
    {
        return m_ID;
    }

    public eDifficulty GetDifficulty()
    {
        return m_SetDifficulty;
    }

    public Vector2 GetDimensions()
    {
        return m_Dimensions;
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }

    public void SetPosition(Vector3 Position)
    {
        transform.position = Position;
    }

    //////////////////////////////////////////////////////////////////////////

    public enum eDifficulty
    {
        START = 0,
        EASY,
        MEDIUM,
        HARD,
        VERY_HARD,
        TUTORIAL_START,
        TUTORIAL,
        NOT_SET,
    }

    public bool IsWorldPositionOnSet(Vector3 Position)
    {
        // Inclusive rectangle centred on the set's position, x by width and z by length. A set at
        // z = 20 with length 10 covers z 15 to 25, so a point on the edge shared by two sets is on
        // both, and callers take the first set in their list.
        float StartX = transform.position.x - m_Dimensions.x / 2.0f;
        float EndX = transform.position.x + m_Dimensions.x / 2.0f;
        float StartY = transform.position.z - m_Dimensions.y / 2.0f;
        float EndY = transform.position.z + m_Dimensions.y / 2.0f;

        if (Position.x >= StartX && Position.x <= EndX)
        {
            if (Position.z >= StartY && Position.z <= EndY)
            {
                return true;
            }
        }

        return false;
    }

    public cTile GetTileAtWorldPosition(Vector3 Position)
    {
        // Tiles are in SortTiles order, so where tiles overlap, the one with the higher tile type
        // is returned.
        for (int i = 0; i < m_Tiles.Count; ++i)
        {
            cTile Tile = m_Tiles[i];
            if (Tile.IsWorldPositionOnTile(Position) == true)
            {
                return Tile;
            }
        }

        return null;
    }

    public List<cTile> GetTilesAtWorldPositionAndDimensionsInTime(Vector3 Position, Vector3 Dimensions, float deltaTime)
    {
        // The whole vector is scaled down to length at most 1, not each axis: (1, 1, 1) becomes
        // about (0.577, 0.577, 0.577).
        Dimensions = Vector3.ClampMagnitude(Dimensions, 1.0f);

        List<cTile> Tiles = new List<cTile>();
        for (int i = 0; i < m_Tiles.Count; ++i)
        {
            cTile Tile = m_Tiles[i];
            if (Tile.WillWorldPositionAndDimensionsBeOnAfterTime(Position, Dimensions, deltaTime) == true)
            {
                Tiles.Add(Tile);
            }
        }

        return Tiles;
    }

    public List<cTile> GetTilesAtLocalPosition(Vector3 Position, cTile ExcludeTile = null)
    {
        List<cTile> Tiles = new List<cTile>();
        for (int i = 0; i < m_Tiles.Count; ++i)
        {
            cTile Tile = m_Tiles[i];
            // Comparison is by reference, so only that exact tile is left out; a null ExcludeTile
            // leaves out nothing.
            if (Tile != ExcludeTile && Tile.IsLocalPositionOnTile(Position) == true)
            {
                Tiles.Add(Tile);
            }
        }        

        return Tiles;
    }

    public cTile OnCollision(GameObject CollisionObject)
    {
        for (int i = 0; i < m_Tiles.Count; ++i)
        {
            cTile Tile = m_Tiles[i];
            // Stops at the first tile that reports a hit, so tiles later in sorted order are not
            // asked about the same object.
            if (Tile.OnCollision(CollisionObject) == true)
            {
                return Tile;
            }
        }

        return null;
    }

    public bool ApplyBands(bool bStartAlternative)
    {
        if (m_GroundMaterial)
        {
            // Sets starting on the alternative band get an offset of 0.5, others 0.
            m_GroundMaterial.SetFloat("_UV_Offset", bStartAlternative ? 0.5f : 0.0f);
        }

        if (bStartAlternative == true)
        {
            // Bands alternate row by row, so the parity of the row count decides how the next set
            // starts. Starting alternative with length 10 (even), the next set starts alternative
            // too; with length 9 it does not. A normal start flips both results.
            m_bNextSetStartsAlternativeBand = (((int)m_Dimensions.y) % 2 == 0);
        }
        else
        {
            m_bNextSetStartsAlternativeBand = !(((int)m_Dimensions.y) % 2 == 0);
        }

        return m_bNextSetStartsAlternativeBand;
    }

    public bool ShouldNextSetStartAlternativeBand()
    {
        return m_bNextSetStartsAlternativeBand;
    }

    public void SetStartDistance(int Distance)
    {
        // The 5 matches the first set being placed 5 units behind the origin in cSetManager.Reset.
        // A track start distance of 20 makes this set's rows stand for 15, 16 and so on.
        m_StartDistance = Distance - 5;

        RefreshFriendsScores();
    }

    public void RefreshFriendsScores()
    {
        for (int i = 0; i < m_FriendScores.Count; ++i)
        {
            // Markers from the previous refresh go back to the pool first, so repeated calls never
            // stack markers.
            cObjectManager.GetInstance().DoneWithObject(m_FriendScores[i]);
        }
        m_FriendScores.Clear();

        // Local z of the first row's centre, for example -4.5 for length 10.
        float LocalPositionZ = (m_Dimensions.y - 1) / -2;
        for (int i = 0; i < (int)m_Dimensions.y; ++i)
        {
            int Distance = m_StartDistance + i;
            // Rows at distance 0 or below get no marker.
            if (Distance > 0)
            {
                // Looks for a player whose score on the Main board equals this row's distance
                // exactly; rows without one stay empty.
                ElneRex.FFSocial.cSocialPlayer SocialPlayer = ElneRex.FFSocial.cSocialPlayerManager.GetInstance().GetSocialPlayerWithScore(Distance, "Main", ElneRex.FFSocial.eSocialType.SOCIAL_NATIVE);
                if (SocialPlayer != null)
                {
                    GameObject FriendScore = cObjectManager.GetInstance().GetFreeObject(cObjectManager.eObjectTypes.OBJECT_TYPE_DEATH_BEAM, gameObject);
                    if (FriendScore != null)
                    {
                        // Local rotation, position and scale are all set, putting the marker at x
                        // = -2 beside its row whatever the pooled object held before.
                        FriendScore.transform.localEulerAngles = Vector3.zero;
                        FriendScore.transform.localPosition = new Vector3(-2, 0, LocalPositionZ);
                        FriendScore.transform.localScale = Vector3.one;

                        FriendScore.GetComponent<cFriendScore>().Show(SocialPlayer);

                        m_FriendScores.Add(FriendScore);
                    }
                }
            }

            ++LocalPositionZ;
        }
    }

    //////////////////////////////////////////////////////////////////////////

    void CalculateDimensions()
    {
        // Finds the tiles with the smallest and largest centre on x and on z, then adds half of
        // each one's scale. Tiles centred at x = -2 and x = 2, both of scale 1, give a width of
        // 2.5 - (-2.5) = 5.
        cTile StartXTile = m_Tiles[0];
        cTile EndXTile = m_Tiles[0];
        cTile StartYTile = m_Tiles[0];
        cTile EndYTile = m_Tiles[0];
        for (int i = 1; i < m_Tiles.Count; ++i)
        {
            cTile Tile = m_Tiles[i];

            if (Tile.GetLocalPosition().x < StartXTile.GetLocalPosition().x)
            {
                StartXTile = Tile;
            }
            if (Tile.GetLocalPosition().x > EndXTile.GetLocalPosition().x)
            {
                EndXTile = Tile;
            }
                      
            if (Tile.GetLocalPosition().z < StartYTile.GetLocalPosition().z)
            {
                StartYTile = Tile;
            }
            if (Tile.GetLocalPosition().z > EndYTile.GetLocalPosition().z)
            {
                EndYTile = Tile;
            }
        }

        float Width = EndXTile.GetLocalPosition().x + (EndXTile.GetLocalScale().x / 2) - (StartXTile.GetLocalPosition().x - (StartXTile.GetLocalScale().x / 2));
        float Length = EndYTile.GetLocalPosition().z + (EndYTile.GetLocalScale().z / 2) - (StartYTile.GetLocalPosition().z - (StartYTile.GetLocalScale().z / 2));
        m_Dimensions = new Vector2(Width, Length);
    }

    cTile GetTileFromObject(GameObject TileObject)
    {
        // The tile type is read from the child object's name. Blank tiles return null and are
        // skipped by Initialise, and any type not listed becomes a plain cTile.
        cTile.eTileTypes TileType = cTile.GetTypeFromName(TileObject.name);
        switch (TileType)
        {
            case cTile.eTileTypes.TILE_TYPE_GATE:
                return new cGateTile(this, TileObject);
            case cTile.eTileTypes.TILE_TYPE_BRIDGE_HAZARD:
            case cTile.eTileTypes.TILE_TYPE_BROKEN_FLOOR:
                return new cBrokenTile(this, TileObject);
            case cTile.eTileTypes.TILE_TYPE_SPIKES:
                return new cSpikesTile(this, TileObject);
            case cTile.eTileTypes.TILE_TYPE_MOVING_PLATFORM:
                return new cMovingPlatformTile(this, TileObject);
            case cTile.eTileTypes.TILE_TYPE_BEAR_TRAP:
                return new cBearTrapTile(this, TileObject);
            case cTile.eTileTypes.TILE_TYPE_HAMMER_GROUND:
                return new cHammerGroundTile(this, TileObject);
            case cTile.eTileTypes.TILE_TYPE_PROJECTILE_SHOOTER:
                return new cProjectileShooterTile(this, TileObject);
            case cTile.eTileTypes.TILE_TYPE_BLANK:
                return null;
        }

        return new cTile(this, TileObject, true);
    }

    cTile GetTileFromObject(sTileObject tileObject)
    {
        return new cTile(this, tileObject);
    }

    void SortTiles()
    {
        // Sorts by tile type from highest to lowest. List.Sort is not stable, so tiles of the same
        // type may change relative order.
        m_Tiles.Sort(delegate (cTile x, cTile y)
        {
            if (x.GetTileType() < y.GetTileType())
            {
                return 1;
            }
            else if (x.GetTileType() > y.GetTileType())
            {
                return -1;
            }
            else
            {
                return 0;
            }
        });
    }

    void InitialiseTiles()
    {
        for (int i = 0; i < m_Tiles.Count; ++i)
        {
            m_Tiles[i].Initialise();
        }
    }

    void SetupGround()
    {
        // The material index comes from the selected player's m_GroundMaterial, so the ground
        // follows the current player on each activation.
        cMaterialManager.eMaterials GroundMaterial = cPlayerManager.GetInstance().GetSelectedPlayer().GetComponent<cPlayer>().m_GroundMaterial;
        // The copy taken on the last activation is replaced below.
        if (m_GroundMaterial)
        {
            Destroy(m_GroundMaterial);
        }
        m_GroundTiles.GetComponent<Renderer>().material = cMaterialManager.GetInstance().m_Materials[(int)GroundMaterial];
        // The material read back here is the one ApplyBands writes _UV_Offset to.
        m_GroundMaterial = m_GroundTiles.GetComponent<Renderer>().material;
    }

    //////////////////////////////////////////////////////////////////////////
}
