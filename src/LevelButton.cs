/*
 * Drives one level-select button. UpdateButton maps a zero-based index and a state to the shown
 * number, one of three state objects, unlock markers on locked levels and a star count on finished
 * ones; PlayLevel turns a tap into the level-start popup with LevelShop set to this level.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {

	public int levelNumber;
	public tk2dTextMesh numberDone;
	public tk2dTextMesh numberActive;
    public tk2dTextMesh numberDisabled;

	public int stars;
	public LevelButtonState levelButtonState;

	public tk2dSprite star1;
	public tk2dSprite star2;
	public tk2dSprite star3;

	public GameObject stateActive;
	public GameObject stateDisabled;
	public GameObject stateDone;

    public GameObject newBooster;
    public GameObject newMonster;
    public GameObject moving;


	public void PlayLevel()
	{
        // Taps are ignored while the menu camera is dragging, while any popup is open, or on a
        // locked level.
        if (!MenuCamera.Instance().isScrolling
            && !PopUpManager.Instance().popUpActive
            && levelButtonState != LevelButtonState.DISABLED)
        {
            PopUpManager.Instance().SetPopUp(PopUpState.LEVELSTART);
            // levelNumber is one-based here, matching LevelShop's lookup of Waves[pLevelNumber -
            // 1].
            LevelShop.Instance().SetLevelShop(levelNumber);

            if (GameManager.Instance().useSound) MasterAudio.PlaySoundAndForget("Button");
        }
	}

	public void UpdateButton(int pNumber, LevelButtonState pState, int pStars)
	{
        // Markers are cleared first so a reused button never keeps a marker from an earlier state.
        newBooster.SetActive(false);
        newMonster.SetActive(false);
        moving.SetActive(false);

	    // pNumber is a zero-based index, so index 9 shows and plays as level 10.
	    levelNumber = pNumber + 1;
		numberDone.text = levelNumber.ToString();
		numberActive.text = levelNumber.ToString();
        numberDisabled.text = levelNumber.ToString();
		levelButtonState = pState;

		switch (pState)
		{
		    case LevelButtonState.DISABLED:
		    {
		        stateDone.SetActive(false);
		        stateDisabled.SetActive(true);
		        stateActive.SetActive(false);

                // These numbers match the levels where LevelShop first enables boosters 0 to 5, so
                // the marker previews that unlock.
                if (levelNumber == 4 || levelNumber == 10 || levelNumber == 20 || levelNumber == 30 || levelNumber == 40 || levelNumber == 50)
                {
                    newBooster.SetActive(true);
                }

                if (levelNumber == 5 || levelNumber == 15 || levelNumber == 25)
                {
                    newMonster.SetActive(true);
                }

                if (levelNumber == 60)
                {
                    moving.SetActive(true);
                }
		        break;
		    }
		    case LevelButtonState.ACTIVE:
		    {
		        // Active buttons leave the star objects untouched; only the done state sets them.
		        stateDone.SetActive(false);
		        stateDisabled.SetActive(false);
		        stateActive.SetActive(true);
		        break;
		    }
		    case LevelButtonState.DONE:
		    {
		        stateDone.SetActive(true);
		        stateDisabled.SetActive(false);
		        stateActive.SetActive(false);

                // Only 0 to 3 stars are handled; any other value leaves the star objects as they
                // were.
                if (pStars == 0)
                {
                    star1.gameObject.SetActive(false);
                    star2.gameObject.SetActive(false);
                    star3.gameObject.SetActive(false);
                }

                if (pStars == 1)
                {
                    star1.gameObject.SetActive(true);
                    star2.gameObject.SetActive(false);
                    star3.gameObject.SetActive(false);
                }

                if (pStars == 2)
                {
                    star1.gameObject.SetActive(true);
                    star2.gameObject.SetActive(true);
                    star3.gameObject.SetActive(false);
                }

                if (pStars == 3)
                {
                    star1.gameObject.SetActive(true);
                    star2.gameObject.SetActive(true);
                    star3.gameObject.SetActive(true);
                }

		        break;
		    }
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
