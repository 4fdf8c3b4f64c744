/*
 * Sells a heart refill for diamonds: BuyHearts spends 20 diamonds to set hearts to 5, pushes the
 * new counts through GameManager and MenuGUI, closes the popup and logs the purchase, or opens the
 * shop popup when diamonds fall short.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeartShop : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {

	}

	public void BuyHearts()
	{
		// With 5 or more hearts and at least 20 diamonds, neither branch runs and nothing changes.
		if (GameManager.Instance().heart < 5 && GameManager.Instance().diamonds >= 20) {
			GameManager.Instance().heart = 5;
			GameManager.Instance().diamonds -= 20;//20 is cost of hearts;
			GameManager.Instance().SetDiamonds ();
			MenuGUI.Instance().SetDiamonds();
			GameManager.Instance().SetHeart();
			MenuGUI.Instance().SetHearts();
			GameManager.Instance ().dateSet = false;

			PopUpManager.Instance().SetPopUp(PopUpState.NONE);
			Dictionary<string,string> h = new Dictionary<string, string>();
			h.Add("Action","Bought");
			FlurryAnalytics.Instance().LogEvent("Heart Shop",h,false);
		}
		else if(GameManager.Instance().diamonds < 20)
		{
			PopUpManager.Instance().SetPopUpLast(PopUpState.SHOP, PopUpState.HEARTSHOP);
		}
		Debug.Log ("BuyHearts");
	}

}
