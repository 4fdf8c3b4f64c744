/*
 * Slides one pop-up panel in from the left and out to the right over PopUpManager's shared
 * duration. When the exit finishes, the panel is hidden and the manager's animating flag is
 * cleared.
 */
using UnityEngine;

public class PopUp : MonoBehaviour {

	private float XOffSet = 7;
	public PopUpState myState;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void MakeEnter()
	{
		LeanTween.cancel(gameObject);
		Vector3 offSet = gameObject.transform.position;

		offSet.x = -XOffSet;
		gameObject.transform.position = offSet;
		
		gameObject.SetActive(true);

		// Tweens cancelled above would otherwise keep moving the panel, or deactivate it while it
		// enters.
		LeanTween.moveLocal(gameObject, Vector3.zero, PopUpManager.Instance().time).setEase(LeanTweenType.easeOutSine);
	}

	public void MakeExit()
	{
		Vector3 v = Vector3.zero;
		v.x = XOffSet;
		gameObject.transform.localPosition = Vector3.zero;
		
		LeanTween.cancel(gameObject);
		LeanTween.moveLocal(gameObject, v, PopUpManager.Instance().time).setEase(LeanTweenType.easeOutSine);

		LeanTween.delayedCall(gameObject, PopUpManager.Instance().time, Deactivate);
	}

	private void Deactivate()
	{
		PopUpManager.Instance().isAnimating = false;
		gameObject.SetActive(false);
	}
	
}
