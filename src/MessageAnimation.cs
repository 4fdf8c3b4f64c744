/*
 * Shows a text message as a pooled popup. It fades in while moving to the screen middle, holds,
 * then fades out while moving toward the middle right, and finally despawns to the Trajectory
 * pool.
 */
using UnityEngine;
using Lean;

public class MessageAnimation : MonoBehaviour {

	public tk2dTextMesh number;

	float step1 = 0.2f;
	float step1Delay = 0.8f;
	float step2 = 0.2f;

	Color spriteColor;

	Vector3 maxScale = new Vector3(1f, 1f, 1f);
	Vector3 minScale = new Vector3(0.5f, 0.5f, 0.5f);
	Vector3 spriteScale;
	int thisScore;

	void OnSpawned() {
	
	}

	void Awake() {
	}
	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void MakeAnimation(string pMessage) {
		number.text = pMessage;
		number.Commit ();
		LeanTween.value(this.gameObject, SetAlpha, 0, 1, step1).setEase(LeanTweenType.easeOutSine);
		LeanTween.move(this.gameObject, GUIManager.Instance().screenMiddle, step1).setEase(LeanTweenType.easeOutSine);
		// The exit tweens start after step1 + step1Delay. With the defaults the message holds from
		// 0.2 s to 1.0 s, and Finish runs at 1.2 s.
		LeanTween.value(this.gameObject, SetAlpha, 1, 0, step2).setEase(LeanTweenType.easeOutSine).setDelay(step1 + step1Delay);
		LeanTween.move(this.gameObject, GUIManager.Instance().screenMiddleRight, step2).setEase(LeanTweenType.easeOutSine).setDelay(step1 + step1Delay);
		LeanTween.delayedCall(step1 + step1Delay + step2, Finish);

	}

	void Finish() {
		PathologicalGames.PoolManager.Pools["Trajectory"].Despawn(transform);
	}

	void SetScale(Vector3 pScale) {
		number.scale = pScale;
	}
	
	void SetAlpha(float pAlpha) {
		spriteColor = number.color;
		spriteColor.a = pAlpha;
		number.color = spriteColor;
	}
}
