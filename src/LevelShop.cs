/*
 * Backs the level-start popup. SetLevelShop loads the chosen level, records it as GameManager's
 * currentLevel, and enables booster slots by level range, flashing the slot unlocked at exactly
 * that level. PlayLevel spends one heart and fades into scene index 3, or opens the heart shop
 * when none are left. The Buy methods trade diamonds for one booster each, refresh the counts
 * through UpdateBoosterNum and log the purchase to Flurry, or open the diamond shop when the
 * balance is short.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LevelShop : MonoBehaviour {


	public tk2dTextMesh levelName;
    public tk2dTextMesh levelName2;
	public tk2dSprite heart;
	public GameObject buttonPosition;

	public MenuBooster[] menuBooster;

	public static LevelShop _instance = null;


    /// <summary>
    /// Set once a heart has been spent so repeated taps on Play cannot spend more hearts or restart
    /// the load.
    /// </summary>
    bool isAnimating = false;


    public GameObject Available;
    public GameObject NotAvailable;


	public static LevelShop Instance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;

        heart.gameObject.SetActive(false);
	}


	// Use this for initialization
	void Start ()
	{
	    isAnimating = false;
	}

	// Update is called once per frame
	void Update ()
	{
	    
	}

	void MakeHeartAnimation()
	{
		if (GameManager.Instance().heart > 0)
		{
            isAnimating = true;


		    // The heart is spent before the scene fade starts; GameManager's SetHeart and then the
		    // menu GUI are updated so both show the new count.
		    GameManager.Instance().heart--;
			GameManager.Instance().SetHeart();
            MenuGUI.Instance().SetHearts();
            LoadLevel();
		}
		else
		{
			// With no hearts the level does not start; the heart shop popup opens with LEVELSTART
			// passed as the second state.
			PopUpManager.Instance().SetPopUpLast(PopUpState.HEARTSHOP, PopUpState.LEVELSTART);
		}
	}

	void LoadLevel()
	{
        CameraFade.LoadLevel(3, 0.25f, 0.25f, Color.white);
	}


	void SetAlpha(float pAlpha)
	{
		Color col = heart.color;
		col.a = pAlpha;
		heart.color = col;
	}

	public void SetLevelShop(int pLevelNumber)
	{
		// pLevelNumber is one-based, so level 1 reads Waves[0].
		Level lev = LevelLoader.LoadLevel(Singleton<LevelData>.Instance.Waves[pLevelNumber - 1].name);

		GameManager.Instance().currentLevel = pLevelNumber;

		levelName.text = "Level " + pLevelNumber;
	    levelName2.text = "Level " + pLevelNumber;

        // These ranges replace the level's own booster list from level 4 upward; below 4 the
        // loaded list is kept. Example: level 25 falls in 20 to 29 and gets {0, 1, 2}, so slots 0
        // to 2 are enabled and 3 to 5 disabled.
        if (GameManager.Instance().currentLevel >= 4 && GameManager.Instance().currentLevel < 10)
        {
            lev.booster = new int[] { 0 };
        }

        if (GameManager.Instance().currentLevel >= 10 && GameManager.Instance().currentLevel < 20)
        {
            lev.booster = new int[] { 0, 1 };
        }

        if (GameManager.Instance().currentLevel >= 20 && GameManager.Instance().currentLevel < 30)
        {
            lev.booster = new int[] { 0, 1, 2 };
        }

        if (GameManager.Instance().currentLevel >= 30 && GameManager.Instance().currentLevel < 40)
        {
            lev.booster = new int[] { 0, 1, 2, 3 };
        }

        if (GameManager.Instance().currentLevel >= 40 && GameManager.Instance().currentLevel < 50)
        {
            lev.booster = new int[] { 0, 1, 2, 3, 4 };
        }

        if (GameManager.Instance().currentLevel >= 50)
        {
            lev.booster = new int[] { 0, 1, 2, 3, 4, 5 };
        }

		for (int i = 0; i < menuBooster.Length; i++)
		{
			if (ArrayContains(lev.booster, i))
			{
			    menuBooster[i].SetBoosterActive(true);


                // Only the slot unlocked at exactly this level plays its New effect, e.g. level 10
                // flashes slot 1 alone.
                if (GameManager.Instance().currentLevel == 4 && i == 0)
                {
                    menuBooster[i].New();
                }

                if (GameManager.Instance().currentLevel == 10 && i == 1)
                {
                    menuBooster[i].New();
                }

                if (GameManager.Instance().currentLevel == 20 && i == 2)
                {
                    menuBooster[i].New();
                }

                if (GameManager.Instance().currentLevel == 30 && i == 3)
                {
                    menuBooster[i].New();
                }

                if (GameManager.Instance().currentLevel == 40 && i == 4)
                {
                    menuBooster[i].New();
                }

                if (GameManager.Instance().currentLevel == 50 && i == 5)
                {
                    menuBooster[i].New();
                }
			}
			else
			{
				menuBooster[i].SetBoosterActive(false);
			}
		}

        // An empty booster list swaps the booster area for its not-available view.
        if (lev.booster.Length > 0)
        {
            Available.SetActive(true);
            NotAvailable.SetActive(false);
        }
        else
        {
            Available.SetActive(false);
            NotAvailable.SetActive(true);
        }
	}



	/// <summary>
	/// Linear scan that returns false for an empty array.
	/// </summary>
	bool ArrayContains(int[] pArray, int pNumber)
	{
		for (int i =0; i <pArray.Length; i++)
		{
			if (pArray[i] == pNumber)
			{
				return true;
			}
		}
		return false;
	}

	public void HelpBooster()
	{

		PopUpManager.Instance().SetPopUpLast(PopUpState.HELP, PopUpState.LEVELSTART);

        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("Action", "Help");
        FlurryAnalytics.Instance().LogEvent("LevelShop", parameters, false);
	}

	/// <summary>
	/// isAnimating is cleared only in Start, so after one successful tap further taps do nothing.
	/// </summary>
	public void PlayLevel()
	{
        if (!isAnimating)
        {
            MakeHeartAnimation();
        }
	}

	/// <summary>
	/// Starts each slot's number animation first, then refreshes the diamond display and calls
	/// GameManager's SetDiamonds and SetAllBooster; callers change the counts before calling this.
	/// </summary>
	void UpdateBoosterNum()
	{
		for (int i= 0; i < menuBooster.Length; i++)
		{
			menuBooster[i].UpdateNumbers();
		}

		MenuGUI.Instance().SetDiamonds();

		GameManager.Instance().SetDiamonds();

		GameManager.Instance().SetAllBooster();
	}

	/// <summary>
	/// Costs 5 diamonds; the balance is checked first so it cannot go negative, e.g. 7 diamonds
	/// become 2 and trajNum rises by one.
	/// </summary>
	public void BuyTrajectory()
	{
		if (GameManager.Instance().diamonds >= 5)
		{
			GameManager.Instance().diamonds -= 5;
			GameManager.Instance().trajNum++;

			UpdateBoosterNum();

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("Action", "Buy Trajectory");
            FlurryAnalytics.Instance().LogEvent("LevelShop", parameters, false);
		}
		else
		{
			PopUpManager.Instance().SetPopUpLast(PopUpState.SHOP, PopUpState.LEVELSTART);
		}
	}

	/// <summary>
	/// Costs 10 diamonds for one more allNum, with the same flow as BuyTrajectory.
	/// </summary>
	public void BuyAll()
	{
		if (GameManager.Instance().diamonds >= 10)
		{
			GameManager.Instance().diamonds -= 10;
			GameManager.Instance().allNum++;

			UpdateBoosterNum();

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("Action", "Buy All");
            FlurryAnalytics.Instance().LogEvent("LevelShop", parameters, false);
		}
		else
		{
			PopUpManager.Instance().SetPopUpLast(PopUpState.SHOP, PopUpState.LEVELSTART);
		}
	}

	/// <summary>
	/// Costs 10 diamonds for one more bombNum.
	/// </summary>
	public void BuyBomb()
	{
		if (GameManager.Instance().diamonds >= 10)
		{
			GameManager.Instance().diamonds -= 10;
			GameManager.Instance().bombNum++;

			UpdateBoosterNum();
			

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("Action", "Buy Bomb");
            FlurryAnalytics.Instance().LogEvent("LevelShop", parameters, false);
		}
		else
		{
			PopUpManager.Instance().SetPopUpLast(PopUpState.SHOP, PopUpState.LEVELSTART);
		}
	}

	/// <summary>
	/// Costs 15 diamonds for one more atomNum.
	/// </summary>
	public void BuyAtomBomb()
	{
		if (GameManager.Instance().diamonds >= 15)
		{
			GameManager.Instance().diamonds -= 15;
            GameManager.Instance().atomNum++;

			UpdateBoosterNum();

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("Action", "Buy Atom Bomb");
            FlurryAnalytics.Instance().LogEvent("LevelShop", parameters, false);
		}
		else
		{
			PopUpManager.Instance().SetPopUpLast(PopUpState.SHOP, PopUpState.LEVELSTART);
		}
	}

	/// <summary>
	/// Costs 20 diamonds for one more lineNum.
	/// </summary>
	public void BuyLineBomb()
	{
		if (GameManager.Instance().diamonds >= 20)
		{
			GameManager.Instance().diamonds -= 20;
            GameManager.Instance().lineNum++;

			UpdateBoosterNum();

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("Action", "Buy Line Bomb");
            FlurryAnalytics.Instance().LogEvent("LevelShop", parameters, false);
		}
		else
		{
			PopUpManager.Instance().SetPopUpLast(PopUpState.SHOP, PopUpState.LEVELSTART);
		}
	}

	/// <summary>
	/// Costs 25 diamonds for one more pacNum.
	/// </summary>
	public void BuyPacMan()
	{
		if (GameManager.Instance().diamonds >= 25)
		{
			GameManager.Instance().diamonds -= 25;
            GameManager.Instance().pacNum++;

			UpdateBoosterNum();

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("Action", "Buy Pac Man");
            FlurryAnalytics.Instance().LogEvent("LevelShop", parameters, false);
		}
		else
		{
			PopUpManager.Instance().SetPopUpLast(PopUpState.SHOP, PopUpState.LEVELSTART);
		}
	}
}
