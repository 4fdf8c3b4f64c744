/*
 * Tweens the scale or alpha of this object's tk2dSprite or, when it has none, of every child
 * sprite. StartAnimation picks the property and feeds the tweened values to UpdateAnimation, and
 * the component removes itself once the tween completes.
 */
using UnityEngine;
using Lean;

public class TkAnimation : MonoBehaviour {

	tk2dSprite sprite;
	tk2dSprite[] sprites;
	
	float time;
	float fromTo;
	
	Color color;
	Vector3 scale;
	
	bool groupMode;
	
	AnimationType animationType;
	
	void Awake() {
		sprite = GetComponent<tk2dSprite>();
		if (sprite == null) {
			// Without a sprite on this object, group mode drives every tk2dSprite found among the
			// children.
			groupMode = true;
			sprites = GetComponentsInChildren<tk2dSprite>();
		}
		
		iTween.Init(gameObject);
	}
	
	public void StartAnimation(AnimationType pAnimationType, float pTime, float pFrom, float pTo, LeanTweenType pEaseType, float pDelay) {
		animationType = pAnimationType;
		LeanTween.value(this.gameObject, UpdateAnimation, pFrom, pTo, pTime).setEase(pEaseType).setOnComplete(OnComplete).setDelay(pDelay);
	}
	

	
	void OnComplete() {
		// Only this component is removed. The sprites keep their last tweened values.
		DestroyImmediate(this);
	}
	
	public void StopAnimation() {
		
	}
	
	void UpdateAnimation(float p) {
		switch(animationType) {
		case AnimationType.SCALE:
			if(groupMode) {
				for (int i = 0; i < sprites.Length; i ++) {
					// Scale is uniform: a value of 0.5 gives (0.5, 0.5, 0.5) on each sprite.
					scale  =Vector3.one * p;
					sprites[i].scale = scale;
				}
			}
			else {
				scale  =Vector3.one * p;
				sprite.scale = scale;
			}
			break;
		case AnimationType.ALPHA:
			if(groupMode) {
				for (int i = 0; i < sprites.Length; i ++) {
					color = sprites[i].color;
					color.a = p;
					sprites[i].color = color;
				}
			}
			else {
				color = sprite.color;
				color.a = p;
				sprite.color = color;
			}
			break;
		default:
			break;
		}
	}
	
	#region Update and Start
	void Start () {
	
	}
	
	void Update () {
	
	}
	#endregion
}
