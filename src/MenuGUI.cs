/*
 * Drives the menu's heart, diamond and star counters, reading totals from GameManager and opening
 * shop pop-ups through PopUpManager. Other scripts reach it through the static instance set in
 * Awake, which also initialises GameManager before any Start runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuGUI : MonoBehaviour {

	public tk2dTextMesh hearts;
	public tk2dTextMesh diamonds;
	public tk2dTextMesh stars;

	public tk2dSprite heart;

	public static MenuGUI _instance = null;
	public static MenuGUI Instance(){
		return _instance;
	}

	void Awake () {
		_instance = this;
		GameManager.Instance().Init();
	}

	// Use this for initialization
	void Start () {
		// Hearts are shown against a fixed maximum of 5, the same cap ShowHeartShop checks.
		SetHearts(GameManager.Instance().heart, 5);
		SetDiamonds(GameManager.Instance().diamonds);

	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			CameraFade.LoadLevel(1, 0.25f, 0.25f, Color.white);
		}
	}

	public void SetHearts(int pHearts, int pmaxHearts){
		hearts.text = pHearts+"/"+pmaxHearts;
	}

	public void SetHearts()
	{
		SetHearts(GameManager.Instance().heart, 5);
	}

	public void SetDiamonds(int pDiamonds)
	{
		diamonds.text = pDiamonds.ToString();
	}

	public void SetDiamonds()
	{
		SetDiamonds(GameManager.Instance().diamonds);
	}

	public void SetDiamondsAnimation()
	{
		// The diamond text spins one full turn over 1.5 seconds, and the delayed refresh fires as
		// the spin ends, so the new count appears only afterwards.
		LeanTween.rotateAroundLocal(diamonds.gameObject, Vector3.forward, 360, 1.5f).setEase(LeanTweenType.easeSpring);
		LeanTween.delayedCall(1.5f, SetDiamonds);
	}

	public void SetStars(int pStars, int pMaxStars)
	{
		stars.text = pStars+"/"+pMaxStars;
	}

	public void ShowShop()
	{
		var parameters = new Dictionary<string, string>();
		parameters.Add("Action", "Show");
		FlurryAnalytics.Instance().LogEvent("Shop", parameters);

		// Opening the shop over the level-start pop-up records that pop-up, so closing the shop
		// through RemovePopUps returns to it instead of clearing everything.
		if(PopUpManager.Instance().currentPopUpState == PopUpState.LEVELSTART)
		{
			PopUpManager.Instance().SetPopUpLast(PopUpState.SHOP, PopUpState.LEVELSTART);
		}
		else
		{
			PopUpManager.Instance().SetPopUp(PopUpState.SHOP);
		}
	}

	public void ShowHeartShop()
	{
		// At full hearts the call does nothing: no sound, no pop-up, no analytics event.
		if(GameManager.Instance().heart < 5)
		{
			MasterAudio.PlaySoundAndForget("Button");

			if(PopUpManager.Instance().currentPopUpState == PopUpState.LEVELSTART)
			{
				PopUpManager.Instance().SetPopUpLast(PopUpState.HEARTSHOP, PopUpState.LEVELSTART);
			}
			else
			{
				PopUpManager.Instance().SetPopUp(PopUpState.HEARTSHOP);
			}
			var parameters = new Dictionary<string, string>();
			parameters.Add("Action", "Show");
			FlurryAnalytics.Instance().LogEvent("Heart Shop", parameters);
		}
	}

}
