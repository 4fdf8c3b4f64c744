/*
 * Button handlers that log an analytics event and then open a web page, share the game link
 * through the Android bridge, or show the settings pop-up.
 */
using UnityEngine;

public class Settings : MonoBehaviour {

	
	void Start () {
	}
	
	void Update () {
	}

	public void Alderen()
	{
		FlurryAnalytics.Instance().LogEvent("Homepage");
		Application.OpenURL("http://www.studio.example");
	}

	public void FaceBook()
	{
		FlurryAnalytics.Instance().LogEvent("Facebook");
		Application.OpenURL(GameManager.FACEBOOKLINK);
	}

	public void Share()
	{
		FlurryAnalytics.Instance().LogEvent("Share");
		// The share text ends with GameManager.gameLink, so the message carries its current link.
		AndroidBridgeManager.Instance().Share("Bubble Shooter Monster", "Check out 'Bubble Shooter Monsters' for Android. Download for free: "+GameManager.gameLink, "Share with:");
	}

	public void Setting()
	{
		FlurryAnalytics.Instance().LogEvent("Settings");
		PopUpManager.Instance().SetPopUp(PopUpState.SETTINGS);
	}

	public void GooglePlay(){
	}


}
