/*
 * Makes a sprite breathe faster by ping-ponging its x and y scale separately. Each axis gets its
 * own random period of 0.5 to 1 s, and the amount can be set in the inspector.
 */
using UnityEngine;
using Lean;

public class WobbleMore : MonoBehaviour {
	
	tk2dSprite bubble;
	Vector3 x;
	Vector3 y;
	Vector3 startScale; 
	
	public float wobbleFactor = 0.1f;
	
	void Awake() {
		bubble = gameObject.GetComponent<tk2dSprite>();
		startScale = bubble.scale;
		// Lowering the start by half the factor centres the wobble: with 0.1, a scale of 1.0
		// swings between 0.95 and 1.05.
		startScale.x -= wobbleFactor / 2;
		startScale.y -= wobbleFactor / 2;
	}
	void Start() {
		LeanTween.value(this.gameObject, SetScaleY, startScale.y, startScale.y + wobbleFactor, Random.Range(0.5f, 1f))
			.setLoopPingPong().
				setEase(LeanTweenType.easeInOutSine);
		LeanTween.value(this.gameObject, SetScaleX, startScale.x, startScale.x + wobbleFactor, Random.Range(0.5f, 1f))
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
	
	void Update () {
		
	}
}
