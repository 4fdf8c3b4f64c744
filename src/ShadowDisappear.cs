using UnityEngine;

/// <summary>
/// Fades this sprite's alpha from 1 to 0 over 0.25 s when the scene starts.
/// </summary>
public class ShadowDisappear : MonoBehaviour {

	public tk2dSprite logo;

	void Awake () {
		logo = GetComponent<tk2dSprite>();
	}


	// Use this for initialization
	void Start () {
		LeanTween.value(this.gameObject, SetLogoAlpha, 1.0f, 0.0f, 0.25f).setEase(LeanTweenType.easeInSine);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void SetLogoAlpha(float alpha)
	{
		Color c = logo.color;
		c.a = alpha;
		logo.color= c;
	}
}
