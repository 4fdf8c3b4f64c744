/*
 * Detaches the object and eases it over one second straight to the shooter's height, keeping its x
 * and z.
 */
using UnityEngine;
using Lean;

public class MoveDown : MonoBehaviour {

	void Start() {
		transform.parent = null;
		Vector3 newPos = transform.position;
		newPos.y = Shooter.Instance().transform.position.y;
		LeanTween.move(this.gameObject,  newPos, 1).setEase(LeanTweenType.easeOutSine);
	
	}

	void Update () {
	
	}
}
