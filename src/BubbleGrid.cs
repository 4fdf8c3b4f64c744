using UnityEngine;

/// <summary>
/// The level's start layout, indexed [col, row]; odd rows sit half a cell to the right.
/// </summary>
public class BubbleGrid {
	public int cols, rows;
	public Bubble[,] grid;

	public void ResetGrid() {
		for (int x = 0; x < cols; x++) {
			for (int y = 0; y < rows; y++) {
				grid[x, y].bubbleType = BubbleType.None;
			}
		}
	}
}
