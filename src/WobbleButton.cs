/*
 * Adds press feedback to a tk2d UI button. Pressing cancels any tween on the object and shrinks it
 * to 0.9. Releasing scales it back to 1 and, after 0.1 s, restarts the optional ping-pong wobble
 * of the sliced sprite's scale.
 */
using UnityEngine;
using Lean;

public class WobbleButton : MonoBehaviour {
	private tk2dUIItem uiItem;
	tk2dSlicedSprite bubble;

	Vector3 x;
	Vector3 y;
	Vector3 startScale; 

	float wobbleFactor = 0.1f;

	public bool wooble2;

	void Awake() {
		bubble = gameObject.GetComponent<tk2dSlicedSprite>();
		uiItem = gameObject.GetComponent<tk2dUIItem>();
		// The start scale is not lowered here, so the wobble runs from the original scale up to
		// wobbleFactor above it.
		startScale = bubble.scale;
	}

	void OnEnable() {
		// Handlers are added in OnEnable and removed in OnDisable, so a disabled button reacts to
		// nothing.
		uiItem.OnDown += this.ButtonDown;
		uiItem.OnUp += this.ButtonUp;
	}

	void OnDisable() {
		uiItem.OnDown -= this.ButtonDown;
		uiItem.OnUp -= this.ButtonUp;
	}

	void InitButton() {
		if (wooble2) {
			LeanTween.value(this.gameObject, SetScaleY, startScale.y, startScale.y + wobbleFactor, Random.Range(1f, 2f))
				.setLoopPingPong().
				setEase(LeanTweenType.easeInOutSine);
			LeanTween.value(this.gameObject, SetScaleX, startScale.x, startScale.x + wobbleFactor, Random.Range(1f, 2f))
				.setLoopPingPong().
				setEase(LeanTweenType.easeInOutSine);
		}
	}
	
	void Start() {
		InitButton();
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

	void ButtonDown() {
		LeanTween.cancel(this.gameObject);
		LeanTween.scale(this.gameObject, Vector3.one * 0.9f, 0.1f).setEase(LeanTweenType.easeOutSine);
	}
	void ButtonUp() {
		LeanTween.cancel(this.gameObject);
		LeanTween.scale(this.gameObject, Vector3.one, 0.1f).setEase(LeanTweenType.easeInOutSine);
		LeanTween.delayedCall(this.gameObject, 0.1f, this.InitButton);
	}

	private void LateInit() {

	}

	void Update() {
	
	}
}
