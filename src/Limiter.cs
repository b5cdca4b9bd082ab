/*
 * Trigger volume: a collider tagged Child counts as saved, and any entering collider's root object
 * is moved to teleportToPosition's x, keeping its y and z.
 */
using UnityEngine;
[System.Serializable]
public class Limiter : MonoBehaviour {
	public Vector3 teleportToPosition;

	 public virtual void OnTriggerEnter( Collider collider) {
		if (collider.tag == "Child") {
			GoodHand.pontos += 1;
		} else {
		}
		float targetX = teleportToPosition.x;
		Vector3 currentPosition = collider.transform.root.transform.position;
		Vector3 newPosition = currentPosition;
		float newX = targetX;
		newPosition.x = newX;
		Vector3 finalPosition = newPosition;
		collider.transform.root.transform.position = finalPosition;
	}

	public virtual void Main() {
	}
}
