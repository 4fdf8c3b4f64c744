/*
 * Exercises the command host end to end. The first test runs a session through Run and captures
 * the console, walking from the start screen through the map and level-start pop-up into a level
 * and one shot. The second pipes a script into Program.Main and expects each line that cannot run
 * to print its reason while the lines after it still run.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The host's commands: the README example and a line that cannot run.
/// </summary>
public class HostTests : GameTest
{
	static string Session(string pInput)
	{
		// Main reads commands from Console.In, so the script becomes its input and Out collects
		// everything printed.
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
		Assert.Contains("scene 1, pop-up NONE", o);
		Assert.Contains("scene 2, pop-up CHARACTER", o);
		Assert.Contains("LEVELSTART/levelName: Level 1", o);
		// 28 before the shot and 27 after: the touch spent one bubble.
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
}
