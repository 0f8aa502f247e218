/*
 * Reports a deadly collision only for objects parented under this tile, and only while the trap
 * component says it should kill.
 */
using UnityEngine;

public class cBearTrapTile : cTile {
	cBearTrapBehaviour		m_Behaviour;
	
	public cBearTrapTile(cSet Set, GameObject TileObject) : base(Set, TileObject, true) {
		m_Behaviour = TileObject.GetComponent<cBearTrapBehaviour>();
	}
	public override bool OnCollision(GameObject CollisionObject) {
		if (this.IsObjectChild(CollisionObject.transform) == true && m_Behaviour.ShouldDie() == true) {
			return true;
		}
		return false;
	}
}
