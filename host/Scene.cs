/*
 * Builds the whole game scene in code through one call to Build. Build sets the screen size and
 * physics layers, then creates each manager as an inactive root object and fills in its components
 * and tuning fields. Only at the end does it switch every root on, in the order the roots were
 * created. Silent clips are registered under the sound paths the game loads, and private helpers
 * assemble the object pools, the player controller, the character templates and the game camera.
 * Set prefabs and screens come from SceneSets.Build and SceneUI.Build, which receive managers that
 * have already been added.
 */
using System;
using System.Collections.Generic;
using ElneRex;
using ElneRex.FFSocial;
using ElneRex.RemoteData;
using ElneRex.SaveData;
using ElneRex.Store;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The scene the game runs in, as the engine would load it: the managers (each on an object
	/// that wakes in the order the game needs), the cameras, the player characters, the object
	/// pools and, through SceneUI and SceneSets, the screens and the track's set prefabs.
	/// </summary>
	public static class Scene
	{
		// Characters in the order of src/Resources/CharacterIDs.xml: a free default, store
		// characters, a special one and the random placeholder.
		private static readonly string[] ms_StoreCharacters = { "Clara", "Wizard", "Ninja" };
		/// <summary>
		/// Parallel to ms_StoreCharacters: entry i is the store item that unlocks character i, so
		/// both arrays must keep the same length and order.
		/// </summary>
		private static readonly string[] ms_StoreKeys = { FatStore.CHARACTER_CLARA_ITEM_ID, FatStore.CHARACTER_WIZARD_ITEM_ID, FatStore.CHARACTER_NINJA_ITEM_ID };

		public static void Build()
		{
			Screen.SetResolution(1080, 1920, true);
			// Game objects touch only on the physics layer: the player, coins and hazards.
			int PhysicsLayer = LayerMask.NameToLayer("Physics");
			// Only pairs that include the Physics layer are switched off here; pairs between two
			// other layers keep whatever collision setting they already had.
			for (int Layer = 0; Layer < 32; ++Layer)
			{
				if (Layer != PhysicsLayer)
				{
					Physics.IgnoreLayerCollision(PhysicsLayer, Layer);
				}
			}
			// Every root goes into this list while inactive, so nothing wakes before the loop at
			// the end of Build.
			List<GameObject> Managers = new List<GameObject>();

			GameObject Store = Manager("Store", Managers);
			Store.AddComponent<cFatStoreManager>();
			Store.AddComponent<cRestorePurchases>();

			GameObject SaveData = Manager("SaveData", Managers);
			SaveData.AddComponent<cSaveDataComponent_Player>();
			// The purchases component is set to eight save slots before cSaveDataManager is added
			// after it.
			SaveData.AddComponent<cSaveDataComponent_Purchases>().m_SaveSlots = 8;
			SaveData.AddComponent<cSaveDataManager>();
			SaveData.AddComponent<cFreeGiftManager>();

			GameObject RemoteData = Manager("RemoteData", Managers);
			cRemoteVariables Variables = RemoteData.AddComponent<cRemoteVariables>();
			Variables.m_RemoteDataCRCName = "Tuning";
			Variables.m_RunsBetweenVideoAdPreWatch = 2;
			Variables.m_RunsBetweenVideoAdPostWatch = 3;
			Variables.m_RunsBetweenLoanCharacter = 3;
			Variables.m_RunsBetweenSuggestedPurchase = 2;
			Variables.m_GatchaPrice = 100;
			Variables.m_LoanPurchaseReward = 50;
			Variables.m_CoinSpawnProbability = 1.0f;
			Variables.m_CoinsPerSet = 3;
			Variables.m_PotogoldSpawnProbabiity = 0.1f;
			Variables.m_PotogoldValue = 10;
			cRemoteDataManager RemoteManager = RemoteData.AddComponent<cRemoteDataManager>();
			// If GAME_REMOTE_DATA is not set, the address falls back to an empty string rather
			// than null.
			RemoteManager.m_RemoteDataAddress = Environment.GetEnvironmentVariable("GAME_REMOTE_DATA") ?? "";
			// The names listed here are the remote data sets fetched; "Tuning" matches
			// m_RemoteDataCRCName set on the variables above.
			RemoteManager.m_RemoteDataNames = new List<string> { "Tuning", "Message" };

			GameObject Social = Manager("Social", Managers);
			Social.AddComponent<cGooglePlayAgent>();
			Social.AddComponent<cSocialPlayerManager>();

			GameObject Analytics = Manager("Analytics", Managers);
			Analytics.AddComponent<cAnalyticsManager>().m_Interface = Analytics.AddComponent<AnalyticsInterface>();
			Analytics.AddComponent<cAchievements>();

			// Silent clips stand in for the game's sounds.
			string[] Sounds = { "Character/Indy_Death", "Character/Indy_Impact", "Character/Indy_Splash", "Character/Indy_Jump", "Coin_Collect",
				"Water_Impact", "Floor_Crack", "Floor_Break", "Lava_Impact", "Stone_Impact", "Coin_Shower", "POL-pyramid-sands-stinger",
				"SlotMachine_Pull", "SlotMachine_Stop03" };
			foreach (string Sound in Sounds)
			{
				// The clip name is the part after the first slash: "Character/Indy_Jump" gives
				// "Indy_Jump", and "Coin_Collect" has no slash, so IndexOf gives -1, the substring
				// starts at 0 and the whole name is kept.
				Resources.Register("Audio/Sounds/" + Sound, Clip(Sound.Substring(Sound.IndexOf('/') + 1), 0.5f));
			}
			Resources.Register("Audio/Ambient/Temple_Ambient_Loop", Clip("Temple_Ambient_Loop", 30));
			GameObject Audio = Manager("Audio", Managers);
			Audio.AddComponent<cAudioManager>();
			GameObject Music = Make.Node("Music", Audio);
			AudioSource MusicSource = Music.AddComponent<AudioSource>();
			MusicSource.clip = Clip("Music", 60);
			MusicSource.loop = true;
			Music.AddComponent<cMusic>();

			Manager("Input", Managers).AddComponent<cInputManager>().m_MinSwipePercentage = 0.1f;

			GameObject Objects = Manager("Objects", Managers);
			// The object manager's templates are built before the Player root, so every pooled
			// template exists by the time anything wakes.
			BuildObjectManager(Objects.AddComponent<cObjectManager>());
			Objects.AddComponent<cMaterialManager>().m_Materials = new List<Material> { Make.Material("GroundDefault", "_UV_Offset"), Make.Material("GroundGrass", "_UV_Offset") };

			GameObject Player = Manager("Player", Managers);
			Player.transform.localPosition = new Vector3(0, 0, 0.5f);
			BuildPlayerController(Player);

			GameObject Players = Manager("Players", Managers);
			cPlayerManager PlayerManager = Players.AddComponent<cPlayerManager>();
			PlayerManager.m_PlayerTemplates = BuildCharacters();
			// The default is template 0, which BuildCharacters always makes the free Explorer.
			PlayerManager.m_DefaultPlayer = PlayerManager.m_PlayerTemplates[0];
			Players.AddComponent<cPlayerLoans>().m_LoanedCharacterPlays = 3;

			GameObject Sets = Manager("Sets", Managers);
			SceneSets.Build(Sets.AddComponent<cSetManager>());

			GameObject Camera = Manager("MainCamera", Managers);
			Camera.transform.localPosition = new Vector3(0, 8, -5.5f);
			Camera.AddComponent<Camera>();
			BuildGameCamera(Camera);

			GameObject Game = Manager("Game", Managers);
			Game.AddComponent<cTutorial>();
			cGame TheGame = Game.AddComponent<cGame>();
			TheGame.m_LowFramerate = 30;

			GameObject RateMe = Manager("RateMe", Managers);
			RateMe.AddComponent<cRateMeManager>();
			RateMe.AddComponent<cRateMeRules_BlockRaider>();
			GameObject Notifications = Manager("Notifications", Managers);
			Notifications.AddComponent<cUserNotificationManager>();
			Notifications.AddComponent<cLocalNotificationRules_BlockyRaider>();

			// The 3D UI camera looks at the screens' canvas, one world unit a pixel.
			GameObject UICamera = Manager("UICamera", Managers);
			UICamera.transform.localPosition = new Vector3(0, 0, -10);
			// Screen.height / 2 is integer division: a 1920-pixel-high screen gives 960, so the
			// view spans 1920 units top to bottom, and an odd height drops the half pixel.
			UICamera.AddComponent<Camera>().orthographicSize = Screen.height / 2;
			UICamera.AddComponent<cCharacterSelectCamera>();

			GameObject UI = Manager("UI", Managers);
			cUserInterface Interface = UI.AddComponent<cUserInterface>();
			// The UI gets the main camera and the 3D UI camera built just above, so both must be
			// created before this root.
			Interface.m_Camera = Camera.GetComponent<Camera>();
			Interface.m_3DUICamera = UICamera.GetComponent<Camera>();
			SceneUI.Build(Interface);

			// The roots wake in list order, from Store first to UI last, and every field was
			// filled while they were off, so each component's wake-up code already sees its
			// settings and its references to other managers.
			foreach (GameObject Go in Managers)
			{
				Go.SetActive(true);
			}
		}

		// A root object that stays switched off until the whole scene is in place.
		private static GameObject Manager(string Name, List<GameObject> Managers)
		{
			GameObject Go = Make.Node(Name, null);
			Go.SetActive(false);
			Managers.Add(Go);
			return Go;
		}

		/// <summary>
		/// A silent placeholder clip of the given length in seconds.
		/// </summary>
		public static AudioClip Clip(string Name, float Length = 1.0f)
		{
			// Only the name and length are set; the clip carries no sample data.
			AudioClip Silent = new AudioClip();
			Silent.name = Name;
			Silent.length = Length;
			return Silent;
		}

		private static void BuildPlayerController(GameObject Player)
		{
			cPlayerController Controller = Player.AddComponent<cPlayerController>();
			// At most two taps are queued while a hop is still running.
			Controller.m_QueueTaps = 2;
			// A hop is one unit forward in a fifth of a second, with a small arc.
			Controller.m_Height = Make.Curve(0, 0, 0.1f, 0.5f, 0.2f, 0);
			Controller.m_Movement = Make.Curve(0, 0, 0.2f, 1);
			Controller.m_Scale = Make.Curve(0, 0, 0.1f, 0.2f);
			Controller.m_Rotation = Make.Curve(0, 0, 0.1f, 1);

			GameObject Physics = Make.Node("Physics", Player);
			Physics.AddComponent<cPlayerPhysics>();
			BoxCollider Body = Make.Box(Physics, 0.4f, 0.8f, 0.4f);
			// Raising the centre by 0.4 puts the 0.8-high box on the ground, from 0 to 0.8.
			Body.center = new Vector3(0, 0.4f, 0);

			GameObject Light = Make.Node("Light", Player, 0, 3, 0);
			Light.AddComponent<Light>();
			Controller.m_Light = Light;

			// The death objects are added to m_DeathObjects in this order, so a list index picks
			// the same effect as its position in this array.
			string[] Deaths = { "DeathGeneric", "DeathFireball", "DeathLava", "DeathWater" };
			foreach (string Death in Deaths)
			{
				GameObject DeathObject = Make.Node(Death, Player);
				ParticleSystem Particles = Make.Node("Burst", DeathObject).AddComponent<ParticleSystem>();
				Particles.gameObject.AddComponent<ParticleSystemRenderer>().material = Make.Material(Death);
				// The death object and its Burst child each get their own renderer with a material
				// named after the death.
				DeathObject.AddComponent<ParticleSystemRenderer>().material = Make.Material(Death);
				DeathObject.AddComponent<cPlayerDeathExplodeEffect>();
				Controller.m_DeathObjects.Add(DeathObject);
			}

			// The murderer drops from the sky onto a player left behind by the camera.
			GameObject Murderer = Make.Prefab("Murderer");
			cDroppingHazardBehaviour Drop = Murderer.AddComponent<cDroppingHazardBehaviour>();
			Drop.m_AttachToPlayer = true;
			Drop.m_DropHeight = 10;
			Drop.m_Falling = Make.Curve(0, 1, 1, 0);
			// The unit box is the murderer's only collider.
			Make.Box(Murderer, 1, 1, 1);
			Controller.m_MurdererTemplate = Murderer;
		}

		private static List<GameObject> BuildCharacters()
		{
			List<GameObject> Templates = new List<GameObject>();

			// Templates fill in a fixed order: 0 Explorer, 1 Clara, 2 Wizard, 3 Ninja, 4 Luna, 5
			// Random; the hard-coded indices below rely on it.
			cPlayer Explorer = Character("Explorer", Templates);
			Explorer.m_Free = true;
			Explorer.m_PlayerEffectTemplate = Effect("ExplorerTrail", true);
			Explorer.m_UIEffectTemplate = Effect("ExplorerSparkle", false);

			for (int i = 0; i < ms_StoreCharacters.Length; ++i)
			{
				cPlayer StoreCharacter = Character(ms_StoreCharacters[i], Templates);
				// ms_StoreKeys[i] pairs with ms_StoreCharacters[i], and every store character gets
				// the same purchase bonus of 100.
				StoreCharacter.m_UnlockKey = ms_StoreKeys[i];
				StoreCharacter.m_PurchaseBonus = 100;
			}
			// One character gives pots of gold, one brings its own screen and camera effects.
			Templates[3].GetComponent<cPlayer>().m_UnlockPotoGold = true;
			// Index 2 is the Wizard only while "Wizard" stays second in ms_StoreCharacters,
			// because Explorer takes index 0.
			cPlayer Wizard = Templates[2].GetComponent<cPlayer>();
			Wizard.m_ScreenEffectTemplate = Make.Prefab("WizardScreenEffect", true);
			Wizard.m_VignetteDarken = true;
			Wizard.m_BloomDisco = true;
			Wizard.m_GroundMaterial = cMaterialManager.eMaterials.GROUND_GRASS;

			cPlayer Luna = Character("Luna", Templates);
			Luna.m_UnlockKey = FatStore.CHARACTER_LUNA_ITEM_ID;
			Luna.m_SpecialCharacter = true;
			Luna.m_PurchaseBonus = 500;

			// The random placeholder is added last and, like the Explorer, is free.
			cPlayer Random = Character("Random", Templates);
			Random.m_RandomCharacter = true;
			Random.m_Free = true;
			return Templates;
		}

		// A character prefab: the cPlayer root and its model, child 0, with the collider.
		private static cPlayer Character(string Name, List<GameObject> Templates)
		{
			GameObject Root = Make.Prefab("Player" + Name);
			cPlayer Character = Root.AddComponent<cPlayer>();
			Character.m_PlayerName = Name;
			// Every character gets the same primary and secondary colours.
			Character.m_PrimaryColor = new Color(0.8f, 0.6f, 0.2f, 1);
			Character.m_SecondaryColor = new Color(0.3f, 0.2f, 0.1f, 1);
			GameObject Model = Make.Node(Name + "Model", Root);
			Model.AddComponent<BoxCollider>();
			Make.Renderer(Model, 2);
			Templates.Add(Root);
			return Character;
		}

		// A character effect: a trail with particles in the game, particles in the menus.
		private static GameObject Effect(string Name, bool bTrail)
		{
			// The particles always come first; the trail is added only for the in-game effect.
			GameObject Root = Make.Prefab(Name);
			Make.Node("Particles", Root).AddComponent<ParticleSystem>();
			if (bTrail)
			{
				Make.Node("Trail", Root).AddComponent<TrailRenderer>();
			}
			return Root;
		}

		private static void BuildGameCamera(GameObject Camera)
		{
			cGameCamera GameCamera = Camera.AddComponent<cGameCamera>();
			GameCamera.m_MidDistance = 4;
			GameCamera.m_DeadDistance = 3;
			GameCamera.m_LeftDistance = -2;
			GameCamera.m_RightDistance = 2;
			GameCamera.m_LeftRightLerp = 2;
			GameCamera.m_IdleSpeed = 0.4f;
			GameCamera.m_DeathAnim = Make.Curve(0, 1, 1, 0);
			// The post effects, in the order of cPlayer's camera effect flags.
			string[] Effects = { "VignetteDarken", "VignetteVHS", "VignetteDoubleVision", "VignetteAlien", "BloomLuna", "BloomAsh", "BloomDisco",
				"VortexDrunkDistort", "Fishbowl", "SepiaStandard", "ContrastCorrupted", "ScreenRainbow", "ScreenRed", "ScreenSteam", "ScreenGreen",
				"ScreenBlue", "ScreenGinger", "BlurDrunk", "NoiseScratchesVHS", "Underwater", "GrayscaleDeath" };
			// One PostEffect component is added to the camera for each name, so m_Effects holds 21
			// entries whose indices follow the Effects array.
			GameCamera.m_Effects = new List<MonoBehaviour>();
			foreach (string Effect in Effects)
			{
				PostEffect Post = Camera.AddComponent<PostEffect>();
				Post.m_Effect = Effect;
				GameCamera.m_Effects.Add(Post);
			}
		}

		private static void BuildObjectManager(cObjectManager Objects)
		{
			// The enum casts below index this array, so its order must match the numbering of
			// cObjectManager.eObjectTypes.
			string[] Pooled = { "MineCartEmpty", "MineCartGold", "MineCartMan", "FireBall", "Arrow", "DeathBeam", "Potogold" };
			Objects.m_ObjectTemplates = new GameObject[Pooled.Length];
			for (int i = 0; i < Pooled.Length; ++i)
			{
				GameObject Template = Make.Prefab(Pooled[i]);
				// Every pooled template goes on the Physics layer and gets a 0.8 box, so it
				// collides only with other Physics-layer objects.
				Template.layer = LayerMask.NameToLayer("Physics");
				Make.Box(Template, 0.8f, 0.8f, 0.8f);
				Objects.m_ObjectTemplates[i] = Template;
			}
			Objects.m_ObjectTemplates[(int)cObjectManager.eObjectTypes.OBJECT_TYPE_FIRE_BALL].AddComponent<cProjectile>();
			Objects.m_ObjectTemplates[(int)cObjectManager.eObjectTypes.OBJECT_TYPE_ARROW].AddComponent<cProjectile>();
			// The pot of gold shares the "Coin" tag with the coins placed in sets.
			Objects.m_ObjectTemplates[(int)cObjectManager.eObjectTypes.OBJECT_TYPE_POTOGOLD].tag = "Coin";

			// Friend markers: an avatar picture, a name and a burst of particles.
			GameObject Beam = Objects.m_ObjectTemplates[(int)cObjectManager.eObjectTypes.OBJECT_TYPE_DEATH_BEAM];
			// DestroyImmediate removes the box Make.Box just gave the death beam at once, so the
			// friend marker built on it has no collider.
			UnityEngine.Object.DestroyImmediate(Beam.GetComponent<BoxCollider>());
			cFriendScore Marker = Beam.AddComponent<cFriendScore>();
			Marker.m_PictureObject = Make.Node("Picture", Beam, 0, 1, 0);
			Make.Renderer(Marker.m_PictureObject, 2);
			Marker.m_NameText = Make.Node("Name", Beam, 0, 2, 0).AddComponent<TextMesh>();
			Marker.m_Particles = Make.Node("Particles", Beam).AddComponent<ParticleSystem>();

			GameObject Gatcha = Make.Prefab("GatchaMachine");
			Gatcha.AddComponent<Animation>().clip = Animation("GatchaPull", 3);
			Make.Node("general_dispenser_imposter", Gatcha);
			GameObject Gift = Make.Prefab("GiftBox");
			Make.Node("general_chest_animated", Gift).AddComponent<Animation>().clip = Animation("ChestOpen", 1.5f);
			Make.Node("PFX_general_chest_particle_system", Gift).AddComponent<ParticleSystem>();
			Make.Node("PFX_general_chest_particle_system_2", Gift).AddComponent<ParticleSystem>();
			// The gatcha machine and gift box sit in a separate template array from the pooled
			// templates above.
			Objects.m_IndividualObjectTemplates = new GameObject[] { Gatcha, Gift };

			Objects.m_CoinCollectEffectTemplate = Make.Prefab("CoinCollectEffect");
			Objects.m_CoinCollectEffectTemplate.AddComponent<ParticleSystem>();
			// These two names match the "GroundMesh" and "BrokenMesh" child objects that SceneSets
			// creates on sets and broken tiles.
			Objects.m_GroundMeshNames = new List<string> { "GroundMesh", "BrokenMesh" };
			// Ten copies are made of each pooled template.
			Objects.m_ObjectCopies = 10;
		}

		private static AnimationClip Animation(string Name, float Length)
		{
			// Like Clip, this gives a named clip of the given length in seconds with no curves.
			AnimationClip Clip = new AnimationClip();
			Clip.name = Name;
			Clip.length = Length;
			return Clip;
		}
	}

	/// <summary>
	/// A placeholder for one of the camera's post effects; the game switches it on and off.
	/// </summary>
	public class PostEffect : MonoBehaviour
	{
		/// <summary>
		/// Holds one of the names from BuildGameCamera's Effects list.
		/// </summary>
		public string m_Effect;
	}
}
