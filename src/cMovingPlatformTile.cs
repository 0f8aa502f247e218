/*
 * Takes position and size from a moving platform behaviour instead of the type tables, so
 * placement checks follow the platform both now and after a given time. Landing attaches the
 * player to the platform's object.
 */
using UnityEngine;

public class cMovingPlatformTile : cTile
{
	private cMovingPlatformBehaviour	m_Behaviour;

	public cMovingPlatformTile( cSet Set, GameObject TileObject ) : base( Set, TileObject, false )
	{
		m_Behaviour = TileObject.GetComponent<cMovingPlatformBehaviour>();
	}

	public override Vector3 GetWorldPosition()
	{
		return m_Behaviour.GetWorldPosition( 0.0f );
	}

	public override Vector3 GetWorldPositionAfterTime( float deltaTime )
	{
		return m_Behaviour.GetWorldPosition( deltaTime );
	}

	public override Vector3 GetDimensions()
	{
		return m_Behaviour.m_Collider.size;
	}

	public override bool WillWorldPositionAndDimensionsBeOnAfterTime( Vector3 Position, Vector3 Dimensions, float deltaTime )
	{
		Vector3 PredictedPosition = GetWorldPositionAfterTime( deltaTime );
		Vector3 TileDimensions = GetDimensions();

		// Overlap at the current position is checked first, so a target already on the platform is
		// accepted even when the predicted position has moved off it.
		if (AreWorldPositionAndDimensionsOnTile( Position, Dimensions ) == true)
		{
			return true;
		}

		if (HasCollision2D( Position, Dimensions, PredictedPosition, TileDimensions ))
		{
			return true;
		}

		return false;
	}
		
	public override void OnPlayerLand()
	{
		m_Player.AttachToObject( m_Behaviour.m_Object, true );
	}
}
