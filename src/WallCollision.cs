/*
 * Moves this wall block to y -35, 0.15 seconds after a player or enemy hits it.
 */
using UnityEngine;

public class WallCollision : MonoBehaviour {
	Vector3 hidePos = new Vector3 (0, -35, 0);
	void OnCollisionEnter2D(Collision2D other) {
		if (other.gameObject.tag == "Player" || other.gameObject.tag=="Enemy") {
			Invoke ("Hide", 0.15f);
		}
	}

	void Hide() {
		transform.position = hidePos;
	}
}
