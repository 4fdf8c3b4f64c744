using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The host's commands and the engine rules the game rests on: copies, scene loads, tweens, saves, errors.
/// </summary>
public class HostTests : GameTest
{
	static string Out(Action pAction)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { pAction(); } finally { Console.SetOut(old); }
		return w.ToString();
	}

	static string Session(string pInput)
	{
		Console.SetIn(new StringReader(pInput));
		return Out(Program.Main);
	}

	[Fact]
	public void ReadmeExampleReachesTheGameAndShoots()
	{
		Host.LoadScene(0);
		string o = Out(() => Run("wait 2.5", "show", "call StartGUI.Play", "wait 1", "show", "call CharacterPopUp.Boy", "wait 1",
			"call LevelButton.PlayLevel 1", "wait 1", "show", "call LevelShop.PlayLevel", "wait 1", "show", "touch 320 700", "wait 2", "show"));
		Assert.Equal(3, Application.loadedLevel);
		Assert.Contains("scene 1, pop-up NONE\n  logo/logoText: Bubble Shooter Monsters", o.Replace("\r", ""));
		Assert.Contains("scene 2, pop-up CHARACTER", o);
		Assert.Contains("LEVELSTART/levelName: Level 1", o);
		Assert.Contains("GUIManager/bubbleLeft: 28", o);
		Assert.Contains("GUIManager/bubbleLeft: 27", o);
		Assert.True(Printed("[sound] Shoot"));
		Assert.Equal(4, GM.heart);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ALineThatCannotRunSaysWhyAndTheLoopGoesOn()
	{
		string o = Session("jump 1\ncall Nobody.Play\ncall StartGUI.Play\nwait\nwait 2.5\nshow\n");
		Assert.Contains("cannot run 'jump 1': unknown command", o);
		Assert.Contains("cannot run 'call Nobody.Play': no type Nobody", o);
		Assert.Contains("cannot run 'call StartGUI.Play': no active StartGUI", o);
		Assert.Contains("cannot run 'wait': ", o);
		Assert.Contains("scene 1, pop-up NONE", o);
	}

	[Fact]
	public void CallWithANumberPicksTheNthComponent()
	{
		PlayerPrefs.SetInt("startNumber", 2);
		PlayerPrefs.SetInt("level1", 3);
		PlayerPrefs.SetInt("level2", 1);
		Load(2);
		Run("call LevelButton.PlayLevel 3", "wait 1");
		Assert.Contains("LEVELSTART/levelName: Level 3", Show());
		Assert.Equal(3, GM.maxLevel);
	}

	[Fact]
	public void EachMapButtonCopyDrivesItsOwnTexts()
	{
		PlayerPrefs.SetInt("startNumber", 2);
		Load(2);
		LevelButton[] b = Host.FindAll<LevelButton>().ToArray();
		Assert.Equal(60, b.Length);
		for (int i = 0; i < b.Length; i++)
		{
			Assert.Equal((i + 1).ToString(), b[i].numberDisabled.text);
			Assert.True(b[i].numberDisabled.transform.parent.parent == b[i].transform);
		}
		Assert.True(b[0].stateActive.activeSelf && !b[0].stateDisabled.activeSelf && b[1].stateDisabled.activeSelf);
		string shown = Show();
		Assert.Contains("stateActive/numberActive: 1", shown);
		Assert.Contains("stateDisabled/numberDisabled: 2", shown);
	}

	[Fact]
	public void ASceneLoadPutsAwayTheOldSceneAndWakesTheNewOneWhole()
	{
		PlayerPrefs.SetInt("startNumber", 2);
		Load(1);
		StartGUI start = StartGUI.Instance();
		Load(2);
		Assert.True(start == null);
		Assert.Empty(Host.FindAll<StartGUI>());
		Assert.All(PopUpManager.Instance().allPopUps, p => Assert.False(p.gameObject.activeSelf));
		string shown = Show();
		Assert.StartsWith("scene 2, pop-up NONE", shown);
		Assert.Contains("MenuGUI/stars: 0/180", shown);
		Run("call LevelButton.PlayLevel 1");
		Assert.True(LevelShop.Instance() != null && !LevelShop.Instance().heart.gameObject.activeSelf);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheIntroTweensThenFadesToTheStartScreenWhoseCoroutinesRun()
	{
		Load(0);
		IntroAnimation logo = Host.FindAll<IntroAnimation>().Single();
		Host.Wait(1.2f);
		Assert.Equal(0.5f, logo.shine.color.a, 3);
		Assert.Equal(0, Mathf.DeltaAngle(0, logo.middle.transform.eulerAngles.z), 2);
		Host.Wait(0.4f);
		Assert.Equal(0, Application.loadedLevel);
		Host.Wait(0.3f);
		Assert.Equal(1, Application.loadedLevel);
		Intro intro = Intro.Instance();
		Vector3 pink = intro.pinkMonster.transform.position;
		Host.Wait(2.7f);
		Assert.NotEqual(pink, intro.pinkMonster.transform.position);
		Assert.Equal(1f, intro.button.color.a, 3);
		Assert.Single(Host.FindAll<ShadowDisappear>());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ThePlayersStateFromAPreviousRunShowsOnTheMap()
	{
		Load(0);
		GM.diamonds = 40;
		GM.SetDiamonds();
		GM.SetStartNumber(2);
		GM.SetLevelWon(1, 3);
		Host.Reset();
		typeof(GameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		PlayerPrefs.Reload();
		string o = Session("wait 2.5\ncall StartGUI.Play\nwait 1\nshow\n");
		Assert.Contains("scene 2, pop-up NONE", o);
		Assert.Contains("MenuGUI/diamonds: 40", o);
		Assert.Contains("MenuGUI/stars: 3/180", o);
		Assert.Contains("stateActive/numberActive: 2", o);
	}

	[Fact]
	public void AScriptExceptionIsRecordedAndTheFrameGoesOn()
	{
		PlayerPrefs.SetString("lastDate", "-1");
		Load(0);
		Assert.StartsWith("[error] IntroAnimation.Awake: ", Host.errors.First());
		Host.Wait(2);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("button/playText: Play", Show());
	}
}
