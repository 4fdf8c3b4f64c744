using UnityEngine;

/// <summary>
/// One cell of a level's grid as read from the level file.
/// </summary>
public struct Bubble {
	public BubbleType bubbleType;
}
