/*
 * Hammer ground can be entered under the normal rules until its behaviour reports it landed on;
 * landing is passed only to the behaviour.
 */
using UnityEngine;

public class cHammerGroundTile : cTile
{
	private cHammerGroundBehaviour	m_Behaviour;

	public cHammerGroundTile(cSet Set, GameObject TileObject) : base(Set, TileObject, true)
	{
		m_Behaviour = TileObject.GetComponent<cHammerGroundBehaviour>();
	}

	public override bool CanMoveInto()
	{
		if (m_Behaviour.HasLandedOn() == false)
		{
			return base.CanMoveInto();
		}

		return false;
	}

	public override void OnPlayerLand()
	{
		m_Behaviour.OnPlayerLand();
	}
}
