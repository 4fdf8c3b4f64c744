/*
 * Pairs a row number and a column number in one small value type.
 */
using UnityEngine;

public struct Index 
{
	public int row, col;
	
	public Index(int row, int col)
	{
		this.row = row;
		this.col = col;
	}
}
