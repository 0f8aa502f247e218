/*
 * Lets the player into the gate only while its behaviour reports it open and the player's x is
 * within 0.2 of the gate's centre, and then applies the normal entry rules.
 */
using UnityEngine;

public class cGateTile : cTile
{
	private cGateBehaviour m_Behaviour;

	public cGateTile(cSet Set, GameObject TileObject) : base(Set, TileObject, true)
	{
		m_Behaviour = TileObject.GetComponent<cGateBehaviour>();
	}

	public override bool CanMoveInto()
	{
		float DeltaX = m_Player.transform.position.x - m_TileObject.transform.position.x;

		if (m_Behaviour.IsClosed() == false && Mathf.Abs(DeltaX) < 0.2f)
		{
			return base.CanMoveInto();
		}

		return false;
	}
}
