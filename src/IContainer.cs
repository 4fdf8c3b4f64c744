using UnityEngine;

/// <summary>
/// The visual part of a GameBubble, on its `container` child.
/// </summary>
public interface IContainer {
	void PopBubble(int pScore);
	void PopBubble();
	int PopBubble(Index pIndex);
}
