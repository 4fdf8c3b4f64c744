/*
 * Keeps the player's progress and settings in one instance made on the first Instance call, which
 * also runs Init. Callers change a field, then call its Set method, or they call a Set method that
 * takes the new value. Heart refill timing rests on lastDate and dateSet, which are written
 * together so a restart resumes the same timer. Stars per level are kept one-based by level number
 * and zero-based in the array.
 */
using UnityEngine;
using System;

/// <summary>
/// The player's state, kept in PlayerPrefs: Init reads it, each Set... writes its part.
/// currentLevel, maxLevel, stars, characterMove and returnFromGame live only in memory.
/// </summary>
public class GameManager
{
	public const string FACEBOOKLINK = "http://www.studio.example/facebook";
	public const string gameLink = "http://www.studio.example/game";

	public int heart, diamonds;
	public int trajNum, allNum, atomNum, bombNum, lineNum, pacNum;
	public int currentLevel = 1, maxLevel = 1;
	/// <summary>
	/// This sets the length of levelStars and the keys read by Init, "level1" to "level60".
	/// </summary>
	public int totalLevelNum = 60;
	public int[] levelStars;
	public int stars;
	public bool characterMove, returnFromGame;
	public int characterNumber = 1, startNumber = 1;
	public bool useSound = true, useMusic = true, notif = true;
	public STORE store = STORE.GOOGLEPLAY;
	public bool dateSet;
	public DateTime lastDate;

	static GameManager _instance;

	public static GameManager Instance()
	{
		if (_instance == null)
		{
			_instance = new GameManager();
			_instance.Init();
		}
		return _instance;
	}

	public void Init()
	{
		heart = PlayerPrefs.GetInt("heart", 5);
		diamonds = PlayerPrefs.GetInt("diamonds", 0);
		trajNum = PlayerPrefs.GetInt("trajNum", 0);
		allNum = PlayerPrefs.GetInt("allNum", 0);
		atomNum = PlayerPrefs.GetInt("atomNum", 0);
		bombNum = PlayerPrefs.GetInt("bombNum", 0);
		lineNum = PlayerPrefs.GetInt("lineNum", 0);
		pacNum = PlayerPrefs.GetInt("pacNum", 0);
		levelStars = new int[totalLevelNum];
		for (int i = 0; i < totalLevelNum; i++)
		{
			// -1 marks an unplayed level, so any result of 0 or more beats it in SetLevelWon.
			levelStars[i] = PlayerPrefs.GetInt("level" + (i + 1), -1);
		}
		characterNumber = PlayerPrefs.GetInt("character", 1);
		startNumber = PlayerPrefs.GetInt("startNumber", 1);
		useSound = PlayerPrefs.GetInt("sound", 1) == 1;
		useMusic = PlayerPrefs.GetInt("music", 1) == 1;
		notif = PlayerPrefs.GetInt("notif", 1) == 1;
		// The stored timer flag is only restored while a heart is missing; with five hearts it
		// reads as false.
		dateSet = heart < 5 && PlayerPrefs.GetInt("dateSet", 0) == 1;
		long ticks;
		// If parsing fails, ticks stays 0 and lastDate becomes the earliest DateTime.
		long.TryParse(PlayerPrefs.GetString("lastDate", "0"), out ticks);
		lastDate = new DateTime(ticks);
	}

	/// <summary>
	/// Starts the 30-minute refill timer when a heart is missing and no timer runs.
	/// </summary>
	public void CheckHeartTime()
	{
		if (heart < 5 && !dateSet)
		{
			// The start time is set before SetDateSet, so it is written together with the flag.
			lastDate = DateTime.Now;
			SetDateSet(true);
		}
	}

	public void SetDateSet(bool pSet)
	{
		dateSet = pSet;
		PlayerPrefs.SetInt("dateSet", pSet ? 1 : 0);
		// PlayerPrefs has no long setter, so the ticks are stored as a string and parsed back in
		// Init.
		PlayerPrefs.SetString("lastDate", lastDate.Ticks.ToString());
	}

	/// <summary>
	/// Writes the current field, for callers that changed heart directly.
	/// </summary>
	public void SetHeart()
	{
		PlayerPrefs.SetInt("heart", heart);
	}

	public void SetHeart(int pHeart)
	{
		heart = pHeart;
		SetHeart();
	}

	public void SetDiamonds()
	{
		PlayerPrefs.SetInt("diamonds", diamonds);
	}

	public void SetBoosterTraj(int pNum)
	{
		trajNum = pNum;
		PlayerPrefs.SetInt("trajNum", pNum);
	}

	public void SetBoosterAll(int pNum)
	{
		allNum = pNum;
		PlayerPrefs.SetInt("allNum", pNum);
	}

	public void SetBoosterAtom(int pNum)
	{
		atomNum = pNum;
		PlayerPrefs.SetInt("atomNum", pNum);
	}

	public void SetBoosterBomb(int pNum)
	{
		bombNum = pNum;
		PlayerPrefs.SetInt("bombNum", pNum);
	}

	public void SetBoosterLine(int pNum)
	{
		lineNum = pNum;
		PlayerPrefs.SetInt("lineNum", pNum);
	}

	public void SetBoosterPack(int pNum)
	{
		pacNum = pNum;
		PlayerPrefs.SetInt("pacNum", pNum);
	}

	/// <summary>
	/// Rewrites all six booster counts from their fields, e.g. after several were changed in place.
	/// </summary>
	public void SetAllBooster()
	{
		SetBoosterTraj(trajNum);
		SetBoosterAll(allNum);
		SetBoosterAtom(atomNum);
		SetBoosterBomb(bombNum);
		SetBoosterLine(lineNum);
		SetBoosterPack(pacNum);
	}

	public void SetCharacter(int pNumber)
	{
		characterNumber = pNumber;
		PlayerPrefs.SetInt("character", pNumber);
	}

	public void SetStartNumber(int pNumber)
	{
		startNumber = pNumber;
		PlayerPrefs.SetInt("startNumber", pNumber);
	}

	public void SetSound(bool pOn)
	{
		useSound = pOn;
		PlayerPrefs.SetInt("sound", pOn ? 1 : 0);
	}

	public void SetMusic(bool pOn)
	{
		useMusic = pOn;
		PlayerPrefs.SetInt("music", pOn ? 1 : 0);
	}

	public void SetNotif(bool pOn)
	{
		notif = pOn;
		PlayerPrefs.SetInt("notif", pOn ? 1 : 0);
	}

	/// <summary>
	/// pLevel is one-based. Keeps the best stars; winning the newest level walks the map character on.
	/// </summary>
	public void SetLevelWon(int pLevel, int pStars)
	{
		// Level 1 is index 0, so pLevel must be from 1 to totalLevelNum. With 2 stars stored, a
		// new result of 1 leaves 2.
		if (pStars > levelStars[pLevel - 1])
		{
			levelStars[pLevel - 1] = pStars;
			PlayerPrefs.SetInt("level" + pLevel, pStars);
		}
		// The flag is raised only for the highest reached level below the last; maxLevel itself is
		// not changed here.
		if (pLevel == maxLevel && pLevel < totalLevelNum)
		{
			characterMove = true;
		}
	}
}
