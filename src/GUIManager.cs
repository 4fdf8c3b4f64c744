/*
 * Keeps one scene-wide access point to the in-game HUD: booster buttons, score, bubbles-left and
 * goal text, plus pooled popup effects. Awake registers the instance, caches world-space screen
 * anchors from the main camera and sets up boosters from GameManager counts. Update pulls the live
 * values from LevelManager each frame and passes score progress to StarBar. Other code calls
 * MakeBonus, MakeMessage and MakeStarBG to spawn short effects; messages are held back while
 * currentBigMonsterList has entries.
 */
using UnityEngine;
using System.Collections.Generic;


// singleton class to manage a number of static ui items
public class GUIManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it is null before this component's Awake has run.
	/// </summary>
	public static GUIManager _instance;

	[HideInInspector]
	public bool trajectory;

	public tk2dTextMesh bubbleLeft;
	public tk2dTextMesh score;
	public tk2dTextMesh goal;
	public Transform scorePosition;
	public Transform goalPosition;
	
	// positions for fx, ui on middle of left/right borders and up/down borders
	[HideInInspector]
	public Vector3 screenSize, screenMiddle, screenMiddleLeft, screenMiddleRight;
	
	public BoosterButton[] boosterButtons;
	
	public TkSpriteGroup starBG;
	
	public int currentBigMonsters;
	public List<GameObject> currentBigMonsterList;
	
	public tk2dSprite mode;

	public static GUIManager Instance() {
		return _instance;
	}

	void Awake () {
		_instance = this;
		// World position of the top-right screen corner.
		screenSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0));
		// The middle anchors sit at one third of the screen height from the bottom, not at half.
		screenMiddle = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f,Screen.height*0.33f,0));
		screenMiddleLeft = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height*0.33f,0));
		screenMiddleRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height*0.33f,0));
		
		// Created here, so any list set in the Inspector is replaced with an empty one.
		currentBigMonsterList = new List<GameObject>();
		InitBoosters();
		starBG.gameObject.SetActive(false);
		
		GameManager.Instance().returnFromGame = true;
	}
	
	/// <summary>
	/// Only the array length matters here; its values are not read. With three entries, all buttons
	/// are hidden and then buttons 0 to 2 are shown.
	/// </summary>
	public void SetBoosters(int[] pBoosters) {
		for (int i=0;i<boosterButtons.Length;i++) {
			boosterButtons[i].gameObject.SetActive(false);
		}	
		for (int i=0;i<pBoosters.Length;i++) {
			boosterButtons[i].gameObject.SetActive(true);
		}	
	}
	
	/// <summary>
	/// Each button gets the stored count for its boosterType from GameManager; types with no case
	/// are left as they are.
	/// </summary>
	void InitBoosters() {
		for (int i=0;i<boosterButtons.Length;i++) {
			switch (boosterButtons[i].boosterType) {
				case BoosterType.TRAJECTORY:
					boosterButtons[i].InitBooster(GameManager.Instance().trajNum);
					break;
				case BoosterType.ALLCOLORS: 
					boosterButtons[i].InitBooster(GameManager.Instance().allNum);
					break;
				case BoosterType.ATOMBOMB: 
					boosterButtons[i].InitBooster(GameManager.Instance().atomNum);
					break;
				case BoosterType.BOMB:
					boosterButtons[i].InitBooster(GameManager.Instance().bombNum);
					break;
				case BoosterType.LINEBOMB: 
					boosterButtons[i].InitBooster(GameManager.Instance().lineNum);
					break;
				case BoosterType.PACMAN: 
					boosterButtons[i].InitBooster(GameManager.Instance().pacNum);
					break;	
				default:		
					break;
			}
		}
	}
	
	/// <summary>
	/// Counts over 20 give 500, over 10 give 400 and over 5 give 300 with a matching message; 5 or
	/// less shows nothing. A count of 12 gives "COMBO!" with 400.
	/// </summary>
	public void MakeBonus(int pCount, Vector3 pPosition) {
		
		if (pCount>20) {
			// awesome
			Transform fx = PathologicalGames.PoolManager.Pools["Trajectory"].Spawn("Bonus",pPosition,Quaternion.identity);
			// Unparented so the effect stays in world space and does not move with the pool's
			// transform.
			fx.parent = null;
			fx.gameObject.GetComponent<ScoreAnimation>().MakeAnimation(500);
			
			Instance ().MakeMessage ("AWESOME!");
			
		}
		else if (pCount>10) {
			// combo
			Transform fx = PathologicalGames.PoolManager.Pools["Trajectory"].Spawn("Bonus",pPosition,Quaternion.identity);
			fx.parent = null;
			fx.gameObject.GetComponent<ScoreAnimation>().MakeAnimation(400);
			
			Instance ().MakeMessage ("COMBO!");
			
		}
		else if (pCount>5) {
			// bonus
			Transform fx = PathologicalGames.PoolManager.Pools["Trajectory"].Spawn("Bonus",pPosition,Quaternion.identity);
			fx.parent = null;
			fx.gameObject.GetComponent<ScoreAnimation>().MakeAnimation(300);
			
			Instance ().MakeMessage ("BONUS!");
		}
	}
	
	/// <summary>
	/// Calls made while the background is already showing are ignored until Deactivate hides it.
	/// </summary>
	public void MakeStarBG(Vector3 pPosition) {
		pPosition.z = 1;
		if (!starBG.gameObject.activeSelf) {
			starBG.gameObject.transform.position = pPosition;
			starBG.gameObject.SetActive(true);
			starBG.SetAlpha(0.0f);
			// Fades in to 0.55 alpha over 0.5 s, fades back to 0 from 0.5 s to 1.0 s, then is
			// hidden at 1.0 s.
			LeanTween.value(starBG.gameObject,starBG.SetAlpha,0,0.55f,0.5f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.value(starBG.gameObject,starBG.SetAlpha,0.55f,0,0.5f).setEase(LeanTweenType.easeInOutSine).setDelay(0.5f);
			LeanTween.delayedCall(1.0f,Deactivate);
		}
	}
	
	void Deactivate() {
		starBG.gameObject.SetActive(false);
	}
	
	public void MakeMessage(string pMessage) {
		
		// Messages are dropped while any big monster is being tracked.
		if (currentBigMonsterList.Count>0) {
			return;
		}
	
		Transform fx = PathologicalGames.PoolManager.Pools["Trajectory"].Spawn("Message",screenMiddleLeft,Quaternion.identity);
		fx.parent = null;
		fx.gameObject.GetComponent<MessageAnimation>().MakeAnimation(pMessage);
	}
	
	void Start () {
		UpdateGoal();
	}
	
	public void UpdateGoal() {
		//if there is a goal make text+goal
			
		if (LevelManager.Instance().goal!=0) {
			// With a goal of 10 and currentGoal 3 this shows "3/10"; a goal of 0 shows only the
			// current count.
			goal.text = LevelManager.Instance().currentGoal+"/"+LevelManager.Instance().goal;
		} else {
			goal.text = LevelManager.Instance().currentGoal.ToString();
		}
		
	}
	void Update () {
		bubbleLeft.text = LevelManager.Instance().bubblesLeft.ToString();
		score.text = LevelManager.Instance().score.ToString();
		
		// Cast to float so the division keeps its fraction; a realscore of 150 against a scoreGoal
		// of 300 gives 0.5.
		float percent = (float)LevelManager.Instance().realscore/LevelManager.Instance().currentLevel.scoreGoal;
		
		StarBar.Instance().UpdateStars(percent);
		
	}
	
	
}
