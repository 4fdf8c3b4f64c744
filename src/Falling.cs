/*
 * Detaches the object and lets it fall under a constant downward pull with a random start drift
 * and spin, destroying it once its world y drops below zero.
 */
using UnityEngine;
using Lean;

public class Falling : MonoBehaviour {
	Vector2 velocity = new Vector2(0, 0);
	float rotationVelocity;

	void Start() {
		velocity = new Vector2(Random.Range(-1f, 1f), Random.Range(0f, 1f));
		rotationVelocity = Random.Range(-200f, 200f);
		transform.parent = null;
	}

	void Update () {
		velocity -= Vector2.up * Time.smoothDeltaTime * 4;
		transform.position += (Vector3)velocity * Time.deltaTime * 2;
		transform.Rotate(transform.forward, rotationVelocity * Time.smoothDeltaTime);
		if (transform.position.y < 0) {
			DestroyImmediate(gameObject);
		}
	}
}
