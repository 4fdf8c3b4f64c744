/*
 * Shows the selected character on the level map and places it on the path; after a new unlock it
 * glides from the previous level's point to the newest one and then opens that level's start
 * popup.
 */
using UnityEngine;

public class MenuCharacter : MySingleton<MenuCharacter>
{
    public GameObject[] characters;

    public void SetCharacter(int pNumber)
    {
        for (int i=0; i< characters.Length; i++)
        {
            // pNumber is one-based: 2 shows characters[1], and 0 hides all of them.
            if (i == pNumber - 1)
            {
                characters[i].SetActive(true);
            }
            else
            {
                characters[i].SetActive(false);
            }
        }
    }

    public void CheckCharacterMovment()
    {
        // Path indices are zero-based while maxLevel is one-based, so after is the point of the
        // highest unlocked level.
        Vector3 before = TotalPath.Instance().GetPosition(GameManager.Instance().maxLevel - 2);
        Vector3 after = TotalPath.Instance().GetPosition(GameManager.Instance().maxLevel - 1);

        if (GameManager.Instance().characterMove && GameManager.Instance().currentLevel < GameManager.Instance().totalLevelNum)
        {
            transform.position = before;

            LeanTween.move(gameObject, after, 1).setEase(LeanTweenType.easeInOutSine).setDelay(0.5f);

            // Fires 0.25 seconds after the 0.5 second delay and the 1 second move have finished.
            LeanTween.delayedCall(1.75f, AutoPlayLevel);

            GameManager.Instance().characterMove = false;
        }
        else
        {
            transform.position = TotalPath.Instance().GetPosition(GameManager.Instance().maxLevel - 1);
        }
    }

    void AutoPlayLevel()
    {
		PopUpManager.Instance().SetPopUp(PopUpState.LEVELSTART);
        LevelShop.Instance().SetLevelShop(GameManager.Instance().maxLevel);
    }

	void Awake()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i].SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {
        SetCharacter(GameManager.Instance().characterNumber);

        if (GameManager.Instance().startNumber == 1)
        {
            PopUpManager.Instance().SetPopUp(PopUpState.CHARACTER);
            // Raising startNumber to 2 keeps the character popup from reopening on later Start
            // calls.
            GameManager.Instance().SetStartNumber(2);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
