/*
 * Lays out the level map along a chain of MyPath curves, with levels every 0.8 units of summed
 * path length. GetCurrentPath and GetDistance turn a distance into a curve index and an offset,
 * and GetPoint maps that offset onto the curve. Start first places the dots and end markers, then
 * spawns one button per level. It sets each button's state from GameManager.levelStars and writes
 * the star total and maxLevel back to GameManager.
 */
using UnityEngine;

public class TotalPath : MonoBehaviour {

	public MyPath[] pathes;
	float distance = 0.8f;

	public Transform levelPreFabs;
	public Transform pointPreFab;

	public Transform test;
	public Transform end;
	public Transform MaxY;

	public static TotalPath _instance = null;
	public static TotalPath Instance(){
		return _instance;
	}
	
	void Awake () {
		_instance = this;
	}


	public Vector3 GetPosition(int pLevelNumber)
	{
		return GetPoint(distance * pLevelNumber);
	}

	/// <summary>
	/// Returns the first curve whose cumulative length reaches the distance; with lengths 3 and 4,
	/// a distance of 4 gives index 1. A distance beyond the total falls back to 0.
	/// </summary>
	private int GetCurrentPath(float pDistance)
	{
		float totalDistance = 0;

		for(int i = 0; i < pathes.Length; i++)
		{
			totalDistance += pathes[i].path.length;

			if(totalDistance >= pDistance)
			{
				return i;
			}
		}

		return 0;
	}

	private float GetDistance(int pNumber)
	{
		float distance = 0;

		for(int i = 0; i < pNumber; i++)
		{
			distance += pathes[i].path.length;
		}

		return distance;
	}

	private Vector3 GetPoint(float pDistance)
	{
		int currentPath = GetCurrentPath(pDistance);
		float currentDistance = GetDistance(currentPath);
		currentDistance = pDistance - currentDistance;
		float totalDistance = pathes[currentPath].path.length;
		// Continuing that example, the offset is 4 - 3 = 1 and the ratio 1 / 4 = 0.25 along the
		// second curve.
		float length = currentDistance/totalDistance;
		return pathes[currentPath].path.point(length);
	}

	private void MakePoints()
	{
		float z = 0;

		Vector3 v = Vector3.zero;

		for(int i = 0; i < GameManager.Instance().totalLevelNum * 6; i++)
		{
			Transform child = Instantiate(pointPreFab);

			v = GetPoint(z);
			v.z = -0.1f;
			child.localPosition = v;
			v.z = 7.9f;
			// Six dots per level gap, so every sixth dot falls on a level button position.
			z += distance/6.0f;
		}

		Vector3 endPosition = end.position;
		// v still holds the last dot's position, so the end marker sits 0.75 above it and MaxY 0.5
		// higher still.
		endPosition.y = v.y + 0.75f;
		end.position = endPosition;

		endPosition.y += 0.5f;
		MaxY.position = endPosition;
	}

	// Use this for initialization
	void Start () {
		MakePoints();

		int totalStars = 0;

		for(int i = 0; i < GameManager.Instance().totalLevelNum; i++)
		{
			Transform child = Instantiate(levelPreFabs);

			Vector3 v = GetPosition(i);
			v.z = -0.1f;
			child.localPosition = v;

			LevelButton button = child.gameObject.GetComponent<LevelButton>();

			// A levelStars value of -1 marks an unplayed level; any other value counts as done and
			// adds to the star total. Reading neighbours at i+1 and i-1 needs at least two levels.
			if(i == 0)
			{
				if(GameManager.Instance().levelStars[i] > -1)
				{
					button.UpdateButton(i, LevelButtonState.DONE, GameManager.Instance().levelStars[i]);
					totalStars += GameManager.Instance().levelStars[i];
				}

				if(GameManager.Instance().levelStars[i] == -1 && GameManager.Instance().levelStars[i+1] == -1)
				{
					GameManager.Instance().maxLevel = i+1;
					MenuCamera.Instance().SetY(child.position.y);
					button.UpdateButton(i, LevelButtonState.ACTIVE, GameManager.Instance().levelStars[i]);
				}
			}

			if(i > 0 && i < GameManager.Instance().totalLevelNum-1)
			{
				if(GameManager.Instance().levelStars[i] > -1)
				{
					button.UpdateButton(i, LevelButtonState.DONE, GameManager.Instance().levelStars[i]);
					totalStars += GameManager.Instance().levelStars[i];
				}

				// A middle level becomes active when it is unplayed, its predecessor is done and
				// its successor is unplayed. maxLevel stores its 1-based number, and the menu
				// camera moves to its height.
				if(GameManager.Instance().levelStars[i] == -1 && GameManager.Instance().levelStars[i-1] > -1 && GameManager.Instance().levelStars[i+1] == -1)
				{
					GameManager.Instance().maxLevel = i+1;
					MenuCamera.Instance().SetY(child.position.y);
					button.UpdateButton(i, LevelButtonState.ACTIVE, GameManager.Instance().levelStars[i]);
				}

				if(GameManager.Instance().levelStars[i] == -1 && GameManager.Instance().levelStars[i-1] == -1)
				{
					button.UpdateButton(i, LevelButtonState.DISABLED, GameManager.Instance().levelStars[i]);
				}
			}

			if(i >= GameManager.Instance().totalLevelNum-1)
			{
				if(GameManager.Instance().levelStars[i] > -1 && GameManager.Instance().levelStars[i-1] > -1)
				{
					totalStars += GameManager.Instance().levelStars[i];
					button.UpdateButton(i, LevelButtonState.DONE, GameManager.Instance().levelStars[i]);
				}

				if(GameManager.Instance().levelStars[i] == -1 && GameManager.Instance().levelStars[i-1] > -1)
				{
					GameManager.Instance().maxLevel = i+1;
					MenuCamera.Instance().SetY(child.position.y);
					button.UpdateButton(i, LevelButtonState.ACTIVE, GameManager.Instance().levelStars[i]);
				}

				if(GameManager.Instance().levelStars[i] == -1 && GameManager.Instance().levelStars[i-1] == -1)
				{
					button.UpdateButton(i, LevelButtonState.DISABLED, GameManager.Instance().levelStars[i]);
				}

				// When the last level and its predecessor are both done, maxLevel becomes the
				// level count and the camera focuses the last button.
				if(GameManager.Instance().levelStars[i] > -1 && GameManager.Instance().levelStars[i-1] > -1)
				{
					GameManager.Instance().maxLevel = i+1;
					MenuCamera.Instance().SetY(child.position.y);
				}
			}
		}

		GameManager.Instance().stars = totalStars;

		// Each level can give at most 3 stars.
		MenuGUI.Instance().SetStars(totalStars, GameManager.Instance().totalLevelNum*3);

		MenuCharacter.Instance.CheckCharacterMovment();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
