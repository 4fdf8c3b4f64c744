/*
 * Holds one level's settings, which LevelLoader.LoadLevel fills field by field from a text
 * resource.
 */
using UnityEngine;

public class Level 
{
	public string levelName;
	public LevelType leveltype;
	public int scoreGoal;
	public BubbleGrid bubbleGrid;
	public int bubbleNum;
	public bool moving;
	public float minSpeed, maxSpeed;
	public int colorScheme;
	public int[] bubbleColors;
	public int[] booster;
	public int[] infos;
	public int win;
}
