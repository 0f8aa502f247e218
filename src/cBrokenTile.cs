/*
 * Makes a floor tile that acts as intact ground until its behaviour reports done. After that, its
 * size, falling offset and death on landing follow the type of the other tile at its local
 * position. The constructor gets the behaviour and the first child renderer whose ground material
 * index differs from the tile's own. Initialise has to run once the set's tiles exist, so that the
 * other tile can be found.
 */
using UnityEngine;
using System.Collections.Generic;

public class cBrokenTile : cTile
{
	private cBrokenTileBehaviour	m_Behaviour;
	private cTile.eTileTypes		m_SubType;
	private Renderer				m_BrokenRenderer;
	private int						m_BrokenMaterialIndex;

	public cBrokenTile( cSet Set, GameObject TileObject ) : base( Set, TileObject, true )
	{
		m_Behaviour = TileObject.GetComponent<cBrokenTileBehaviour>();

		//
		// Setup the render of the broken ground, we need to look through all the children of the jest tile and look
		// for valid ground sets that match a different material to the ground we are currently using.
		//
		for (int i=0; i<TileObject.transform.childCount; i++)
		{
			GameObject ChildObject = TileObject.transform.GetChild(i).gameObject;

			if (ChildObject != null)
			{
				int ChildMaterialIndex = cObjectManager.GetInstance().GetGroundMaterialIndex(ChildObject.name);

				// Names that are not ground sets give -1. The first child that passes both tests
				// is kept and the search stops.
				if (ChildMaterialIndex > -1 && ChildMaterialIndex != m_GroundMaterialIndex)
				{
					m_BrokenMaterialIndex = ChildMaterialIndex;
					m_BrokenRenderer = ChildObject.GetComponent<Renderer>();
					break;
				}
			}
		}
	}

	public override void Initialise()
	{
		base.Initialise();

		List<cTile> Tiles = m_Set.GetTilesAtLocalPosition( m_TileObject.transform.localPosition, this );

		if (Tiles.Count > 0)
		{
			// Only the first tile returned is used. With none, the subtype stays at the enum
			// default, blank, which kills on landing once the behaviour is done and also sets the
			// death index and sound.
			m_SubType = Tiles[0].GetTileType();
		}
	}

	public override Vector3 GetDimensions()
	{
		if (m_Behaviour.IsDone())
		{
			return cTile.GetDimensionsFromType( m_SubType );
		}

		return base.GetDimensions();
	}

	public override float GetFallingOffset()
	{
		if (m_Behaviour.IsDone())
		{
			return cTile.GetFallingOffsetFromType( m_SubType );
		}

		return base.GetFallingOffset();
	}

	public override bool ShouldDieOnLand()
	{
		if (m_Behaviour.IsDone())
		{
			return cTile.ShouldDieOnLandFromType( m_SubType );
		}

		return false;
	}

	public override void OnPlayerLand()
	{
		base.OnPlayerLand();

		if (m_Behaviour.IsDone() == false)
		{
			m_Behaviour.OnPlayerLand();
		}
	}

	public override void OnPlayerLeave()
	{
		base.OnPlayerLeave();

		m_Behaviour.OnPlayerLeave();
	}

	public override int GetDeathIndex()
	{
		return cTile.GetDeathIndexFromType( m_SubType );
	}

	public override cAudioManager.eSound GetDeathSound()
	{
		return cTile.GetDeathSoundFromType( m_SubType );
	}
}
