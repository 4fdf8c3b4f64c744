/*
 * Makes a sprite breathe by ping-ponging its X and Y scale, each over its own random 1 to 2 second
 * period, so the axes drift out of step.
 */
using UnityEngine;

public class WobbleSprite : MonoBehaviour 
{
	Vector3 x;
	Vector3 y;
	Vector3 startScale;
	float wobbleFactor = 0.05f;
	
	void Awake ()
	{
		startScale = transform.localScale;
		// Shifting the base down by half the factor centres the wobble on the original size. A
		// scale of 1 swings between 0.975 and 1.025.
		startScale.x -= wobbleFactor/2;
		startScale.y -= wobbleFactor/2;
	}
	
	void Start() 
	{
		LeanTween.value (gameObject, SetScaleY, startScale.y, startScale.y+wobbleFactor, Random.Range (1f,2f)).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
		LeanTween.value (gameObject, SetScaleX, startScale.x, startScale.x+wobbleFactor, Random.Range (1f,2f)).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
	}
	
	void SetScaleX(float pX)
	{
		// Each setter reads the current scale first, so the X and Y tweens change only their own
		// axis.
		x = transform.localScale;
		x.x = pX;
		transform.localScale = x;
	}
	
	void SetScaleY(float pY)
	{
		y = transform.localScale;
		y.y = pY;
		transform.localScale = y;
	}

	void Update() 
	{
	
	}

}
