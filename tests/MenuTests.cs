/*
 * These tests drive scenes 0 and 1 through the GameTest host. Each test seeds PlayerPrefs first,
 * then loads a scene and feeds script lines ("wait", "call", "key") to Run. It then asserts on the
 * host's printed lines and errors, on the current pop-up state, and on the saved player fields.
 * Reloaded rebuilds GameManager from reloaded prefs, so values can be checked after a restart.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Scenes 0 and 1, settings, pop-up stacking and the saved player state.</summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Clears the static singleton field by reflection so that the next Instance() call builds its
	/// state from the reloaded prefs instead of returning the live object.
	/// </summary>
	internal static GameManager Reloaded()
	{
		typeof(GameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// Prefs must be reloaded before Instance() runs, or the new manager would read stale
		// values.
		PlayerPrefs.Reload();
		return GameManager.Instance();
	}

	/// <summary>
	/// First() throws when the scene holds no T, so a missing component fails the test right here.
	/// </summary>
	internal static T One<T>() { return Host.FindAll<T>().First(); }

	internal static PopUpState PopUp { get { return PopUpManager.Instance().currentPopUpState; } }

	[Fact]
	public void IntroTurnsTheLogoThenLoadsTheStartScreen()
	{
		Load(0);
		IntroAnimation intro = One<IntroAnimation>();
		Assert.Equal(345, intro.middle.transform.eulerAngles.z, 1);
		Run("wait 1.1");
		// DeltaAngle folds wrap-around, so a reading of 359.98 counts as -0.02 and rounds to 0.
		Assert.Equal(0, Mathf.DeltaAngle(0, intro.middle.transform.eulerAngles.z), 1);
		Assert.Equal(0.5f, intro.shine.color.a, 2);
		// The intro scene is still loaded at 1.1 s, and the start screen must be loaded by about
		// 1.9 s.
		Assert.Equal(0, Application.loadedLevel);
		Run("wait 0.8");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Host.errors);
	}

	[Theory]
	[InlineData("call StartGUI.Quit")]
	[InlineData("key Escape")]
	public void StartScreenOpensTheQuitPopUpAndPlayLoadsTheMap(string pLine)
	{
		Load(1);
		// The Quit button and the Escape key must both reach the same quit pop-up; the 1.1 s wait
		// lets it finish opening.
		Run(pLine, "wait 1.1");
		Assert.Equal(PopUpState.QUIT, PopUp);
		Assert.Contains("QUIT/title: Quit the game?", Show());
		Run("call StartGUI.Play", "wait 0.3");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Empty(Host.errors);
	}

	[Theory]
	[InlineData(true, 10, true)]
	[InlineData(true, 40, false)]
	[InlineData(false, 10, false)]
	public void QuitSchedulesRefillAndComeBackNotificationsThenQuits(bool pNotif, int pMinutesAgo, bool pRefill)
	{
		PlayerPrefs.SetInt("notif", pNotif ? 1 : 0);
		PlayerPrefs.SetInt("heart", 3);
		PlayerPrefs.SetInt("dateSet", 1);
		// The last date is stored as a tick string, pMinutesAgo minutes in the past.
		PlayerPrefs.SetString("lastDate", DateTime.Now.AddMinutes(-pMinutesAgo).Ticks.ToString());
		Load(1);
		Run("key Escape", "wait 1", "call QuitPopUp.Quit");
		string refill = Host.output.FirstOrDefault(l => l.StartsWith("[notify] 1 "));
		Assert.Equal(pRefill, refill != null);
		// The third field is the delay: with 10 minutes elapsed it must lie between 1190 and 1200
		// seconds, and with 40 minutes elapsed no notification 1 is printed at all.
		if (pRefill) Assert.InRange(long.Parse(refill.Split(' ')[2]), 1190, 1200);
		// 86400 and 604800 are one day and one week in seconds, and they are scheduled only when
		// notifications are on.
		Assert.Equal(pNotif, Printed("[notify] 2 86400 Come back. We miss you..."));
		Assert.Equal(pNotif, Printed("[notify] 3 604800 Come back. We still miss you..."));
		// Quitting must come after all scheduling output.
		Assert.Equal("[quit]", Host.output.Last());
		Assert.True(Application.quit);
	}

	[Theory]
	[InlineData(1, "[music] playing")]
	[InlineData(0, "[music] muted")]
	public void StartScreenAppliesTheMusicSettingAndCancelsNotifications(int pMusic, string pLine)
	{
		PlayerPrefs.SetInt("music", pMusic);
		Load(1);
		Assert.True(Printed(pLine));
		// Loading the start screen cancels the ids 1 to 3 that quitting schedules.
		foreach (string id in new[] { "1", "2", "3" }) Assert.True(Printed("[cancel] " + id));
	}

	[Fact]
	public void HomeButtonsLogTheirEventAndAct()
	{
		Load(1);
		// Each button must log its event as well as perform its action.
		Run("call Settings.Alderen", "call Settings.FaceBook", "call Settings.Share", "call Settings.Setting", "wait 1.1");
		string[] lines = { "[event] Homepage", "[url] http://www.studio.example", "[event] Facebook",
			"[url] " + GameManager.FACEBOOKLINK, "[event] Share", "[event] Settings" };
		foreach (string l in lines) Assert.True(Printed(l), l);
		Assert.Contains(Host.output, l => l.StartsWith("[share] ") && l.EndsWith(GameManager.gameLink));
		Assert.Equal(PopUpState.SETTINGS, PopUp);
	}

	[Fact]
	public void SettingsTogglesAreSavedAndApplied()
	{
		Load(1);
		Run("call Settings.Setting", "wait 1.1");
		Assert.True(One<SettingsPopUp>().soundToggle.IsOn);
		Run("call SettingsPopUp.ToggleSound", "call SettingsPopUp.ToggleMusic", "call SettingsPopUp.ToggleNotif");
		Assert.True(MasterAudio.IsBusMuted("SFX"));
		Assert.Equal("[music] muted", Host.output.Last());
		GameManager gm = Reloaded();
		Assert.False(gm.useSound || gm.useMusic || gm.notif);
		// The bus is unmuted by hand, so the next assertion proves that loading reapplies the
		// saved mute.
		MasterAudio.UnmuteBus("SFX");
		Load(1);
		Run("call Settings.Setting", "wait 1.1");
		SettingsPopUp pop = One<SettingsPopUp>();
		Assert.False(pop.soundToggle.IsOn || pop.musicToggle.IsOn || pop.notificationsToggle.IsOn);
		Assert.True(MasterAudio.IsBusMuted("SFX"));
		// Toggling sound off then on again must unmute the bus.
		Run("call SettingsPopUp.ToggleSound", "call SettingsPopUp.WatchMovie", "call SettingsPopUp.CharacterSelect", "wait 1.1");
		Assert.False(MasterAudio.IsBusMuted("SFX"));
		Assert.True(Printed("[movie] trailer tilt-SD.mp4"));
		Assert.Equal(PopUpState.CHARACTER, PopUp);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void StartScreenAnimationCarriesToysToBubbles()
	{
		Load(1);
		Intro intro = Intro.Instance();
		Vector3 pinkStart = intro.pinkMonster.transform.position;
		Run("wait 2.1");
		Assert.Equal(0, intro.logo.color.a, 2);
		Assert.Equal(1, intro.button.color.a, 2);
		Run("wait 0.7");
		Assert.Equal(0, intro.toys[0].GetComponent<ToyShadowHelper>().Shadow.GetComponent<tk2dSprite>().color.a, 2);
		Run("wait 14");
		foreach (GameObject toy in intro.toys)
		{
			Assert.NotNull(toy.GetComponent<ToyBounce>());
			Assert.Contains(intro.bubbles, b => Vector3.Distance(b.bubble.transform.position, toy.transform.position) < 0.1f);
		}
		// After the full run, the pink monster is back within 0.01 units of where it started.
		Assert.True(Vector3.Distance(pinkStart, intro.pinkMonster.transform.position) < 0.01f);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void FirstStartValuesAndSavedStateSurviveAReload()
	{
		GameManager gm = GM;
		Assert.Equal(new[] { 5, 0, 1, 1 }, new[] { gm.heart, gm.diamonds, gm.startNumber, gm.characterNumber });
		Assert.True(gm.useSound && gm.useMusic && gm.notif && !gm.dateSet);
		Assert.All(gm.levelStars, s => Assert.Equal(-1, s));
		Assert.Equal(60, gm.levelStars.Length);
		gm.SetHeart(2);
		gm.CheckHeartTime();
		// A second, lower result for level 1 must not replace the 2 stars stored at index 0.
		gm.SetLevelWon(1, 2);
		gm.SetLevelWon(1, 1);
		// After the heart drops, CheckHeartTime records a date, and the reload must return exactly
		// this value.
		DateTime started = gm.lastDate;
		gm = Reloaded();
		Assert.Equal(new[] { 2, 2 }, new[] { gm.heart, gm.levelStars[0] });
		Assert.True(gm.dateSet);
		Assert.Equal(started, gm.lastDate);
	}

	[Fact]
	public void ClosingAStackedPopUpReturnsOnceToTheRememberedOneAndOneReopenedWhileLeavingStays()
	{
		Load(1);
		PopUpManager m = PopUpManager.Instance();
		// CHARACTER is shown with SETTINGS remembered, so the first close returns to SETTINGS and
		// the second close clears to NONE.
		m.SetPopUpLast(PopUpState.CHARACTER, PopUpState.SETTINGS);
		m.RemovePopUps();
		Assert.Equal(PopUpState.SETTINGS, PopUp);
		m.RemovePopUps();
		Assert.Equal(PopUpState.NONE, PopUp);
		Run("wait 1.1");
		Assert.False(m.popUpActive || m.background.gameObject.activeSelf);
		Assert.All(m.allPopUps, p => Assert.False(p.gameObject.activeSelf));
		// Settings is reopened only 0.5 s after being closed, and it must still end up open and
		// centred.
		Run("call Settings.Setting", "wait 1.1", "call PopUpManager.RemovePopUps", "wait 0.5", "call Settings.Setting", "wait 1.1");
		Assert.Contains("SETTINGS/title: Settings", Show());
		Assert.Equal(Vector3.zero, m.allPopUps.Single(p => p.myState == PopUpState.SETTINGS).transform.localPosition);
	}
}
