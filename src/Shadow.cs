/*
 * Fades a shadow sprite by how far its character sits along local y, or along x when flipXY is
 * set, relative to a distance of 1.5.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {
	
	tk2dSprite sprite;
	float maxAlpha;
	public Transform character;
	
	float currentDistance;
	float maxDistance;
	public bool flipXY = false;
	
	void Awake() {
		sprite = GetComponent<tk2dSprite>();
		maxAlpha = sprite.color.a;
		
		maxDistance = 1.5f;
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (flipXY) {
			currentDistance = maxDistance + character.transform.localPosition.x;
		}
		else {
			currentDistance = maxDistance + character.transform.localPosition.y;
		}
		
		Color tmpColor = sprite.color;
		// At offset 0 the alpha is maxAlpha, at -0.75 it is half of that, and at -1.5 it is zero.
		tmpColor.a = currentDistance / maxDistance * maxAlpha;
		sprite.color = tmpColor;
	}
}
