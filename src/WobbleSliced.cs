/*
 * Makes a sliced sprite breathe by ping-ponging its x and y scale separately. Each axis gets its
 * own random 1 to 2 s period, so the two drift out of step.
 */
using UnityEngine;
using Lean;

public class WobbleSliced : MonoBehaviour {

	tk2dSlicedSprite bubble;
	Vector3 x;
	Vector3 y;
	Vector3 startScale; 

	float wobbleFactor = 0.1f;

	void Awake() {
		bubble = gameObject.GetComponent<tk2dSlicedSprite>();
		startScale = bubble.scale;
		// Lowering the start by half the factor centres the wobble on the original scale: 1.0
		// swings between 0.95 and 1.05.
		startScale.x -= wobbleFactor / 2;
		startScale.y -= wobbleFactor / 2;
	}
	void Start() {
		LeanTween.value(this.gameObject, SetScaleY, startScale.y, startScale.y + wobbleFactor, Random.Range(1f, 2f))
			.setLoopPingPong().
				setEase(LeanTweenType.easeInOutSine);
		LeanTween.value(this.gameObject, SetScaleX, startScale.x, startScale.x + wobbleFactor, Random.Range(1f, 2f))
			.setLoopPingPong().
				setEase(LeanTweenType.easeInOutSine);
	}
	void SetScaleX(float pX) {
		x = bubble.scale;
		x.x = pX;
		bubble.scale = x;
	}
	
	void SetScaleY(float pY) {
		y = bubble.scale;
		y.y = pY;
		bubble.scale = y; 
	}

	void Update() {
	
	}
}
