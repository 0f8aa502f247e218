/*
 * Spikes whose danger the behaviour decides: landing kills, and a hit on the tile's object or any
 * descendant counts, only while the behaviour says the spikes should kill.
 */
using UnityEngine;

public class cSpikesTile : cTile
{
	private cSpikesBehaviour	m_Behaviour;

	public cSpikesTile( cSet Set, GameObject TileObject ) : base( Set, TileObject, true )
	{
		m_Behaviour = TileObject.GetComponent<cSpikesBehaviour>();
	}

	public override bool ShouldDieOnLand()
	{
		return m_Behaviour.ShouldDie();
	}

	public override void OnPlayerLand()
	{
	}

	public override bool OnCollision(GameObject CollisionObject)
	{
		if (IsObjectChild( CollisionObject.transform ) == true && m_Behaviour.ShouldDie() == true)
		{
			return true;
		}

		return false;
	}
}
