using UnityEngine;

public enum LevelState { PLAY, WON, LOST }

/// <summary>
/// The level being played: shots, score, goal and the end of the level.
/// </summary>
public class LevelManager : MonoBehaviour {

	public static LevelManager _instance;

	[HideInInspector]
	public Level currentLevel;
	[HideInInspector]
	public int score, realscore, bubblesLeft, goal, currentGoal;
	[HideInInspector]
	public LevelState levelState;

	public static LevelManager Instance() {
		return _instance;
	}

	// in Awake: GUIManager.Start and GameGrid.Start read the level
	void Awake() {
		_instance = this;
		currentLevel = LevelLoader.LoadLevel(Singleton<LevelData>.Instance.Waves[GameManager.Instance().currentLevel - 1].name);
		bubblesLeft = currentLevel.bubbleNum;
		goal = currentLevel.win;
		levelState = LevelState.PLAY;
	}

	void Start() {
		GUIManager.Instance().SetBoosters(currentLevel.booster);
	}

	void Update() {
		// a toy still flying may reach the goal after the last shot was counted
		if (levelState == LevelState.PLAY && Shooter.Instance().loaded) {
			CheckEnd();
		}
	}

	bool IsWon() {
		if (goal > 0) {
			return currentGoal >= goal;
		}
		for (int i = 0; i < GameGrid.Instance().gameBubbleList.Count; i++) {
			if (GameGrid.Instance().gameBubbleList[i].bubbleType >= BubbleType.Blue) {
				return false;
			}
		}
		return true;
	}

	public void CheckEnd() {
		if (levelState != LevelState.PLAY) {
			return;
		}
		if (IsWon()) {
			levelState = LevelState.WON;
			int stars = StarBar.Instance().GetStars((float)realscore / currentLevel.scoreGoal);
			GameManager.Instance().SetLevelWon(GameManager.Instance().currentLevel, stars);
			GUIManager.Instance().MakeMessage("LEVEL CLEARED!");
			CameraFade.LoadLevel(2, 1.5f, 0.25f, Color.white);
		}
		else if (bubblesLeft <= 0) {
			levelState = LevelState.LOST;
			GUIManager.Instance().MakeMessage("NO MORE BUBBLES!");
			CameraFade.LoadLevel(2, 1.5f, 0.25f, Color.white);
		}
	}
}
