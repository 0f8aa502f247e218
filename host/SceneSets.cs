/*
 * Turns the row drawings in ms_Sets into set prefabs. Build sets up the set manager, then BuildSet
 * lays out each definition's rows around the set's origin and passes every character to AddCell.
 * AddCell records plain tiles as data on cSet and creates child objects for coins, props and
 * hazards through small helpers, one for each kind of hazard. Each finished set is registered
 * under its numbered resource path, and the set named by GAME_TEST_SET is also given to the
 * manager to test. The only shared state is ms_Shooter, which carries the last shooter built over
 * to the receiver cell that follows it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The track's set prefabs, registered for Resources.Load("CombinedSets/Sets/Set{i}_combined")
	/// as the combine tool would have baked them. Each set is drawn as rows of nine lanes, x -4 to
	/// 4, nearest row first:
	///   # wall   . ground   p path   w water   l lava   a acid   [ = ] bridge start, safe, end
	///   $ coin on ground   _ covered by a wider tile   ' ' nothing (a gap)
	///   S spikes   B bear trap   G gate (3 wide)   H hammer ground (2 wide, from here right)
	///   X blade (2 wide, 3 rows, from here right, this row the middle)   F fire shooter
	///   A arrow shooter   R projectile receiver   T train track (whole row)   K broken floor
	///   over lava   h bridge hazard over water   M moving platform over a row of water
	///   O boulder rolling along the row   f c L k v firepit, column, large pillar, king, vase
	///   y z Anubis left, right (2 wide, from here right)   n Anubis (2 rows, from here on)
	/// </summary>
	public static class SceneSets
	{
		private class SetDef
		{
			public string Name;
			public cSet.eDifficulty Difficulty;
			/// <summary>
			/// Each row must have at least nine characters, because BuildSet reads lanes 0 to 8 of
			/// every row and a shorter one throws.
			/// </summary>
			public string[] Rows;

			public SetDef(string Name, cSet.eDifficulty Difficulty, params string[] Rows)
			{
				this.Name = Name;
				this.Difficulty = Difficulty;
				this.Rows = Rows;
			}
		}

		/// <summary>
		/// A set's number and resource path come from its position here plus one, so "Start" is
		/// Set1_combined and "Boulders" is Set16_combined; reordering renumbers them.
		/// </summary>
		private static readonly SetDef[] ms_Sets =
		{
			new SetDef("Start", cSet.eDifficulty.START, "#.......#", "#.......#", "#.......#", "#.......#", "#.......#", "#.......#", "#...$...#", "#...$...#", "#...$...#", "#.......#"),
			new SetDef("Welcome", cSet.eDifficulty.TUTORIAL_START, "#.......#", "#.......#", "#.......#", "#.......#", "#.......#", "#.......#", "#...$...#", "#...$...#", "#...$...#", "#...$...#"),
			new SetDef("Sidestep", cSet.eDifficulty.TUTORIAL, "#.......#", "#.......#", "#...c...#", "#..$.$..#", "#.......#", "#.......#"),
			new SetDef("Meadow", cSet.eDifficulty.EASY, "#.......#", "#f.....v#", "ppppppppp", "#...$...#", "#k..$..L#", "#.......#"),
			new SetDef("Pond", cSet.eDifficulty.EASY, "#..www..#", "#.......#", "#..$....#", "#.wwww..#", "#.......#"),
			new SetDef("Spikes", cSet.eDifficulty.EASY, "#.......#", "#...S...#", "#.......#", "#.S...S.#", "#.......#"),
			new SetDef("Bridge", cSet.eDifficulty.EASY, "#.......#", "wwww[wwww", "wwww=wwww", "wwwwhwwww", "wwww]wwww", "#.......#"),
			new SetDef("River", cSet.eDifficulty.MEDIUM, "#.......#", "wwwwMwwww", "#.......#", "#.......#"),
			new SetDef("Traps", cSet.eDifficulty.MEDIUM, "#.......#", "#...B...#", "#.......#", "#.y_..z_#", "#.......#"),
			new SetDef("Gates", cSet.eDifficulty.MEDIUM, "#.......#", "###_G_###", "#.......#", "#..$....#"),
			new SetDef("Blades", cSet.eDifficulty.HARD, "__......#", "X_......#", "__......#", "#.......#"),
			new SetDef("Fire", cSet.eDifficulty.HARD, "#.......#", "F.......R", "#.......#", "#.n.....#", "#._.....#", "#.......#"),
			new SetDef("Rails", cSet.eDifficulty.HARD, "#.......#", "____T____", "#.......#", "#...$...#"),
			new SetDef("Crumble", cSet.eDifficulty.VERY_HARD, "#.......#", "#lllKlll#", "#.......#", "#aaa.aaa#", "#.......#"),
			new SetDef("Hammers", cSet.eDifficulty.VERY_HARD, "#.......#", "#...H_..#", "#.......#", "A.......R", "#.......#"),
			new SetDef("Boulders", cSet.eDifficulty.VERY_HARD, "#.......#", "....O....", "#.......#", "#  ...  #", "#.......#"),
		};

		public static void Build(cSetManager Sets)
		{
			Sets.m_EasySets = 3;
			Sets.m_MediumSets = 3;
			Sets.m_HardSets = 3;
			// The total is the number of definitions, 16.
			Sets.m_TotalSets = ms_Sets.Length;
			Sets.m_VisibleSets = 6;
			Sets.m_SetCopies = 3;
			Sets.m_SetSpawnInterval = 1;
			Sets.m_ResetDistance = 100;
			Sets.m_EdgeFillerTemplate = Make.Prefab("EdgeFiller");
			Sets.m_GargoyleTemplate = Make.Prefab("Gargoyle");
			// A detail that low quality leaves out.
			Sets.m_GargoyleTemplate.AddComponent<cDisableOnLowQuality>();
			GameObject Torch = Make.Prefab("WallTopTorch");
			Torch.AddComponent<cAnimatingObjectBehaviour>().m_SwapTime = 0.2f;
			Make.Node("FlameA", Torch);
			Make.Node("FlameB", Torch);
			Sets.m_LeftWallTopTemplates = new List<GameObject> { Make.Prefab("WallTop"), Torch };
			Sets.m_LeftWallTopProbabilities = new List<float> { 0.7f, 1.0f };
			Sets.m_CoinCollectAnimation = Make.Curve(0, 0, 0.3f, 1.5f);

			// A set to try out comes second in the chain, after the first set.
			string TestSet = Environment.GetEnvironmentVariable("GAME_TEST_SET");
			// An unset GAME_TEST_SET gives null, which matches no name or path, so m_TestSet is
			// never set to true in that case.
			for (int i = 0; i < ms_Sets.Length; ++i)
			{
				string Path = "Set" + (i + 1) + "_combined";
				GameObject Set = BuildSet(ms_Sets[i], i + 1);
				Resources.Register("CombinedSets/Sets/" + Path, Set);
				// Either form selects a set, for example "Spikes" or "Set6_combined".
				if (TestSet == ms_Sets[i].Name || TestSet == Path)
				{
					Sets.m_TestSet = true;
					Sets.m_SetToTest = Set;
				}
			}
		}

		private static GameObject BuildSet(SetDef Def, int Number)
		{
			// The number is padded to two digits, so the sixth definition becomes "Spikes_06".
			GameObject Root = Make.Prefab(Def.Name + "_" + Number.ToString("00"));
			cSet Set = Root.AddComponent<cSet>();
			Set.m_Difficulty.Add(Def.Difficulty);
			Set.m_GroundTiles = Make.Node("GroundMesh", Root);
			Make.Renderer(Set.m_GroundTiles).sharedMaterial.SetFloat("_UV_Offset", 0);

			int Length = Def.Rows.Length;
			for (int Row = 0; Row < Length; ++Row)
			{
				// The rows are centred on the root: six rows give Z -2.5, -1.5 and on up to 2.5,
				// and five rows give -2 to 2.
				float Z = -(Length - 1) / 2.0f + Row;
				for (int Lane = 0; Lane < 9; ++Lane)
				{
					// Lane - 4 maps lanes 0 to 8 onto X -4 to 4.
					AddCell(Set, Def.Rows[Row][Lane], Lane - 4, Z);
				}
			}
			return Root;
		}

		private static void AddCell(cSet Set, char Cell, float X, float Z)
		{
			GameObject Root = Set.gameObject;
			// Characters with no case, such as '_' and ' ', fall through and add nothing.
			switch (Cell)
			{
				case '#': Standard(Set, cTile.eTileTypes.TILE_TYPE_WALL, X, Z); break;
				case '.': Standard(Set, cTile.eTileTypes.TILE_TYPE_GROUND, X, Z); break;
				case 'p': Standard(Set, cTile.eTileTypes.TILE_TYPE_PATH, X, Z); break;
				case 'w': Standard(Set, cTile.eTileTypes.TILE_TYPE_WATER, X, Z); break;
				case 'l': Standard(Set, cTile.eTileTypes.TILE_TYPE_LAVA, X, Z); break;
				case 'a': Standard(Set, cTile.eTileTypes.TILE_TYPE_ACID, X, Z); break;
				case '[': Standard(Set, cTile.eTileTypes.TILE_TYPE_BRIDGE_START, X, Z); break;
				case '=': Standard(Set, cTile.eTileTypes.TILE_TYPE_BRIDGE_SAFE, X, Z); break;
				case ']': Standard(Set, cTile.eTileTypes.TILE_TYPE_BRIDGE_END, X, Z); break;
				case '$':
					// A coin cell is ground as well, with the coin added on top.
					Standard(Set, cTile.eTileTypes.TILE_TYPE_GROUND, X, Z);
					Coin(Set, X, Z);
					break;
				case 'f': Special(Set, "Firepit", X, Z); break;
				case 'c': Special(Set, "PropColumn", X, Z); break;
				case 'L': Special(Set, "PropLargePillar", X, Z); break;
				case 'k': Special(Set, "PropKingTut", X, Z); break;
				case 'v': Special(Set, "PropVase", X, Z); break;
				// Pieces two lanes wide are shifted half a lane right so they centre over their
				// lane and the next one; 'n' is shifted half a row forward in the same way.
				case 'y': Special(Set, "PropAnubisLeft", X + 0.5f, Z); break;
				case 'z': Special(Set, "PropAnubisRight", X + 0.5f, Z); break;
				case 'n': Special(Set, "PropAnubis", X, Z + 0.5f); break;
				case 'S': Spikes(Special(Set, "Spikes", X, Z)); break;
				case 'B': BearTrap(Special(Set, "BearTrap", X, Z)); break;
				case 'G': Gate(Special(Set, "Gate", X, Z)); break;
				case 'H': Hammer(Special(Set, "HammerGround", X + 0.5f, Z)); break;
				case 'X': Blade(Special(Set, "Blade", X + 0.5f, Z)); break;
				case 'F': Shooter(Special(Set, "ProjectileShooter", X, Z), cProjectileBehaviour.eProjectileTypes.TYPE_FIRE); break;
				case 'A': Shooter(Special(Set, "ProjectileShooterArrow", X, Z), cProjectileBehaviour.eProjectileTypes.TYPE_ARROW); break;
				case 'R':
					// This attaches the receiver to the most recent shooter, so an 'R' must come
					// after its 'F' or 'A' in scan order, which is row by row and left to right.
					ms_Shooter.m_Receiver = Special(Set, "ProjectileReceiver", X, Z);
					Make.Node("Hole", ms_Shooter.m_Receiver);
					break;
				case 'T': Train(Special(Set, "TrainTrack", X, Z)); break;
				case 'K':
					// 'K', 'h' and 'M' each lay a plain hazard tile under their special object.
					Standard(Set, cTile.eTileTypes.TILE_TYPE_LAVA, X, Z);
					Broken(Special(Set, "BrokenFloor", X, Z));
					break;
				case 'h':
					Standard(Set, cTile.eTileTypes.TILE_TYPE_WATER, X, Z);
					Broken(Special(Set, "BridgeHazard", X, Z));
					break;
				case 'M':
					Standard(Set, cTile.eTileTypes.TILE_TYPE_WATER, X, Z);
					// A moving platform is always placed at X 0, the middle of the row, whatever
					// lane its 'M' is drawn in.
					Platform(Special(Set, "MovingPlatform", 0, Z));
					break;
				case 'O': Boulder(Special(Set, "Boulder", X, Z)); break;
			}
		}

		// A plain tile kept as data, with no object of its own.
		private static void Standard(cSet Set, cTile.eTileTypes Type, float X, float Z)
		{
			// A plain tile is flat at height 0 with unit scale.
			cSet.sTileObject Tile = new cSet.sTileObject();
			Tile.localPosition = new Vector3(X, 0, Z);
			Tile.localScale = Vector3.one;
			Tile.type = Type;
			Set.m_EcpectedStandardTile.Add(Tile);
		}

		// A tile with an object of its own; its name gives its type.
		private static GameObject Special(cSet Set, string Name, float X, float Z)
		{
			GameObject Tile = Make.Node(Name, Set.gameObject, X, 0, Z);
			// Only the tiles that create an object are added to m_ExpectedSpecialTile; plain tiles
			// go to m_EcpectedStandardTile instead.
			Set.m_ExpectedSpecialTile.Add(Tile);
			return Tile;
		}

		private static void Coin(cSet Set, float X, float Z)
		{
			GameObject Coin = Make.Node("Coin", Set.gameObject, X, 0, Z);
			Coin.AddComponent<cCoin>();
			// The tagged body sits 0.4 above the coin's root and carries the collider; the root
			// holds cCoin and is the object added to m_Coins.
			GameObject Body = Make.Node("general_coin", Coin, 0, 0.4f, 0);
			Body.tag = "Coin";
			Make.Box(Body, 0.5f, 0.5f, 0.2f);
			Set.m_Coins.Add(Coin);
		}

		private static AudioSource Sound(GameObject Go, string Clip)
		{
			AudioSource Source = Go.AddComponent<AudioSource>();
			// Scene.Clip's default length gives each hazard sound a one-second silent clip.
			Source.clip = Scene.Clip(Clip);
			// With playOnAwake off, the sound stays silent when the tile wakes.
			Source.playOnAwake = false;
			// The game mutes and pauses it with its other in-game sounds.
			Go.AddComponent<cIngameSound>().m_AudioSource = Source;
			return Source;
		}

		private static void Spikes(GameObject Tile)
		{
			cSpikesBehaviour Spikes = Tile.AddComponent<cSpikesBehaviour>();
			Spikes.m_Spikes = Make.Node("SpikeBlades", Tile);
			// Raising the centre by 0.2 puts the 0.4-high spike box on the ground.
			Make.Box(Spikes.m_Spikes, 0.8f, 0.4f, 0.8f).center = new Vector3(0, 0.2f, 0);
			Spikes.m_Priming = Make.Curve(0, 0, 0.2f, 1);
			Spikes.m_Springing = Make.Curve(0, 0, 0.1f, 1);
			Spikes.m_Retracting = Make.Curve(0, 1, 0.2f, 0);
			Spikes.m_DownTime = 1.0f;
			Spikes.m_PrimedTime = 0.3f;
			Spikes.m_UpTime = 0.6f;
			Spikes.m_DelayMax = 0;
			// A spikes tile carries two audio sources, each with its own cIngameSound.
			Sound(Tile, "Spikes_Telegraph");
			Sound(Tile, "Spikes_Activate");
		}

		private static void BearTrap(GameObject Tile)
		{
			cBearTrapBehaviour Trap = Tile.AddComponent<cBearTrapBehaviour>();
			Trap.m_LeftArm = Make.Node("LeftArm", Tile);
			Trap.m_RightArm = Make.Node("RightArm", Tile);
			Make.Box(Trap.m_LeftArm, 0.3f, 0.5f, 0.8f);
			Make.Box(Trap.m_RightArm, 0.3f, 0.5f, 0.8f);
			Trap.m_CloseAnimation = Make.Curve(0, 0, 0.2f, 1);
			Trap.m_OpenAnimation = Make.Curve(0, 1, 0.3f, 0);
			// Setting the minimum equal to the maximum gives fixed open and close times rather
			// than a range.
			Trap.m_MinOpenTime = Trap.m_MaxOpenTime = 1.5f;
			Trap.m_MinCloseTime = Trap.m_MaxCloseTime = 0.5f;
			Trap.m_DeathAngle = 45;
			Sound(Tile, "Trap_Snap");
		}

		private static void Gate(GameObject Tile)
		{
			cGateBehaviour Gate = Tile.AddComponent<cGateBehaviour>();
			Gate.m_LeftGate = Make.Node("LeftGate", Tile);
			Gate.m_RightGate = Make.Node("RightGate", Tile);
			Make.Box(Gate.m_LeftGate, 0.9f, 1, 0.3f).center = new Vector3(0, 0.5f, 0);
			Make.Box(Gate.m_RightGate, 0.9f, 1, 0.3f).center = new Vector3(0, 0.5f, 0);
			Gate.m_CloseAnimation = Make.Curve(0, 0, 0.3f, 1);
			// Both gate curves rise from 0 to 1 over 0.3 seconds.
			Gate.m_OpenAnimation = Make.Curve(0, 0, 0.3f, 1);
			Gate.m_OpenTime = 1.5f;
			Gate.m_CloseTime = 1.0f;
			Sound(Tile, "Gate_Slam");
		}

		private static void Hammer(GameObject Tile)
		{
			cHammerGroundBehaviour Ground = Tile.AddComponent<cHammerGroundBehaviour>();
			Ground.m_TriggerTime = 0.4f;
			GameObject Hammer = Make.Node("Hammer", Tile);
			Ground.m_Hammer = Hammer.AddComponent<cDroppingHazardBehaviour>();
			Ground.m_Hammer.m_DropHeight = 4;
			Ground.m_Hammer.m_Falling = Make.Curve(0, 1, 0.3f, 0);
			// The 2-wide box spans the two lanes an 'H' covers.
			Make.Box(Hammer, 2, 0.8f, 0.8f).center = new Vector3(0, 0.4f, 0);
		}

		private static void Blade(GameObject Tile)
		{
			cBladeBehaviour Blade = Tile.AddComponent<cBladeBehaviour>();
			Blade.m_Blade = Make.Node("BladeEdge", Tile);
			// Raising the centre by 0.5 puts the unit-high box on the ground.
			Make.Box(Blade.m_Blade, 0.3f, 1, 0.6f).center = new Vector3(0, 0.5f, 0);
			// The blade swings out across the lanes to the right and back every two seconds.
			Blade.m_MovementX = Make.Curve(0, -1, 1, 5, 2, -1);
			Blade.m_MovementZ = Make.Curve(0, 0, 2, 0);
			Blade.m_FacingDirection = cBladeBehaviour.eFacingDirection.DIRECITON_RIGHT;
			Sound(Tile, "Blade_Swing");
		}

		/// <summary>
		/// This is the only state kept between cells; Shooter sets it and the 'R' case reads it.
		/// </summary>
		private static cProjectileBehaviour ms_Shooter;

		private static void Shooter(GameObject Tile, cProjectileBehaviour.eProjectileTypes Type)
		{
			cProjectileBehaviour Shooter = Tile.AddComponent<cProjectileBehaviour>();
			Shooter.m_Hole = Make.Node("Hole", Tile);
			Shooter.m_ProjectileType = Type;
			// Each shooter is set to fire at speed 8, waiting 0.4 seconds between shots, 1 second
			// between rounds and 0.5 seconds before its first shot.
			Shooter.m_ProjectileSpeed = 8;
			Shooter.m_FiringPattern = "X X";
			Shooter.m_TimeBetweenShots = 0.4f;
			Shooter.m_TimeBetweenRounds = 1.0f;
			Shooter.m_InitialDelay = 0.5f;
			Sound(Tile, "Shot");
			// Its receiver is the 'R' further right on the same row.
			ms_Shooter = Shooter;
		}

		private static void Train(GameObject Tile)
		{
			cTrainTrackBehaviour Track = Tile.AddComponent<cTrainTrackBehaviour>();
			GameObject Pivot = Make.Node("TrainPivot", Tile);
			// The train starts 12 units to one side on its pivot and is turned 90 degrees about Y.
			Track.m_TrainObject = Make.Node("Train", Pivot, -12, 0, 0);
			Track.m_TrainObject.transform.localEulerAngles = new Vector3(0, 90, 0);
			cTrain Train = Track.m_TrainObject.AddComponent<cTrain>();
			// Setting the minimum equal to the maximum fixes the speed at 12, the number of carts
			// at two and the gap between trains at 1.5 seconds.
			Train.m_MinSpeed = Train.m_MaxSpeed = 12;
			Train.m_MinCarts = Train.m_MaxCarts = 2;
			Track.m_TimeBetweenTrainsMin = Track.m_TimeBetweenTrainsMax = 1.5f;

			// The post stands 4.5 units left of the track tile and half a row forward; for the
			// centre lane 'T' in "Rails" that is just past the leftmost lane.
			GameObject Post = Make.Node("SignalPost", Tile, -4.5f, 0, 0.5f);
			GameObject Light = Make.Node("Signal", Post, 0, 1, 0);
			cTrainTrackSignalBehaviour Signal = Light.AddComponent<cTrainTrackSignalBehaviour>();
			Signal.m_Renderer = Make.Renderer(Light);
			Signal.m_GreenMaterial = Make.Material("SignalGreen");
			Signal.m_RedMaterial = Make.Material("SignalRed");
			Signal.m_GreeenTemplates = new List<GameObject> { Make.Prefab("GreenGlow") };
			Signal.m_RedTemplates = new List<GameObject> { Make.Prefab("RedGlow") };
			Sound(Light, "Signal_Bell");
			Track.m_Signals = new List<GameObject> { Post };
		}

		private static void Broken(GameObject Tile)
		{
			cBrokenTileBehaviour Broken = Tile.AddComponent<cBrokenTileBehaviour>();
			// The child names "BrokenMesh" and "GroundMesh" match the names Scene puts in the
			// object manager's m_GroundMeshNames.
			Broken.m_BrokenObject = Make.Node("BrokenMesh", Tile);
			Make.Renderer(Broken.m_BrokenObject);
			Broken.m_UnbrokenObject = Make.Node("GroundMesh", Tile);
			Broken.m_LandingShake = Make.Curve(0, 0, 0.25f, 0.05f, 0.5f, 0);
			// The falling curve drops from 0 to -3 over half a second.
			Broken.m_Falling = Make.Curve(0, 0, 0.5f, -3);
		}

		private static void Platform(GameObject Tile)
		{
			cMovingPlatformBehaviour Platform = Tile.AddComponent<cMovingPlatformBehaviour>();
			Platform.m_Object = Make.Node("Platform", Tile);
			Platform.m_Collider = Make.Box(Platform.m_Object, 1, 1, 1, false);
			// The nodes sit three units either side of the tile, which is always at X 0, so the
			// platform bounces between lanes -3 and 3.
			Platform.m_Nodes = new List<GameObject> { Make.Node("Node0", Tile, -3, 0, 0), Make.Node("Node1", Tile, 3, 0, 0) };
			Platform.m_MovementType = cMovingObjectBehaviour.eMovementType.MOVEMENT_TYPE_BOUNCE;
			Platform.m_Speed = 1.5f;
		}

		private static void Boulder(GameObject Tile)
		{
			cMovingBoulderBehaviour Boulder = Tile.AddComponent<cMovingBoulderBehaviour>();
			Boulder.m_Object = Make.Node("BoulderBody", Tile);
			Boulder.m_Boulder = Make.Node("Rock", Boulder.m_Object);
			Boulder.m_Collider = Boulder.m_Object.AddComponent<SphereCollider>();
			Boulder.m_Collider.isTrigger = true;
			Boulder.m_Collider.radius = 0.4f;
			Boulder.m_Collider.center = new Vector3(0, 0.45f, 0);
			// The nodes sit four units either side of the tile; for the centre-lane 'O' in
			// "Boulders" the boulder bounces across all nine lanes.
			Boulder.m_Nodes = new List<GameObject> { Make.Node("Node0", Tile, -4, 0, 0), Make.Node("Node1", Tile, 4, 0, 0) };
			Boulder.m_MovementType = cMovingObjectBehaviour.eMovementType.MOVEMENT_TYPE_BOUNCE;
			Boulder.m_Speed = 3;
		}
	}
}
