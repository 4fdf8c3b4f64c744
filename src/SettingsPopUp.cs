using UnityEngine;

public class SettingsPopUp : MonoBehaviour {

	public tk2dUIToggleControl soundToggle;
	public tk2dUIToggleControl musicToggle;
	public tk2dUIToggleControl notificationsToggle;

	void Start () {
		soundToggle.IsOn = GameManager.Instance().useSound;
		musicToggle.IsOn = GameManager.Instance().useMusic;
		notificationsToggle.IsOn = GameManager.Instance().notif;

		if(GameManager.Instance().useSound)
		{
			MasterAudio.UnmuteBus("SFX");
		}
		else
		{
			MasterAudio.MuteBus("SFX");
		}
	}
	
	void Update () {
	
	}

	public void WatchMovie()
	{
#if UNITY_ANDROID
		Handheld.PlayFullScreenMovie("trailer tilt-SD.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
#endif
	}

	public void CharacterSelect()
	{
		PopUpManager.Instance().SetPopUp(PopUpState.CHARACTER);
	}

	public void ToggleMusic()
	{
		GameManager.Instance().useMusic = !GameManager.Instance().useMusic;

		GameManager.Instance().SetMusic(GameManager.Instance().useMusic);

		if(GameManager.Instance().useMusic)
		{
			MasterAudio.UnmutePlaylist("PlaylistController");
		}
		else
		{
			MasterAudio.MutePlaylist("PlaylistController");
		}
	}

	public void ToggleSound()
	{
		GameManager.Instance().useSound = !GameManager.Instance().useSound;
		GameManager.Instance().SetSound(GameManager.Instance().useSound);

		if(GameManager.Instance().useSound)
		{
			MasterAudio.UnmuteBus("SFX");
		}
		else
		{
			MasterAudio.MuteBus("SFX");
		}
	}

	public void ToggleNotif()
	{
		GameManager.Instance().notif = !GameManager.Instance().notif;
		GameManager.Instance().SetNotif(GameManager.Instance().notif);
	}
}
