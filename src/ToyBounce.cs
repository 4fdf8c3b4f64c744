/*
 * Gives a toy sprite an idle drift and spin. Over ten seconds it eases to startPos minus half a
 * random offset, then ping-pongs toward startPos plus that offset. Optionally it also turns a full
 * circle in a random direction every 30 to 60 seconds.
 */
using UnityEngine;
using Lean;

public class ToyBounce : MonoBehaviour {

	tk2dSprite bubble;
	Vector3 startPos;
	Vector3 offset;
	float r;

	public bool shouldRotate = true;
	public bool shouldMove = true;

	public float moveX = 0.05f;
	public float moveY = 0.05f;

	void Awake() {
		offset = new Vector3(Random.Range(0, moveX), Random.Range(0, moveY), 0);
		bubble = GetComponent<tk2dSprite>();
		startPos = transform.localPosition;

		if (Random.Range(0f, 1f) > 0.5f) {
			r = 360;
		}
		else {
			r = -360;
		}
	}
	void Start() {
		if (shouldMove) {
			LeanTween.moveLocal(this.gameObject, startPos - offset/2, 10f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.moveLocal(this.gameObject, startPos + offset, 10f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine).setDelay(10);
		}
		if (shouldRotate) {
		LeanTween.rotateAround(gameObject, Vector3.forward, r, Random.Range(30f, 60f)).setLoopClamp();
		}
	}

	public void Deactivate() {
		// This resets the object to the local origin, not to startPos.
		LeanTween.cancel(gameObject);
		gameObject.transform.localRotation = Quaternion.identity;
		gameObject.transform.localPosition = Vector3.zero;
	}
}
