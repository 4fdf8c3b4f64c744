/*
 * Keeps one pop-up state current at a time: SetPopUp slides in the panels matching that state and
 * slides out every other visible one, while a dimmed background fades with them. SetPopUpLast
 * stores a state that RemovePopUps and RemovePopUpsPlay return to once before clearing it.
 */
using UnityEngine;

public class PopUpManager : MonoBehaviour {

	public PopUp[] allPopUps;

	private PopUpState lastPopUp;
	public PopUpState currentPopUpState;

	private bool isBackgroundActive;
	public tk2dSprite background;

	[HideInInspector]
	public bool popUpActive;

	public bool isAnimating;

	public float time = 1.0f;

	public static PopUpManager _instance = null;
	public static PopUpManager Instance(){
		return _instance;
	}

	void Awake () {
		_instance = this;
		background.gameObject.SetActive(false);

		for (int i = 0; i < allPopUps.Length; i++)
		{
			allPopUps[i].gameObject.SetActive(false);
		}

		// Background alpha starts at 0, so the first fade-in begins from fully clear.
		SetAlpha(0.0f);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Test()
	{
		SetPopUp(PopUpState.NONE);
	}

	public void RemovePopUps()
	{
		if(lastPopUp == PopUpState.NONE)
		{
			SetPopUp(PopUpState.NONE);
		}
		else
		{
			SetPopUp(lastPopUp);
			// The stored state is used only once, so the next close clears everything.
			lastPopUp = PopUpState.NONE;
		}
	}

	public void RemovePopUpsPlay()
	{
		if(lastPopUp == PopUpState.NONE)
		{
			SetPopUp(PopUpState.NONE);
			LevelManager.Instance().levelState = LevelState.PLAY;
		}
		else
		{
			SetPopUp(lastPopUp);
			lastPopUp = PopUpState.NONE;
		}
	}

	public void SetPopUpLast(PopUpState pState, PopUpState pLast)
	{	
		lastPopUp = pLast;
		SetPopUp(pState);
	}

	public void SetPopUp(PopUpState pState)
	{
		// A pop-up still sliding out of another state enters again.
		bool changed = currentPopUpState != pState;
		currentPopUpState = pState;

		if(pState == PopUpState.NONE)
		{
			SetBackground(false);
			popUpActive = false;
		}
		else
		{
			SetBackground(true);
			popUpActive = true;
		}

		for(int i = 0; i < allPopUps.Length; i++)
		{
			if(allPopUps[i].myState == pState)
			{
				if(!allPopUps[i].gameObject.activeSelf || changed)
				{
					allPopUps[i].MakeEnter();
				}
				// This is set whenever a matching panel exists, even one already showing. Only a
				// panel finishing its exit clears it.
				isAnimating = true;
			}
			else
			{
				if(allPopUps[i].gameObject.activeSelf)
				{
					allPopUps[i].MakeExit();
				}
			}
		}
	}

	private void SetBackground(bool pActive)
	{
		if(pActive)
		{
			if(!isBackgroundActive)
			{
				// A fade-out still running, and its pending deactivation, are stopped.
				LeanTween.cancel(this.gameObject);
				// Dimming runs from 0 to 0.35 alpha over a fifth of time, 0.2 seconds at the
				// default of 1.
				LeanTween.value(this.gameObject, SetAlpha, 0.0f, 0.35f, time/5.0f).setEase(LeanTweenType.easeInSine);
				isBackgroundActive = true;

				background.gameObject.SetActive(true);
			}
		}
		else
		{
			if(isBackgroundActive)
			{
				LeanTween.value(this.gameObject, SetAlpha, 0.35f, 0.0f, time/5.0f).setEase(LeanTweenType.easeOutSine);
				isBackgroundActive = false;

				// The delay matches the fade, so the background is hidden only after it reaches 0.
				LeanTween.delayedCall(this.gameObject, time/5.0f, Deactive);
			}
		}
	}

	private void Deactive()
	{
		background.gameObject.SetActive(false);
	}

	private void SetAlpha(float a)
	{
		Color c = background.color;
		c.a = a;
		background.color = c;
	}

	private PopUp GetPopUpByType(PopUpState pState)
	{
		for(int i = 0; i < allPopUps.Length; i++)
		{
			if(allPopUps[i].myState == pState)
			{
				return allPopUps[i];
			}
		}
		return null;
	}


}
