/*
 * Runs the start screen: it initialises GameManager on Awake, then applies the music setting and
 * cancels notifications on Start. It moves the settings and logo anchors when an ad shows or
 * hides, and it opens the quit pop-up or loads the level scene.
 */
using UnityEngine;

public class StartGUI : MonoBehaviour {

	public tk2dCameraAnchor settingsAnchor;
	public tk2dCameraAnchor logoAnchor;

	public static StartGUI _instance = null;
	public static StartGUI Instance(){
		return _instance;
	}

	void Awake () {
		_instance = this;
		GameManager.Instance().Init();
	}


	public void AdShown()
	{
		Vector2 offSet = settingsAnchor.AnchorOffsetPixels;
		// Both anchors move up by 105 pixels while the ad shows; AdHidden restores 0 and 75.
		offSet.y = 105;
		settingsAnchor.AnchorOffsetPixels = offSet;

		offSet = logoAnchor.AnchorOffsetPixels;
		offSet.y = 180;
		logoAnchor.AnchorOffsetPixels = offSet;
	}

	public void AdHidden()
	{
		Vector2 offSet = settingsAnchor.AnchorOffsetPixels;
		offSet.y = 0;
		settingsAnchor.AnchorOffsetPixels = offSet;

		offSet = logoAnchor.AnchorOffsetPixels;
		offSet.y = 75;
		logoAnchor.AnchorOffsetPixels = offSet;
	}

	// Use this for initialization
	void Start () {
		if(!GameManager.Instance().useMusic)
		{	
			MasterAudio.MutePlaylist("PlaylistController");
		}
		else
		{
			MasterAudio.UnmutePlaylist("PlaylistController");
		}

		AndroidBridgeManager.Instance().CancelNotification(1);
		AndroidBridgeManager.Instance().CancelNotification(2);
		AndroidBridgeManager.Instance().CancelNotification(3);
	}


	// Update is called once per frame
	void Update () {
		// Escape is ignored while isAnimating is set, so a quit request cannot start during a
		// pop-up transition.
		if(Input.GetKeyDown(KeyCode.Escape) && !PopUpManager.Instance().isAnimating)
		{
			PopUpManager.Instance().SetPopUp(PopUpState.QUIT);
		}
	}

	public void Play()
	{
		CameraFade.LoadLevel(2, 0.25f, 0.25f, Color.white);
	}

	public void Quit()
	{
		PopUpManager.Instance().SetPopUp(PopUpState.QUIT);
	}
}
