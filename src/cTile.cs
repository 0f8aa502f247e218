/*
 * Holds a level tile's type and footprint and answers the position, overlap, entry and death
 * queries made about it. A tile is built either from a scene object, whose name picks its type by
 * substring, or from stored data with no object. A data tile's positions come from its saved local
 * position plus the set's position. Static tables map each type to size, passability, lethality,
 * hazard, edge fillers, death index and sound, and derived tiles override the virtual queries.
 * Initialise must run before queries that read the player, and PickBestTile ranks overlapping
 * candidates as gates first, then safe tiles, then hazards.
 */
using UnityEngine;
using System.Collections.Generic;

public class cTile
{
	public enum eTileTypes
	{
		TILE_TYPE_BLANK,
		TILE_TYPE_BOULDER,
		TILE_TYPE_WATER,
		TILE_TYPE_LAVA,
		TILE_TYPE_ACID,
		TILE_TYPE_HAMMER_GROUND,
		TILE_TYPE_GROUND,
		TILE_TYPE_PATH,
		TILE_TYPE_WALL,
		TILE_TYPE_OBSTACLE_1_1,
		TILE_TYPE_OBSTACLE_2_1,
		TILE_TYPE_OBSTACLE_1_2,
		TILE_TYPE_PROJECTILE_SHOOTER,
		TILE_TYPE_PROJECTILE_RECEIVER,
		TILE_TYPE_BLADE,
		TILE_TYPE_BEAR_TRAP,
		TILE_TYPE_GATE,
		TILE_TYPE_TRAIN_TRACK,
		TILE_TYPE_BRIDGE_START,
		TILE_TYPE_BRIDGE_SAFE,
		TILE_TYPE_BRIDGE_HAZARD,
		TILE_TYPE_BRIDGE_END,
		TILE_TYPE_BROKEN_FLOOR,
		TILE_TYPE_SPIKES,
		TILE_TYPE_MOVING_PLATFORM,
	}

	protected cSet							m_Set;
	protected GameObject					m_TileObject;
	/// <summary>
	/// Read only when m_TileObject is null, which is the case only for tiles built from data.
	/// </summary>
	protected cSet.sTileObject				m_TileObjectData;
	protected cTile.eTileTypes				m_TileType;
	/// <summary>
	/// Set from the type table at construction. Only its x and z take part in HasCollision2D.
	/// </summary>
	protected Vector3						m_Dimensions;
	/// <summary>
	/// Null until Initialise runs. The gate and moving platform tiles read the player's position
	/// and attach the player through it.
	/// </summary>
	protected cPlayerController				m_Player;

	protected Renderer						m_GroundRenderer;
	protected int							m_GroundMaterialIndex;

	/// <summary>
	/// Builds a tile with no scene object. Only position and scale are copied from the data, so
	/// every position and scale query falls back to them.
	/// </summary>
	public cTile( cSet Set, cSet.sTileObject tileObject )
	{
		m_Set = Set;
		m_TileObject = null;
		m_TileType = tileObject.type;
		m_Dimensions = cTile.GetDimensionsFromType( m_TileType );

		m_TileObjectData.localPosition = tileObject.localPosition;
		m_TileObjectData.localScale = tileObject.localScale;
	}

	public cTile( cSet Set, GameObject TileObject, bool bSetupGroundRenderer = true )
	{
		m_Set = Set;
		m_TileObject = TileObject;
		// The name decides the type. For example, an object named with "HammerGround" becomes
		// hammer ground, because that check runs before the plain "Ground" check.
		m_TileType = cTile.GetTypeFromName( TileObject.name );
		m_Dimensions = cTile.GetDimensionsFromType( m_TileType );
	}

	public virtual void Initialise()
	{
		m_Player = cPlayerController.GetInstance();
	}

	public virtual void Reset()
	{
	}

	/// <summary>
	/// For a data tile this is a plain vector sum of local and set positions, with no set rotation
	/// or scale applied.
	/// </summary>
	public virtual Vector3 GetWorldPosition()
	{
		Vector3 Position;

		if (m_TileObject != null)
		{
			Position = m_TileObject.transform.position;
		}
		else
		{
			Position = m_TileObjectData.localPosition + m_Set.transform.position;
		}

		return Position;
	}

	/// <summary>
	/// A base tile does not move, so deltaTime has no effect and the result equals
	/// GetWorldPosition; the moving platform overrides this.
	/// </summary>
	public virtual Vector3 GetWorldPositionAfterTime( float deltaTime )
	{
		Vector3 Position;

		if (m_TileObject != null)
		{
			Position = m_TileObject.transform.position;
		}
		else
		{
			Position = m_TileObjectData.localPosition + m_Set.transform.position;
		}

		return Position;
	}

	public virtual Vector3 GetLocalPosition()
	{
		Vector3 Position;

		if (m_TileObject != null)
		{
			Position = m_TileObject.transform.localPosition;
		}
		else
		{
			Position = m_TileObjectData.localPosition;
		}

		return Position;
	}

	public virtual Vector3 GetLocalPositionAfterTime()
	{
		Vector3 Position;

		if (m_TileObject != null)
		{
			Position = m_TileObject.transform.localPosition;
		}
		else
		{
			Position = m_TileObjectData.localPosition;
		}

		return Position;
	}

	public Vector3 GetLocalScale()
	{
		Vector3 Scale;

		if (m_TileObject != null)
		{
			Scale = m_TileObject.transform.localScale;
		}
		else
		{
			Scale = m_TileObjectData.localScale;
		}

		return Scale;
	}

	public virtual Vector3 GetDimensions()
	{
		return m_Dimensions;
	}

	public virtual float GetFallingOffset()
	{
		return cTile.GetFallingOffsetFromType( m_TileType );
	}

	public virtual cTile.eTileTypes GetTileType()
	{
		return m_TileType;
	}

	public virtual bool HasMovement()
	{
		return cTile.HasMovementFromType( m_TileType );
	}

	/// <summary>
	/// The point is treated as a zero-size box, so a point exactly on the tile's edge counts as on
	/// the tile.
	/// </summary>
	public virtual bool IsWorldPositionOnTile( Vector3 Position )
	{
		Vector3 LocalPosition = GetWorldPosition();
		Vector3 LocalDimensions = GetDimensions();

		return HasCollision2D( Position, Vector3.zero, LocalPosition, LocalDimensions );
	}

	public virtual bool AreWorldPositionAndDimensionsOnTile( Vector3 Position, Vector3 Dimensions )
	{
		Vector3 LocalPosition = GetWorldPosition();
		Vector3 LocalDimensions = GetDimensions();

		return HasCollision2D( Position, Dimensions, LocalPosition, LocalDimensions );
	}

	/// <summary>
	/// Only the position after deltaTime is tested here. The moving platform override also accepts
	/// a current overlap.
	/// </summary>
	public virtual bool WillWorldPositionAndDimensionsBeOnAfterTime( Vector3 Position, Vector3 Dimensions, float deltaTime )
	{
		Vector3 LocalPosition = GetWorldPositionAfterTime( deltaTime );
		Vector3 LocalDimensions = GetDimensions();

		if (HasCollision2D( Position, Dimensions, LocalPosition, LocalDimensions ))
		{
			return true;
		}

		return false;
	}

	public virtual bool IsLocalPositionOnTile( Vector3 Position )
	{
		Vector3 LocalPosition = GetLocalPosition();
		Vector3 LocalDimensions = GetDimensions();

		return HasCollision2D( Position, Vector3.zero, LocalPosition, LocalDimensions );
	}

	/// <summary>
	/// The hit counts as this tile when the object is the tile's object itself or any descendant of
	/// it.
	/// </summary>
	public virtual bool OnCollision( GameObject CollisionObject )
	{
		if (IsObjectChild( CollisionObject.transform ))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// An enterable type is accepted only while the tile's local x lies within -4 to 4 inclusive.
	/// For example, a ground tile at local x 5 is refused, and one at exactly 4 is accepted.
	/// </summary>
	public virtual bool CanMoveInto()
	{
		if (cTile.CanMoveIntoFromType( m_TileType ))
		{
			Vector3 Position = GetLocalPosition();

			if (Position.x >= -4 && Position.x <= 4)
			{
				return true;
			}
		}

		return false;
	}

	public virtual bool ShouldDieOnLand()
	{
		return cTile.ShouldDieOnLandFromType( m_TileType );
	}

	public bool IsHazard()
	{
		return cTile.IsHazardFromType( m_TileType );
	}

	public bool ShouldLandOnCentre()
	{
		return cTile.ShouldLandOnCentreFromType( m_TileType );
	}

	public bool HasLeftEdgeFiller()
	{
		return cTile.HasLeftEdgeFillerFromType( m_TileType );
	}

	public bool HasRightEdgeFiller()
	{
		return cTile.HasRightEdgeFillerFromType( m_TileType );
	}

	public virtual int GetDeathIndex()
	{
		return cTile.GetDeathIndexFromType( m_TileType );
	}

	public virtual cAudioManager.eSound GetDeathSound()
	{
		return cTile.GetDeathSoundFromType( m_TileType );
	}

	public virtual void OnPlayerLand()
	{
	}

	public virtual void OnPlayerLeave()
	{
	}

	/// <summary>
	/// Walks up from the given transform through each parent until it reaches the tile's transform
	/// or runs out. A data tile with no object never matches.
	/// </summary>
	public bool IsObjectChild(Transform transform)
	{
		if (m_TileObject == null)
		{
			return false;
		}

		while (transform != null)
		{
			if (transform == m_TileObject.transform)
			{
				return true;
			}

			transform = transform.parent;
		}

		return false;
	}

	/// <summary>
	/// Tests axis-aligned box overlap in the x-z plane from centres and full sizes, ignoring y;
	/// Top1 and Bottom1 are B's smaller and larger z.
	/// </summary>
	protected bool HasCollision2D( Vector3 PositionA, Vector3 DimensionsA, Vector3 PositionB, Vector3 DimensionsB )
	{
		float Left1 = PositionB.x - (DimensionsB.x / 2.0f);
		float Right1 = PositionB.x + (DimensionsB.x / 2.0f);
		float Top1 = PositionB.z - (DimensionsB.z / 2.0f);
		float Bottom1 = PositionB.z + (DimensionsB.z / 2.0f);

		// The comparisons are inclusive, so boxes that only touch count as overlapping. For
		// example, A at x 0 and B at x 1, both of width 1, meet at 0.5 and pass the x test.
		if ((PositionA.x + (DimensionsA.x / 2.0f) >= Left1) &&
			(PositionA.x - (DimensionsA.x / 2.0f) <= Right1) &&
			(PositionA.z + (DimensionsA.z / 2.0f) >= Top1) &&
			(PositionA.z - (DimensionsA.z / 2.0f) <= Bottom1))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns size as x, y, z. Types without a case, such as ground, blank, boulder, broken floor,
	/// spikes and moving platform, get 1 by 1 by 1.
	/// </summary>
	public static Vector3 GetDimensionsFromType(cTile.eTileTypes TileType)
	{
		switch (TileType)
		{
			case cTile.eTileTypes.TILE_TYPE_WATER:
			case cTile.eTileTypes.TILE_TYPE_LAVA:
			case cTile.eTileTypes.TILE_TYPE_ACID:
				return new Vector3(1.0f, 0.5625f, 1.0f);

			case cTile.eTileTypes.TILE_TYPE_WALL:
			case cTile.eTileTypes.TILE_TYPE_PROJECTILE_SHOOTER:
			case cTile.eTileTypes.TILE_TYPE_PROJECTILE_RECEIVER:
				return new Vector3(1.0f, 2.0f, 1.0f);

			case cTile.eTileTypes.TILE_TYPE_GATE:
				return new Vector3(3.0f, 1.0f, 1.0f);

			case cTile.eTileTypes.TILE_TYPE_TRAIN_TRACK:
				return new Vector3(21.0f, 0.875f, 1.0f);

			case cTile.eTileTypes.TILE_TYPE_BRIDGE_START:
			case cTile.eTileTypes.TILE_TYPE_BRIDGE_SAFE:
			case cTile.eTileTypes.TILE_TYPE_BRIDGE_HAZARD:
			case cTile.eTileTypes.TILE_TYPE_BRIDGE_END:
				return new Vector3(1.0f, 1.125f, 1.0f);

			case cTile.eTileTypes.TILE_TYPE_BLADE:
				return new Vector3(2.0f, 2.0f, 3.0f);

			case cTile.eTileTypes.TILE_TYPE_BEAR_TRAP:
				return new Vector3(1.0f, 1.0625f, 1.0f);

			case cTile.eTileTypes.TILE_TYPE_PATH:
				return new Vector3(1.0f, 0.875f, 1.0f);

			case cTile.eTileTypes.TILE_TYPE_HAMMER_GROUND:
				return new Vector3(2.0f, 1.0f, 1.0f);

			case cTile.eTileTypes.TILE_TYPE_OBSTACLE_2_1:
				return new Vector3(2.0f, 1.0f, 1.0f);

			case cTile.eTileTypes.TILE_TYPE_OBSTACLE_1_2:
				return new Vector3(1.0f, 1.0f, 2.0f);

			default:
				return new Vector3(1.0f, 1.0f, 1.0f);
		}
	}

	/// <summary>
	/// Only walls, the three obstacle sizes, shooters, receivers and blades block entry. Every
	/// other type can be entered, including lethal ones such as lava.
	/// </summary>
	public static bool CanMoveIntoFromType(cTile.eTileTypes TileType)
	{
		switch (TileType)
		{
			case cTile.eTileTypes.TILE_TYPE_WALL:
			case cTile.eTileTypes.TILE_TYPE_OBSTACLE_1_1:
			case cTile.eTileTypes.TILE_TYPE_OBSTACLE_2_1:
			case cTile.eTileTypes.TILE_TYPE_OBSTACLE_1_2:
			case cTile.eTileTypes.TILE_TYPE_PROJECTILE_SHOOTER:
			case cTile.eTileTypes.TILE_TYPE_PROJECTILE_RECEIVER:
			case cTile.eTileTypes.TILE_TYPE_BLADE:
				return false;

			default:
				return true;
		}
	}

	/// <summary>
	/// Only blank, water, lava and acid kill by type. Spikes and broken floor decide this in their
	/// own classes.
	/// </summary>
	public static bool ShouldDieOnLandFromType(cTile.eTileTypes TileType)
	{
		switch (TileType)
		{
			case cTile.eTileTypes.TILE_TYPE_BLANK:
			case cTile.eTileTypes.TILE_TYPE_WATER:
			case cTile.eTileTypes.TILE_TYPE_LAVA:
			case cTile.eTileTypes.TILE_TYPE_ACID:
				return true;

			default:
				return false;
		}
	}

	/// <summary>
	/// Wider than the lethal set: it adds hammer ground, blades, bear traps, gates, track, the
	/// hazard bridge piece, broken floor and spikes. PickBestTile tests gates before this, so a
	/// gate's flag does not affect its ranking there.
	/// </summary>
	public static bool IsHazardFromType(cTile.eTileTypes TileType)
	{
		switch (TileType)
		{
			case cTile.eTileTypes.TILE_TYPE_BLANK:
			case cTile.eTileTypes.TILE_TYPE_WATER:
			case cTile.eTileTypes.TILE_TYPE_LAVA:
			case cTile.eTileTypes.TILE_TYPE_ACID:
			case cTile.eTileTypes.TILE_TYPE_HAMMER_GROUND:
			case cTile.eTileTypes.TILE_TYPE_BLADE:
			case cTile.eTileTypes.TILE_TYPE_BEAR_TRAP:
			case cTile.eTileTypes.TILE_TYPE_GATE:
			case cTile.eTileTypes.TILE_TYPE_TRAIN_TRACK:
			case cTile.eTileTypes.TILE_TYPE_BRIDGE_HAZARD:
			case cTile.eTileTypes.TILE_TYPE_BROKEN_FLOOR:
			case cTile.eTileTypes.TILE_TYPE_SPIKES:
				return true;

			default:
				return false;
		}
	}

	/// <summary>
	/// Blank gives -2; every other type gives 0.
	/// </summary>
	public static float GetFallingOffsetFromType(cTile.eTileTypes TileType)
	{
		switch (TileType)
		{
			case cTile.eTileTypes.TILE_TYPE_BLANK:
				return -2.0f;
		}

		return 0.0f;
	}

	public static bool HasMovementFromType(cTile.eTileTypes TileType)
	{
		switch (TileType)
		{
			case cTile.eTileTypes.TILE_TYPE_MOVING_PLATFORM:
				return true;
		}

		return false;
	}

	/// <summary>
	/// Every type returns true except hammer ground and train track.
	/// </summary>
	public static bool ShouldLandOnCentreFromType(cTile.eTileTypes TileType)
	{
		switch (TileType)
		{
			case cTile.eTileTypes.TILE_TYPE_HAMMER_GROUND:
			case cTile.eTileTypes.TILE_TYPE_TRAIN_TRACK:
				return false;

			default:
				return true;
		}
	}

	/// <summary>
	/// The left filler set is the right filler set plus path and train track.
	/// </summary>
	public static bool HasLeftEdgeFillerFromType(cTile.eTileTypes TileType)
	{
		switch (TileType)
		{
			case cTile.eTileTypes.TILE_TYPE_PATH:
			case cTile.eTileTypes.TILE_TYPE_WALL:
			case cTile.eTileTypes.TILE_TYPE_PROJECTILE_SHOOTER:
			case cTile.eTileTypes.TILE_TYPE_PROJECTILE_RECEIVER:
			case cTile.eTileTypes.TILE_TYPE_BLADE:
			case cTile.eTileTypes.TILE_TYPE_TRAIN_TRACK:
				return true;
		}

		return false;
	}

	public static bool HasRightEdgeFillerFromType(cTile.eTileTypes TileType)
	{
		switch (TileType)
		{
			case cTile.eTileTypes.TILE_TYPE_WALL:
			case cTile.eTileTypes.TILE_TYPE_PROJECTILE_SHOOTER:
			case cTile.eTileTypes.TILE_TYPE_PROJECTILE_RECEIVER:
			case cTile.eTileTypes.TILE_TYPE_BLADE:
				return true;
		}

		return false;
	}

	/// <summary>
	/// Blank gives -1, water 3 and lava 2. All other types give 0.
	/// </summary>
	public static int GetDeathIndexFromType(cTile.eTileTypes TileType)
	{
		switch (TileType)
		{
			case cTile.eTileTypes.TILE_TYPE_BLANK:
				return -1;

			case cTile.eTileTypes.TILE_TYPE_WATER:
				return 3;

			case cTile.eTileTypes.TILE_TYPE_LAVA:
				return 2;

			default:
				return 0;
		}
	}

	/// <summary>
	/// Types without a case, including blank, acid, ground and walls, fall back to the generic
	/// player death sound.
	/// </summary>
	public static cAudioManager.eSound GetDeathSoundFromType(cTile.eTileTypes TileType)
	{
		switch (TileType)
		{
			case cTile.eTileTypes.TILE_TYPE_BOULDER:
			case cTile.eTileTypes.TILE_TYPE_HAMMER_GROUND:
				return cAudioManager.eSound.STONE_IMPACT;

			case cTile.eTileTypes.TILE_TYPE_PROJECTILE_SHOOTER:
			case cTile.eTileTypes.TILE_TYPE_BEAR_TRAP:
			case cTile.eTileTypes.TILE_TYPE_GATE:
			case cTile.eTileTypes.TILE_TYPE_TRAIN_TRACK:
			case cTile.eTileTypes.TILE_TYPE_SPIKES:
				return cAudioManager.eSound.PLAYER_IMPACT;

			case cTile.eTileTypes.TILE_TYPE_WATER:
				return cAudioManager.eSound.PLAYER_SPLASH;

			case cTile.eTileTypes.TILE_TYPE_LAVA:
				return cAudioManager.eSound.LAVA_IMPACT;

			default:
				return cAudioManager.eSound.PLAYER_DEATH;
		}
	}

	/// <summary>
	/// Gives null for an empty list. Otherwise it returns the closest gate if any, else the closest
	/// safe tile, else PickIfHazardous if it was listed, else the closest hazardous tile. For
	/// example, a list of a gate and a nearer ground tile still gives the gate.
	/// </summary>
	public static cTile PickBestTile(Vector3 PlayerPosition, List<cTile> Tiles, cTile PickIfHazardous = null)
	{
		if (Tiles.Count > 0)
		{
			bool		PickedHazardous = false;
			List<cTile>	Safe = new List<cTile>();
			List<cTile>	Hazardous = new List<cTile>();
			List<cTile>	Gates = new List<cTile>();

			for (int i=0; i<Tiles.Count; i++)
			{
				// This is a reference match. The matched tile is kept out of every group whatever
				// its type, so it is returned only when no gate or safe tile remains.
				if (Tiles[i] == PickIfHazardous)
				{
					PickedHazardous = true;
				}
				else if (Tiles[i].GetTileType() == cTile.eTileTypes.TILE_TYPE_GATE)
				{
					Gates.Add(Tiles[i]);
				}
				else if (Tiles[i].IsHazard())
				{
					Hazardous.Add(Tiles[i]);
				}
				else
				{
					Safe.Add(Tiles[i]);
				}
			}

			if (Gates.Count > 0)
			{
				return GetClosestTile(PlayerPosition, Gates);
			}

			if (Safe.Count > 0)
			{
				return GetClosestTile(PlayerPosition, Safe);
			}

			if (PickedHazardous == true)
			{
				return PickIfHazardous;
			}

			return GetClosestTile(PlayerPosition, Hazardous);
		}

		return null;
	}

	/// <summary>
	/// Compares squared distances, which rank the same as real distances without a square root. The
	/// earlier tile wins a tie, and an empty list gives null.
	/// </summary>
	public static cTile GetClosestTile(Vector3 Position, List<cTile> Tiles)
	{
		cTile Closest = null;

		for (int i=0; i<Tiles.Count; i++)
		{
			if (Closest == null)
			{
				Closest = Tiles[i];
			}
			else
			{
				// Get the closest
				Vector3 ClosestPosition = Position - Closest.GetWorldPosition();
				Vector3 TilePosition = Position - Tiles[i].GetWorldPosition();
				// The closest tile's distance is recomputed each pass rather than stored. The
				// comparison is strict, so an equal distance keeps the current choice.
				if (TilePosition.sqrMagnitude < ClosestPosition.sqrMagnitude)
				{
					Closest = Tiles[i];
				}
			}
		}

		return Closest;
	}

	/// <summary>
	/// Checks case-sensitive substrings in order and returns on the first hit, so the order decides
	/// the type. For example, "BridgeStart" is found before the later "Path" test could match a
	/// name holding both.
	/// </summary>
	public static cTile.eTileTypes GetTypeFromName( string Name )
	{
		if (Name.Contains("HammerGround"))	return cTile.eTileTypes.TILE_TYPE_HAMMER_GROUND;
		if (Name.Contains("Ground"))		return cTile.eTileTypes.TILE_TYPE_GROUND;
		if (Name.Contains("Water"))			return cTile.eTileTypes.TILE_TYPE_WATER;
		if (Name.Contains("Lava"))			return cTile.eTileTypes.TILE_TYPE_LAVA;
		if (Name.Contains("Acid"))			return cTile.eTileTypes.TILE_TYPE_ACID;
		if (Name.Contains("Wall"))			return cTile.eTileTypes.TILE_TYPE_WALL;
		if (Name.Contains("Gate"))			return cTile.eTileTypes.TILE_TYPE_GATE;
		if (Name.Contains("TrainTrack"))	return cTile.eTileTypes.TILE_TYPE_TRAIN_TRACK;
		if (Name.Contains("BridgeStart"))	return cTile.eTileTypes.TILE_TYPE_BRIDGE_START;
		if (Name.Contains("BridgeSafe"))	return cTile.eTileTypes.TILE_TYPE_BRIDGE_SAFE;
		if (Name.Contains("BridgeHazard"))	return cTile.eTileTypes.TILE_TYPE_BRIDGE_HAZARD;
		if (Name.Contains("BridgeEnd"))		return cTile.eTileTypes.TILE_TYPE_BRIDGE_END;
		if (Name.Contains("Spikes"))		return cTile.eTileTypes.TILE_TYPE_SPIKES;
		if (Name.Contains("MovingPlatform"))return cTile.eTileTypes.TILE_TYPE_MOVING_PLATFORM;

		if (Name.Contains("ProjectileShooter"))	return cTile.eTileTypes.TILE_TYPE_PROJECTILE_SHOOTER;
		if (Name.Contains("ProjectileReceiver"))	return cTile.eTileTypes.TILE_TYPE_PROJECTILE_RECEIVER;

		if (Name.Contains("Blade"))			return cTile.eTileTypes.TILE_TYPE_BLADE;

		if (Name.Contains("BearTrap"))		return cTile.eTileTypes.TILE_TYPE_BEAR_TRAP;

		if (Name.Contains("Path"))			return cTile.eTileTypes.TILE_TYPE_PATH;

		if (Name.Contains("Boulder"))		return cTile.eTileTypes.TILE_TYPE_BOULDER;
		if (Name.Contains("BrokenFloor"))	return cTile.eTileTypes.TILE_TYPE_BROKEN_FLOOR;

		// Obstacles
		if (Name.Contains("Firepit"))			return cTile.eTileTypes.TILE_TYPE_OBSTACLE_1_1;
		if (Name.Contains("PropColumn"))		return cTile.eTileTypes.TILE_TYPE_OBSTACLE_1_1;
		if (Name.Contains("PropLargePillar"))	return cTile.eTileTypes.TILE_TYPE_OBSTACLE_1_1;
		if (Name.Contains("PropKingTut"))		return cTile.eTileTypes.TILE_TYPE_OBSTACLE_1_1;
		if (Name.Contains("PropVase"))			return cTile.eTileTypes.TILE_TYPE_OBSTACLE_1_1;
		if (Name.Contains("PropAnubisLeft"))	return cTile.eTileTypes.TILE_TYPE_OBSTACLE_2_1;
		if (Name.Contains("PropAnubisRight"))	return cTile.eTileTypes.TILE_TYPE_OBSTACLE_2_1;
		// Reached only when neither "PropAnubisLeft" nor "PropAnubisRight" matched, so a plain
		// Anubis prop gets the 1 by 2 footprint instead of 2 by 1.
		if (Name.Contains("PropAnubis"))		return cTile.eTileTypes.TILE_TYPE_OBSTACLE_1_2;

		// A name with no match becomes blank, which is lethal on landing, has falling offset -2
		// and death index -1.
		return cTile.eTileTypes.TILE_TYPE_BLANK;
	}
}
