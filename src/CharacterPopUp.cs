/*
 * Handles the two character choices: each stores the choice in GameManager, mirrors it on the menu
 * figure when scene index 2 is loaded, then closes the popup.
 */
using UnityEngine;

public class CharacterPopUp : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void Boy()
	{
		if (Application.loadedLevel == 2)
		{
			MenuCharacter.Instance.SetCharacter(1);	
		}
		GameManager.Instance().SetCharacter(1);
		PopUpManager.Instance().SetPopUp(PopUpState.NONE);
	}

	public void Girl()
	{
		if (Application.loadedLevel == 2)
		{
			MenuCharacter.Instance.SetCharacter(2);
		}
		GameManager.Instance().SetCharacter(2);
		PopUpManager.Instance().SetPopUp(PopUpState.NONE);
	}
}
