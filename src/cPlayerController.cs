/*
 * Drives the player avatar from touch input through a small state machine (idle, finger down,
 * moving, about to die, dead) and applies the combined output of its behaviours to the transform
 * every frame. A tap or swipe sets a direction. AttemptToMovePlayer then looks up the target set
 * and tile, and starts the jump and movement behaviours. LateUpdate detects when the movement has
 * finished, promotes the next tile to the current one and decides between landing and dying. Extra
 * taps during a move are queued up to m_QueueTaps and replayed on landing. Deaths go through Kill,
 * InstantKill or the two-stage Murder, which update game state, camera, loans, audio, save data
 * and analytics.
 */
using UnityEngine;
using System.Collections.Generic;

public class cPlayerController : cInput 
{
	//Constant Settings
	public int m_QueueTaps = 0;

	public AnimationCurve m_Height;
	public AnimationCurve m_Movement;
	public AnimationCurve m_Scale;
	public AnimationCurve m_Rotation;

	/// <summary>
	/// Instantiated once in Awake and kept hidden until Murder starts.
	/// </summary>
	public GameObject m_MurdererTemplate;
	/// <summary>
	/// Indexed by the tile's death index in Kill; index 0 is also shown by Murder.
	/// </summary>
	public List<GameObject> m_DeathObjects = new List<GameObject>();
	public GameObject m_Light;

	//Dynamic Variables
	List<cPlayerBehaviour> m_Behaviours = new List<cPlayerBehaviour>();

	cPlayer m_Player = null;

	/// <summary>
	/// Ordering of eState matters: IsAlive and OnTapDown compare states with &lt; and &lt;=.
	/// </summary>
	eState m_State = eState.STATE_IDLE;
	eDirection m_Direction = eDirection.DIRECTION_BACKWARDS;

	List<eDirection> m_QueuedDirections = new List<eDirection>();

	/// <summary>
	/// Slot 0 is the tile the player stands on, slot 1 the tile the current move will land on; on
	/// landing slot 1 shifts into slot 0.
	/// </summary>
	cTile[] m_CurrentTiles = new cTile[2];

	GameObject m_Murderer = null;
	cDroppingHazardBehaviour m_MurderingBehaviour = null;
    bool m_bStartedMurder = false;

	float m_fDistanceMoved = 0.0f;
	bool m_bSwiped = false;

	cSet m_CurrentSet = null;

    /// <summary>
    /// Set containing the move target; becomes m_CurrentSet when the move finishes.
    /// </summary>
    cSet m_NextSet = null;

    string m_SetName;

	GameObject m_AttachToObject = null;
	/// <summary>
	/// World position of the attached object at the moment of attaching; ApplyMovement adds how far
	/// the object has travelled since.
	/// </summary>
	Vector3 m_AttachToObjectOffset = Vector3.zero;
	bool m_bAllowLeavingAttachedObject = false;

    float m_fLightHeight = 0.0f;

    //Public Functions

	//Static instance
	private static cPlayerController ms_Instance = null;
	public static cPlayerController GetInstance()
	{
		return ms_Instance;
	}

    void Awake()
    {
        // The four behaviours are created in this order and combined by ApplyMovement, ApplyScale
        // and ApplyRotation; jump and movement take the spawn position as their base.
        base.Awake();

        //Set instance
        ms_Instance = this;

        //Add the behaviours
        AddBehaviour(new cPlayerBehaviourPress(m_Scale));
		AddBehaviour(new cPlayerBehaviourTurn(m_Rotation));
		AddBehaviour(new cPlayerBehaviourJump(m_Height, transform.position));
		AddBehaviour(new cPlayerBehaviourMovement(m_Movement, transform.position));

		//Set up the initial state
		m_State = eState.STATE_IDLE;

		//Default the tiles
		for(int TileIndex = 0; TileIndex < 2; ++TileIndex)
		{
			m_CurrentTiles [TileIndex] = null;
		}

		//Hide all the death objects
		for(int FeatureIndex = 0; FeatureIndex < m_DeathObjects.Count; ++FeatureIndex)
		{
			m_DeathObjects[FeatureIndex].SetActive(false);
		}

		//Create the murderer
		m_Murderer = GameObject.Instantiate<GameObject>(m_MurdererTemplate);
		m_Murderer.SetActive(false);
		m_MurderingBehaviour = m_Murderer.GetComponent<cDroppingHazardBehaviour>();

        //Save light height
        m_fLightHeight = m_Light.transform.localPosition[1];
    }

    void OnDestroy()
	{
		base.OnDestroy ();

		//Remove instance
		ms_Instance = null;
	}

	/// <summary>
	/// Returns the player to a fresh idle state at its current behaviour start. Behaviours are
	/// reset before the Apply calls so the transform reflects their reset values.
	/// ApplyMovement(false) keeps the jump back to the start from counting as distance or score.
	/// The current set and tile are recalculated only after the transform is updated.
	/// </summary>
	public void Reset()
	{
		//Reset the player
		if(m_Player != null)
		{
			m_Player.Reset();
		}

        //Reset the behaviours
        for (int BehaviourIndex = 0; BehaviourIndex < m_Behaviours.Count; ++BehaviourIndex)
        {
            m_Behaviours[BehaviourIndex].Reset();
        }

		//Hide all the death objects
		for(int FeatureIndex = 0; FeatureIndex < m_DeathObjects.Count; ++FeatureIndex)
		{
			m_DeathObjects[FeatureIndex].SetActive(false);
		}

		//Reset the vars
		m_State = eState.STATE_IDLE;
		m_Direction = eDirection.DIRECTION_BACKWARDS;
		m_fDistanceMoved = 0.0f;
		m_QueuedDirections.Clear();

		m_AttachToObject = null;
		m_bAllowLeavingAttachedObject = false;

		m_Murderer.SetActive(false);
        m_bStartedMurder = false;

		//Update body transforms
		ApplyMovement(false);
		ApplyScale();
		ApplyRotation();

		CalculateCurrentSetAndTile();
	}

    /// <summary>
    /// Behaviours advance and the transform is rebuilt every frame, even while paused; only state
    /// transitions are skipped during a pause.
    /// </summary>
    void LateUpdate()
	{		
		//Update the behaviours
		for(int BehaviourIndex = 0; BehaviourIndex < m_Behaviours.Count; ++BehaviourIndex)
        {
            m_Behaviours[BehaviourIndex].Update();
        }

        //Update the body transforms
		ApplyScale();
		ApplyRotation();
		ApplyMovement();

		//Skip state handling if paused
		if(cGame.IsPaused() == false)
		{
			bool bAboutToDie = false;

			//Check for actions depending on the state
			switch(m_State)
			{
                case eState.STATE_MOVING:
				{
					// On landing the target tile becomes the current tile, and the old current
					// tile is kept for OnLand's hazard tracking.
					if(GetBehaviour<cPlayerBehaviourMovement>().IsDone() == true)
					{
						m_State = eState.STATE_IDLE;

                        m_CurrentSet = m_NextSet;
                        m_NextSet = null;

						cTile PreviousTile = m_CurrentTiles[0];

                        m_CurrentTiles[0] = m_CurrentTiles[1];
                        m_CurrentTiles[1] = null;

                        if (m_CurrentTiles[0] != null)
                        {
                            GetBehaviour<cPlayerBehaviourMovement>().OnPlayerLand(m_CurrentTiles[0]);

                            // Both the movement behaviour and the tile are told about the landing
                            // before the death check, because the death check asks the tile
                            // itself.
                            m_CurrentTiles[0].OnPlayerLand();
                        }

                        // A null tile counts as death (see ShouldDieOnLand), so landing outside
                        // any tile kills the player.
                        bAboutToDie = ShouldDieOnLand(m_CurrentTiles[0]);

						cSetManager.GetInstance().OnPlayerLand(transform.position, bAboutToDie);

						cTutorial.GetInstance().OnPlayerMove(transform.position.x);

						if(bAboutToDie == true)
						{
							Kill(m_CurrentTiles[0]);
						}
						else
						{
                            //Handle the tile working out things
							OnLand(PreviousTile);

							//Check for queued actions
							if(m_QueuedDirections.Count > 0)
							{
								// Chains the next queued move in the same frame as the landing, so
								// queued taps flow without an idle frame.
								StartQueuedMovement();
							}
						}
					}
	
					break;	
				}

				case eState.STATE_IDLE:
				{
					// bAboutToDie is set only in the moving case, so in this case it is always
					// false and the check does not stop queued movement.
					if(bAboutToDie == false)
					{
						//Check for queued actions
						if(m_QueuedDirections.Count > 0)
						{
							StartQueuedMovement();
						}
					}

                    break;
				}

				case eState.STATE_DEAD:
				{
					break;
				}
			}
		}
	}

	public cPlayer GetPlayer()
	{
		return m_Player;
	}

	/// <summary>
	/// A null argument is ignored. Otherwise the previous character is hidden, not destroyed, and
	/// the new one is parented at this controller's origin with no rotation.
	/// </summary>
	public void SetPlayer(GameObject Player)
	{
		if(Player != null)
		{
			//Hide the old character
			if(m_Player != null)
			{
				m_Player.gameObject.SetActive(false);
			}

			//Attach the new character
			Player.transform.SetParent(transform);
			Player.transform.localPosition = Vector3.zero;
			Player.transform.localEulerAngles = Vector3.zero;
			Player.SetActive(true);
            
            m_Player = Player.GetComponent<cPlayer>();
			m_Player.Reset();

            //see if loans are enabled
            if (cGame.m_EnableLoansAndEffects)
            { 
			    //Set the light on the character too
			    Light CurrentLight = m_Light.GetComponent<Light>();
			    CurrentLight.color = m_Player.m_LightColour;
			    CurrentLight.intensity = m_Player.m_LightIntensity;
			    CurrentLight.range = m_Player.m_LightRange;
            }
		}
	}

	/// <summary>
	/// While alive, a coin-tagged collider is collected. Any other collider is given to the current
	/// set, which returns the tile that was hit, and a non-null tile kills the player. While about
	/// to die, only a collision accepted by the murderer finishes the Murder sequence.
	/// </summary>
	public void OnCollision(Collider other)
	{
		if(IsAlive() == true)
		{
			//Check for a coin
			if(other.gameObject.tag == "Coin")
			{
				CollectCoin( other.gameObject);
			}
			else if(m_CurrentSet != null)
			{
                //Take the collision and tell the current set about it
                cTile HitTile = m_CurrentSet.OnCollision(other.gameObject);

                if (HitTile != null)
                {
                    Kill(HitTile);
                }
            }
		}
		else if(m_State == eState.STATE_ABOUT_TO_DIE && m_MurderingBehaviour.OnCollision(other.gameObject) == true)
		{
			//Player is dying
			Murder();
		}
	}

	public bool IsAlive()
	{
		// True for IDLE, DOWN and MOVING, because they are declared before STATE_ABOUT_TO_DIE.
		return m_State < eState.STATE_ABOUT_TO_DIE;
	}

	public bool IsDead()
	{
		return m_State == eState.STATE_DEAD;
	}

	//Inherited functions
	public override void OnTapDown()
	{
		// CanMove is called without the next-tile check, so for a forward tap this only tests
		// whether the player may leave an attached object.
		if(cGame.GetInstance().GetState() == eGameState.STATE_PLAYING && CanMove(eDirection.DIRECTION_FORWARDS, false) == true)
		{
			// A fresh tap starts the press; a tap during a press or move is queued instead, up to
			// m_QueueTaps entries.
			if(m_State == eState.STATE_IDLE && m_QueuedDirections.Count == 0)
			{
				GetBehaviour<cPlayerBehaviourPress>().Start();

				//Update the state
				m_State = eState.STATE_DOWN;

				m_bSwiped = false;
			}
			else if(m_State <= eState.STATE_MOVING && m_QueuedDirections.Count < m_QueueTaps)
			{
				m_QueuedDirections.Add(eDirection.DIRECTION_FORWARDS);
			}
		}
	}

	public override void OnTapUp()
	{
		if(m_State == eState.STATE_DOWN)
		{
			GetBehaviour<cPlayerBehaviourPress>().Stop();

			// If no swipe happened while the finger was down, the move defaults to forwards; a
			// swipe has already set m_Direction and started the turn.
			if(m_bSwiped == false)
			{
				//If we've not swiped then default to going forwards
				m_Direction = eDirection.DIRECTION_FORWARDS;

				GetBehaviour<cPlayerBehaviourTurn>().Start(m_Direction);
			}

			//Attempt to move Player
			AttemptToMovePlayer(m_Direction);
		}
	}

	public override void OnCancelTap()
    {
        if (m_State == eState.STATE_DOWN)
        {
            GetBehaviour<cPlayerBehaviourPress>().Stop();

            m_State = eState.STATE_IDLE;
        }
    }

    public override void OnLeftSwipe()
	{
		HandleSwipe(eDirection.DIRECTION_LEFT);
	}

	public override void OnRightSwipe()
	{
		HandleSwipe(eDirection.DIRECTION_RIGHT);
	}

	public override void OnUpSwipe()
	{
		HandleSwipe(eDirection.DIRECTION_FORWARDS);
	}

	public override void OnDownSwipe()
	{
		HandleSwipe(eDirection.DIRECTION_BACKWARDS);
	}

	private void HandleSwipe(eDirection Direction)
	{
		// A swipe while held only changes the pending direction. Otherwise it overwrites the last
		// queued tap, so the queue [FORWARDS] becomes [LEFT] after a left swipe. With an empty
		// queue the swipe does nothing.
		if(m_State == eState.STATE_DOWN)
		{
			//Swipe in real time
			m_bSwiped = true;
			m_Direction = Direction;

			GetBehaviour<cPlayerBehaviourTurn>().Start(m_Direction);
		}
        else if (m_QueuedDirections.Count > 0)
        {
            m_QueuedDirections[m_QueuedDirections.Count - 1] = Direction;
        }
	}

	public bool ShouldDieOnLand(cTile Tile)
	{
		if(Tile != null)
		{
			return Tile.ShouldDieOnLand();
		}

		// No tile under the player means a fall, so a null tile always kills.
		return true;
	}

	/// <summary>
	/// Starts the run with a forced forward move, bypassing the tap and release cycle.
	/// </summary>
	public void Play()
	{
		//Let the player know the game has started
		m_Player.OnPlay();

		GetBehaviour<cPlayerBehaviourPress>().Stop();

		//Face forwards
		m_Direction = eDirection.DIRECTION_FORWARDS;
		GetBehaviour<cPlayerBehaviourTurn>().Start(m_Direction);

		//Attempt to move Player
		AttemptToMovePlayer(m_Direction);
	}

	/// <summary>
	/// Death from a tile, or from no tile (a fall). A null tile leaves DeathIndex at -1, so no
	/// death object is shown, and keeps the default sound and the "Chasm" cause. Movement is paused
	/// only when the killing tile is the one being stood on; a collision with another tile lets the
	/// current move continue visually.
	/// </summary>
	public void Kill(cTile Tile)
	{
		cAudioManager.eSound DeathSound = cAudioManager.eSound.PLAYER_DEATH;

		int DeathIndex = -1;

		if(Tile != null)
		{
			DeathIndex = Tile.GetDeathIndex();

            DeathSound = Tile.GetDeathSound();
		}

		if(Tile == m_CurrentTiles[0])
		{
			GetBehaviour<cPlayerBehaviourMovement>().Pause(true);
		}

        if (m_Player != null)
        {
		    m_Player.OnDeath();

		    // An out-of-range death index, including -1, shows no death object.
		    if(DeathIndex >= 0 && DeathIndex < m_DeathObjects.Count)
		    {
			    m_DeathObjects[DeathIndex].SetActive(true);
		    }
        }

		m_State = eState.STATE_DEAD;

		m_QueuedDirections.Clear();

		cGame.GetInstance().SetState(eGameState.STATE_DYING);

		cGameCamera.GetInstance().OnPlayerDeath();

        cPlayerLoans.GetInstance().OnPlayerDeath();

        cAudioManager.GetInstance().TryPlaySound(DeathSound);

        string causeOfDeath = "Chasm";

        double runLength = cUtils.GetTotalSeconds() - cGame.GetInstance().GetRunStartTime();

        if (Tile != null)
        {
            causeOfDeath = Tile.GetTileType().ToString();

            // Death indices 1 and 3 are counted as fireball and water deaths, which takes
            // precedence over the tile type counters below.
            if (DeathIndex == 1)
            {
                cSaveDataComponent_Player.GetInstance().GetSaveData().IncrementFireballDeaths();
            }
            else if (DeathIndex == 3)
            {
                cSaveDataComponent_Player.GetInstance().GetSaveData().IncrementWaterDeaths();
            }
            else switch (Tile.GetTileType())
            {
                case cTile.eTileTypes.TILE_TYPE_BLADE:
                    cSaveDataComponent_Player.GetInstance().GetSaveData().IncrementBladeDeaths();
                    break;
                case cTile.eTileTypes.TILE_TYPE_TRAIN_TRACK:
                    cSaveDataComponent_Player.GetInstance().GetSaveData().IncrementTrainDeaths();
                    break;
            }
        }

        cAnalyticsManager.GetInstance().PlayerDied(m_Player.m_PlayerName, cGame.GetInstance().GetScore(), ElneRex.FFSocial.cNativeSocial.Agent.IsLoggedIn(), cSaveDataComponent_Player.GetInstance().GetSaveData().GetSoundEnabled(), causeOfDeath, m_SetName, cGame.GetInstance().GetCoinsCollected(), runLength);
    }

    /// <summary>
    /// Kills immediately without showing a death object or pausing movement; cause and sound come
    /// from the current tile if there is one.
    /// </summary>
    public void InstantKill()
    {
        m_State = eState.STATE_DEAD;

        cGame.GetInstance().SetState(eGameState.STATE_DYING);

        cGameCamera.GetInstance().OnPlayerDeath();

        cPlayerLoans.GetInstance().OnPlayerDeath();

        m_QueuedDirections.Clear();

        cAudioManager.eSound deathSound = cAudioManager.eSound.PLAYER_DEATH;

        string causeOfDeath = "Chasm";

        double runLength = cUtils.GetTotalSeconds() - cGame.GetInstance().GetRunStartTime();

        //Let the player know they have died
        if (m_Player != null)
        {
            m_Player.OnDeath();
        }

        if (m_CurrentTiles[0] != null)
        {
            causeOfDeath = m_CurrentTiles[0].GetTileType().ToString();

            deathSound = m_CurrentTiles[0].GetDeathSound();
        }

        cAudioManager.GetInstance().TryPlaySound(deathSound);
        cAnalyticsManager.GetInstance().PlayerDied(m_Player.m_PlayerName, cGame.GetInstance().GetScore(), ElneRex.FFSocial.cNativeSocial.Agent.IsLoggedIn(), cSaveDataComponent_Player.GetInstance().GetSaveData().GetSoundEnabled(), causeOfDeath, m_SetName, cGame.GetInstance().GetCoinsCollected(), runLength);
    }

	/// <summary>
	/// Runs in two stages. The first call sets STATE_ABOUT_TO_DIE and drops in the murderer. A
	/// later call, made from OnCollision once the murderer's collision returns true, breaks the
	/// player and finishes the death. m_bStartedMurder records which stage is due and is cleared by
	/// Reset.
	/// </summary>
	public void Murder()
	{
		GetBehaviour<cPlayerBehaviourMovement>().Pause(true);

        m_QueuedDirections.Clear();

		if(m_bStartedMurder == true)
		{
            if (m_Player != null)
            {
			    //Break the player
			    m_DeathObjects[0].SetActive(true);
			    m_Player.OnDeath();
            }

			m_State = eState.STATE_DEAD;

			cGame.GetInstance().SetState(eGameState.STATE_DYING);
			cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.PLAYER_IMPACT);
			cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.STONE_IMPACT);

            double runLength = cUtils.GetTotalSeconds() - cGame.GetInstance().GetRunStartTime();
            cAnalyticsManager.GetInstance().PlayerDied(m_Player.m_PlayerName, cGame.GetInstance().GetScore(), ElneRex.FFSocial.cNativeSocial.Agent.IsLoggedIn(), cSaveDataComponent_Player.GetInstance().GetSaveData().GetSoundEnabled(), "Murder", m_SetName, cGame.GetInstance().GetCoinsCollected(), runLength);
        }
		else
		{
			m_State = eState.STATE_ABOUT_TO_DIE;

			m_Murderer.SetActive(true);
            m_bStartedMurder = true;

            cGameCamera.GetInstance().OnPlayerDeath();

            cPlayerLoans.GetInstance().OnPlayerDeath();

			cInGameScreen.GetInstance().GetComponent<Animator>().SetTrigger("TutorialHandHide");
		}
	}

	/// <summary>
	/// Passing null detaches; the offset then keeps its old value but ApplyMovement ignores it.
	/// </summary>
	public void AttachToObject(GameObject AttachToObject, bool bAllowLeaving)
	{
		m_AttachToObject = AttachToObject;

		if(m_AttachToObject != null)
		{
			m_AttachToObjectOffset = m_AttachToObject.transform.position;
		}

		m_bAllowLeavingAttachedObject = bAllowLeaving;
	}

	/// <summary>
	/// Called when the world is shifted by fOffset along Z. Moving the attach baseline by the same
	/// offset means an attached object shifted equally adds no spurious displacement. The
	/// transforms are reapplied without counting distance, so the score is unchanged.
	/// </summary>
	public void OnPositionReset(float fOffset)
	{
		m_Player.OnPositionReset(fOffset);

		GetBehaviour<cPlayerBehaviourMovement>().OnPositionReset(fOffset);
		m_AttachToObjectOffset.z += fOffset;

		ApplyScale();
		ApplyRotation();
		ApplyMovement(false);
	}

	public Vector3 GetStartPosition()
	{
		return GetBehaviour<cPlayerBehaviourMovement>().GetStartPosition();
	}

	//Private Functions

	private void AttemptToMovePlayer(eDirection Direction)
	{
        //Work out what the set and tile are then pass that to the player for it's behaviours to use
		Vector3 Position = CalculateNextSetAndTile(Direction);

        if (CanMove(Direction))
		{
			//Start movement
			m_State = eState.STATE_MOVING;
			// Detaches before the move starts; movement starts from transform.position, which
			// already includes any displacement from riding the object.
			m_AttachToObject = null;

			//Start the behaviours
            GetBehaviour<cPlayerBehaviourJump>().Start(m_CurrentTiles[1]);
			GetBehaviour<cPlayerBehaviourMovement>().Start(transform.position, Position);

            if (m_CurrentTiles[0] != null)
            {
                // The tile being left is notified only when a move actually starts.
                m_CurrentTiles[0].OnPlayerLeave();
            }

            //Play moving sound
            cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.PLAYER_JUMP);

		}
		else
		{
			//Can't move
			m_State = eState.STATE_IDLE;
		}
	}

	/// <summary>
	/// Position is the sum of all behaviour positions plus the attached object's travel since
	/// attaching. With bApplyDistance, the Z change from the current position is added to the run
	/// distance and score; moving from z 10 to z 11 adds 1, and a backwards move subtracts.
	/// </summary>
	private void ApplyMovement(bool bApplyDistance = true)
	{
		float MoveX = 0.0f;
		float MoveY = 0.0f;
		float MoveZ = 0.0f;

		for(int Index = 0; Index < m_Behaviours.Count; ++Index)
		{
			MoveX += m_Behaviours[Index].GetPositionX();
			MoveY += m_Behaviours[Index].GetPositionY();
			MoveZ += m_Behaviours[Index].GetPositionZ();
		}

		if(m_AttachToObject != null)
		{
			MoveX += m_AttachToObject.transform.position.x - m_AttachToObjectOffset.x;
			MoveY += m_AttachToObject.transform.position.y - m_AttachToObjectOffset.y;
			MoveZ += m_AttachToObject.transform.position.z - m_AttachToObjectOffset.z;
		}

		if(bApplyDistance == true)
		{
			float OldMoveZ = transform.position.z;
			m_fDistanceMoved += MoveZ - OldMoveZ;

			cGame.GetInstance().SetScore(m_fDistanceMoved);
		}

        transform.position = new Vector3(MoveX, MoveY, MoveZ);

        //move the light

        var PlayerLocalPosition = transform.localPosition;

        m_Light.transform.localPosition = new Vector3(PlayerLocalPosition.x, m_fLightHeight, PlayerLocalPosition.z);
    }

	/// <summary>
	/// Behaviour scales multiply starting from 1, so a behaviour returning 1 on an axis leaves that
	/// axis unchanged.
	/// </summary>
	private void ApplyScale()
	{
		float ScaleX = 1.0f;
		float ScaleY = 1.0f;
		float ScaleZ = 1.0f;

		for(int Index = 0; Index < m_Behaviours.Count; ++Index)
		{
			ScaleX *= m_Behaviours[Index].GetScaleX();
			ScaleY *= m_Behaviours[Index].GetScaleY();
			ScaleZ *= m_Behaviours[Index].GetScaleZ();
		}

		transform.localScale = new Vector3(ScaleX, ScaleY, ScaleZ);
	}

	/// <summary>
	/// Behaviour rotations are summed as Euler angles.
	/// </summary>
	private void ApplyRotation()
	{
		float RotationX = 0.0f;
		float RotationY = 0.0f;
		float RotationZ = 0.0f;

		for(int Index = 0; Index < m_Behaviours.Count; ++Index)
		{
			RotationX += m_Behaviours[Index].GetRotationX();
			RotationY += m_Behaviours[Index].GetRotationY();
			RotationZ += m_Behaviours[Index].GetRotationZ();
		}

		transform.localEulerAngles = new Vector3(RotationX, RotationY, RotationZ);
	}

	private Vector3 GetVectorForDirection(eDirection Direction)
	{
		switch(Direction)
		{
			case eDirection.DIRECTION_BACKWARDS:		return Vector3.back;
			case eDirection.DIRECTION_LEFT:				return Vector3.left;
			case eDirection.DIRECTION_RIGHT:			return Vector3.right;
			// DIRECTION_FORWARDS and any other value fall through to forward.
			default:									return Vector3.forward;
		}
	}

	private void StartQueuedMovement()
	{
		// The head of the queue is turned to and attempted, then removed, even if the move turns
		// out to be blocked.
		GetBehaviour<cPlayerBehaviourTurn>().Start(m_QueuedDirections[0]);
		AttemptToMovePlayer(m_QueuedDirections[0]);

        m_QueuedDirections.RemoveAt(0);
    }

    /// <summary>
    /// Finds the set and tile directly under the player and clears any pending move target; used by
    /// Reset.
    /// </summary>
    private void CalculateCurrentSetAndTile()
    {
        m_CurrentSet = cSetManager.GetInstance().GetSetAtWorldPosition(transform.position);

        if (m_CurrentSet != null)
        {
            m_CurrentTiles[0] = m_CurrentSet.GetTileAtWorldPosition(transform.position);

            UpdateSetName(m_CurrentSet);
        }
        else
        {
            m_CurrentTiles[0] = null;
        }

        m_NextSet = null;

        m_CurrentTiles[1] = null;
    }

    /// <summary>
    /// The target is the current position plus one move distance in the chosen direction; for
    /// example, forward from z 5 with a distance of 1 gives z 6. Tiles are queried with the
    /// player's collider size and the move's animation time, so tiles that move during the jump can
    /// be matched. A tile that asks for centring replaces the target with where that tile will be
    /// when the move ends.
    /// </summary>
    private Vector3 CalculateNextSetAndTile(eDirection Direction)
    {
        Vector3 Position = transform.position;

        float MoveTime = GetBehaviour<cPlayerBehaviourMovement>().GetAnimationTime();
        float MoveDistance = GetBehaviour<cPlayerBehaviourMovement>().GetMoveDistance();

        //Adjust the position
        Position += GetVectorForDirection(Direction) * MoveDistance;

        m_NextSet = cSetManager.GetInstance().GetSetAtWorldPosition(Position);

        if (m_NextSet != null)
        {
            //Work out the dimensions of the player
            Vector3 Size = Vector3.zero;

            // Without a player the size stays zero, so only tiles at the exact target point are
            // considered.
            if(m_Player != null)
            {
                Size = m_Player.GetCollider().size;
            }

            //GET all the tiles we're about to land on then work out the best tile
            List<cTile> NextTiles = m_NextSet.GetTilesAtWorldPositionAndDimensionsInTime(Position, Size, MoveTime);

            cTile NextTile = cTile.PickBestTile(transform.localPosition, NextTiles, m_CurrentTiles[0]);
            m_CurrentTiles[1] = NextTile;

            //If the tile wants us to centre then do that
            if (NextTile != null && NextTile.ShouldLandOnCentre() == true)
            {
                Position = NextTile.GetWorldPositionAfterTime(MoveTime);
            }

            UpdateSetName(m_NextSet);
        }
        else
        {
            m_CurrentTiles[1] = null;
        }

        return Position;
    }

    /// <summary>
    /// Sideways moves are blocked at local X of -3 or 3 and beyond. When attached, leaving also
    /// requires m_bAllowLeavingAttachedObject. With bCheckNextTile, a known target tile must also
    /// accept the player; an unknown target tile does not block.
    /// </summary>
    private bool CanMove(eDirection Direction, bool bCheckNextTile = true)
	{
		//Check X bounds
		if(Direction == eDirection.DIRECTION_LEFT && transform.localPosition[0] <= -3.0f)
		{
			return false;
		}
		if(Direction == eDirection.DIRECTION_RIGHT && transform.localPosition[0] >= 3.0f)
		{
			return false;
		}

		if(m_AttachToObject != null)
		{
			if(bCheckNextTile && m_CurrentTiles[1] != null)
			{
				return (m_CurrentTiles[1].CanMoveInto() && m_bAllowLeavingAttachedObject);
			}
			else
			{
				return m_bAllowLeavingAttachedObject;
			}
		}
		else
		{
			if(bCheckNextTile && m_CurrentTiles[1] != null)
			{
				return m_CurrentTiles[1].CanMoveInto();
			}
			else
			{
				return true;
			}
		}
	}

    public float GetMoveSpeed()
    {
        return GetBehaviour<cPlayerBehaviourMovement>().GetMoveSpeed();
    }

    private void CollectCoin(GameObject Coin)
	{
		cCoin coin = Coin.transform.GetComponentInParent<cCoin>();

		if(coin != null)
		{
			coin.Collect();
		}
	}

    void UpdateSetName(cSet Set)
    {
        cInGameScreen GameScreen = cInGameScreen.GetInstance();
        if (GameScreen != null)
        {
            string SetName = Set.gameObject.name;

            // The display name is the text before the first '(' or '_'; for example,
            // "Forest_02(Clone)" becomes "Forest". m_SetName is updated only while the in-game
            // screen exists.
            string[] pieces = SetName.Split('(', '_');

            m_SetName = pieces[0];

            cInGameScreen.GetInstance().SetSet(m_SetName);
        }
    }

	/// <summary>
	/// Counts a passed bridge hazard when the tile just left was one and the landing survived.
	/// </summary>
	private void OnLand(cTile PreviousTile)
	{
		if(PreviousTile != null)
		{
			//Track the hazards the player has passed
			switch(PreviousTile.GetTileType())
			{
                case cTile.eTileTypes.TILE_TYPE_BRIDGE_HAZARD:
                    {
                        cSaveDataComponent_Player.GetInstance().GetSaveData().IncrementBridgeHazardsPassed();
                        break;
                    }
            }
		}
	}

    //Behaviour Helper Functions
    private void AddBehaviour(cPlayerBehaviour Behaviour)
    {
        //Add the behaviour to the list
        m_Behaviours.Add(Behaviour);
    }

    public T GetBehaviour<T>() where T : cPlayerBehaviour
    {
        System.Type BehaviourType = typeof(T);

        for (int BehaviourIndex = 0; BehaviourIndex < m_Behaviours.Count; ++BehaviourIndex)
        {
            // Matches the exact runtime type only, so a subclass of T is not found.
            if (BehaviourType == m_Behaviours[BehaviourIndex].GetType())
            {
                return m_Behaviours[BehaviourIndex] as T;
            }
        }

        return null;
    }

	//Private Classes
	private enum eState : int
	{
		STATE_IDLE,
		STATE_DOWN,
		STATE_MOVING,
		STATE_ABOUT_TO_DIE,
		STATE_DEAD,
	}
}
