using UnityEngine;

public class cProjectileShooterTile : cTile
{
	private cProjectileBehaviour m_Behaviour;

	public cProjectileShooterTile(cSet Set, GameObject TileObject) : base(Set, TileObject, true)
	{
		m_Behaviour = TileObject.GetComponent<cProjectileBehaviour>();
	}

	public override int GetDeathIndex()
	{
		// Fire shooters use death index 1, the fireball death; all others use 0.
		if (m_Behaviour.m_ProjectileType == cProjectileBehaviour.eProjectileTypes.TYPE_FIRE)
		{
			return 1;
		}

		return 0;
	}
}
