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
		// Boulder shooters use death index 1; all others use 0.
		if (m_Behaviour.m_ProjectileType == cProjectileBehaviour.eProjectileType.PROJECTILE_TYPE_BOULDER)
		{
			return 1;
		}

		return 0;
	}
}
