/*
 * Rolls the boulder model to match the distance its moving object travels.
 */
using UnityEngine;

public class cMovingBoulderBehaviour : cMovingObjectBehaviour
{
	public GameObject m_Boulder;

	public SphereCollider m_Collider;

	private float m_fCircumference;

	private void Awake()
	{
		// The collider's world width serves as the diameter. A width of 2 gives a circumference of
		// about 6.28, so moving 3.14 along x turns the boulder 180 degrees.
		m_fCircumference = m_Collider.bounds.size.x * Mathf.PI;
		cObjectManager.SetObjectsLayer(base.gameObject, "Physics");
	}

	protected override void OnObjectMovement(Vector3 Movement)
	{
		float fAngleX = Movement.x / m_fCircumference * 360f;
		float fAngleZ = Movement.z / m_fCircumference * 360f;
		m_Boulder.transform.Rotate(Vector3.right * fAngleZ, Space.World);
		m_Boulder.transform.Rotate(Vector3.back * fAngleX, Space.World);
	}
}
