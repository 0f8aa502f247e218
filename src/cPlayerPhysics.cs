/*
 * Puts this object on the Physics layer and passes trigger enters and stays to the player
 * controller.
 */
using UnityEngine;

public class cPlayerPhysics : MonoBehaviour {
	void Awake() {
		cObjectManager.SetObjectsLayer (gameObject, "Physics");
	}
	void OnTriggerEnter(Collider other) {
		cPlayerController.GetInstance().OnCollision(other);
	}
	void OnTriggerStay(Collider other) {
		cPlayerController.GetInstance().OnCollision(other);
	}
}
