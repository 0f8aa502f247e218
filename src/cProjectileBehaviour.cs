/*
 * Fires pooled projectiles from a hole toward a receiver on a repeating schedule. Awake measures
 * distance and flight time and turns the holes toward each other. Update alternates between
 * waiting m_TimeBetweenRounds and a round in which, every m_TimeBetweenShots, one character of
 * m_FiringPattern is used up, a space meaning no shot. Each projectile comes from the object
 * manager's pool and is told the distance and time.
 */
using UnityEngine;

public class cProjectileBehaviour : MonoBehaviour 
{
	public enum eProjectileTypes
	{
		TYPE_FIRE = 0,
		TYPE_ARROW
	};

	public GameObject m_Hole;
	public GameObject m_Receiver;
	public eProjectileTypes m_ProjectileType;
	public float m_ProjectileSpeed;

	public string m_FiringPattern;
	public float m_TimeBetweenShots;
	public float m_TimeBetweenRounds;
	public float m_InitialDelay;

	private float m_fShotDistance;
	private float m_fShotTime;

	private float m_fShotAngle;
	private float m_fTimer;
	private int m_CurrentShot;
	private bool m_bInRound;
	private AudioSource m_AudioSource;
	

	void Awake()
	{
		Vector3 delta = (m_Receiver.transform.localPosition - transform.localPosition);
		m_fShotDistance = delta.magnitude;
		// Flight time covers the whole distance to the receiver; e.g. 6 units at speed 3 gives 2
		// seconds.
		m_fShotTime = m_fShotDistance / m_ProjectileSpeed;
		// Vector3.Angle is unsigned (0 to 180), so the sign comes from x: a receiver to the right
		// gives a negative yaw.
		m_fShotAngle = Vector3.Angle(delta, Vector3.forward);

		if (delta.x > 0.0f)
		{
			m_fShotAngle = -m_fShotAngle;
		}

		m_Hole.transform.Rotate(new Vector3(0.0f, m_fShotAngle, 0.0f));
	
		// Rotate receiver hole as well

		for (int i = 0; i < m_Receiver.transform.childCount; i++)
		{
			GameObject child = m_Receiver.transform.GetChild(i).gameObject;

			if ((child != null) && (child.name == "Hole"))
			{
				// Receiver children named "Hole" turn by the opposite angle.
				child.transform.Rotate(new Vector3(0.0f, -m_fShotAngle, 0.0f));
			}
		}
		
		m_AudioSource = GetComponent<AudioSource>();

		cObjectManager.SetObjectsLayer(gameObject, "Physics");
	}

	void OnEnable()
	{
		m_bInRound = false;
		m_CurrentShot = 0;

		// Starting here makes the first round begin after m_InitialDelay; e.g. rounds every 3
		// seconds with a 1-second delay start the timer at 2.
		m_fTimer = m_TimeBetweenRounds - m_InitialDelay;
	}

	void Update()
	{
		if (!cGame.IsPaused())
		{
			m_fTimer += Time.deltaTime;
			
			if (m_bInRound)
			{
				if (m_fTimer >= m_TimeBetweenShots)
				{
					m_fTimer = 0.0f;

					if (Fire())
					{
						m_bInRound = false;
					}
				}
			}
			else
			{
				if (m_fTimer >= m_TimeBetweenRounds)
				{
					m_CurrentShot = 0;
					// Setting the timer to the shot interval fires the first shot on the next
					// frame rather than one interval later.
					m_fTimer = m_TimeBetweenShots;

					m_bInRound = true;
				}
			}
		}
	}

	private bool Fire()
	{
		// The pattern must not be empty. Any character except a space fires; a shot with no free
		// projectile is lost but still counted.
		if (m_FiringPattern[m_CurrentShot] != ' ')
		{
			GameObject projectile = GetProjectile();

			if (projectile != null)
			{
				cProjectile projectileController = projectile.GetComponent<cProjectile>();
				projectileController.Fire(m_fShotDistance, m_fShotTime);

				if (m_AudioSource)
				{
					m_AudioSource.Play();
				}
			}
		}

		++m_CurrentShot;

		// True once the pattern is used up, which ends the round; e.g. "x x" takes three shot
		// slots and fires two projectiles.
		return (m_CurrentShot >= m_FiringPattern.Length);
	}


	private GameObject GetProjectile()
	{
		return cObjectManager.GetInstance().GetFreeObject(GetObjectTypeFromProjectileType(m_ProjectileType), m_Hole);
	}

	private static cObjectManager.eObjectTypes GetObjectTypeFromProjectileType(eProjectileTypes ProjectileType)
	{
		switch (ProjectileType)
		{
		case eProjectileTypes.TYPE_ARROW:
			return cObjectManager.eObjectTypes.OBJECT_TYPE_ARROW;
		}

		// Every type other than arrow maps to the fire ball.
		return cObjectManager.eObjectTypes.OBJECT_TYPE_FIRE_BALL;
	}

}
