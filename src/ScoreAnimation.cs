/*
 * Plays a pooled score popup. It shows the sprite named after the score, then fades, grows and
 * spins it in. Next it flies to the score position while fading and shrinking. At the end it plays
 * a coin sound, credits the score and despawns to the Trajectory pool.
 */
using UnityEngine;
using Lean;

public class ScoreAnimation : MonoBehaviour {

	public tk2dSprite number;

	float step1 = 0.5f;
	float step1Delay = 0.1f;
	float step2 = 0.5f;

	Color spriteColor;

	Vector3 maxScale = new Vector3(1f, 1f, 1f);
	Vector3 minScale = new Vector3(0.8f, 0.8f, 0.8f);
	Vector3 spriteScale;
	int thisScore;

	void OnSpawned() {

	}

	void Awake() {
		// Starts at minScale, the value the grow tween begins from.
		SetScale(minScale);
	}
	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void MakeAnimation(int pScore) {
		thisScore = pScore;
		// realscore is credited at once. score is credited only in Finish, after step1 +
		// step1Delay + step2 = 1.1 s.
		LevelManager.Instance().realscore += thisScore;
		// The sprite collection needs an entry named by the score's digits, such as "150" for a
		// score of 150.
		number.SetSprite(pScore.ToString());
		LeanTween.value(this.gameObject, SetAlpha, 0, 0.85f, step1).setEase(LeanTweenType.easeOutSine);
		LeanTween.value(this.gameObject, SetScale, minScale, maxScale, step1).setEase(LeanTweenType.easeOutSine);
		LeanTween.rotateAroundLocal(this.gameObject, Vector3.forward, 360, step1).setEase(LeanTweenType.easeSpring);
		LeanTween.move(this.gameObject, GUIManager.Instance().scorePosition.position, step2).setEase(LeanTweenType.easeOutSine).setDelay(step1 + step1Delay);
		LeanTween.value(this.gameObject, SetAlpha, 0.85f, 0.2f, step2).setEase(LeanTweenType.easeOutSine).setDelay(step1 + step1Delay);
		LeanTween.value(this.gameObject, SetScale, maxScale, minScale, step2).setEase(LeanTweenType.easeOutSine).setDelay(step1 + step1Delay);
		LeanTween.delayedCall(step1 + step1Delay + step2, Finish);

	}

	void Finish() {
		MasterAudio.PlaySoundAndForget("Coin");
		LevelManager.Instance().score += thisScore;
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
