/*
 * Reads a level text resource into a Level. The text is split into lines, and each setting comes
 * from the first line containing its tag, taking the text after "[Tag]" and parsing it as needed.
 * LoadGrid treats every line after the first one containing "Bubbles" as a grid row and fills a
 * Bubble array indexed by column, then row.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic; 

public static class LevelLoader 
{
	public static Level LoadLevel(string levelName)
	{
		Level level = new Level();
		
		// A missing resource gives null here, and GetLines then throws when it reads the text.
		TextAsset levelAsset = LoadTextAsset(levelName);
		string[] lines = GetLines(levelAsset);
		
		level.scoreGoal = int.Parse(GetValue(lines, "ScoreGoal"));
		level.moving = bool.Parse(GetValue(lines, "Moving"));
		// The invariant culture makes "0.5" parse with a dot under any system locale.
		level.minSpeed = float.Parse(GetValue(lines, "MinSpeed"), CultureInfo.InvariantCulture);
		level.maxSpeed = float.Parse(GetValue(lines, "MaxSpeed"), CultureInfo.InvariantCulture);
		level.colorScheme = int.Parse(GetValue(lines, "ColorScheme"));
		level.bubbleNum = int.Parse(GetValue(lines, "BubbleNum"));
		level.levelName = GetValue(lines, "Levelname");
		level.bubbleColors = StringToIntArray(GetValue(lines, "BubbleColors"));
		level.booster = StringToIntArray(GetValue(lines, "Booster"));
        level.infos = StringToIntArray(GetValue(lines, "Infos"));
        level.win = int.Parse(GetValue(lines, "Win"));
		level.leveltype = (LevelType)int.Parse(GetValue(lines, "Leveltype"));
		level.bubbleGrid = LoadGrid(lines); 
		
		return level;
	}
	
	static int[] StringToIntArray(string pString)
	{
		// Empty pieces are dropped, so "1,,2," gives [1, 2] and an empty value gives an empty
		// array.
		string[] st1 = pString.Split(new string[]{ "," }, StringSplitOptions.RemoveEmptyEntries);
		
		int[] result = new int[st1.Length];
		
		for (int i = 0; i < result.Length; i++)
		{
			result[i] = int.Parse(st1[i]);
		}
		
		return result;
	}

    static Dictionary<string, int> rowcount;
	
	static BubbleGrid LoadGrid(string[] pLines)
	{
		BubbleGrid result = new BubbleGrid();
		
		int bubblesLineIndex = GetTagLine(pLines, "Bubbles");
		
		int cols = 0, rows = 0;
		
		//get row num
		for (int y = bubblesLineIndex + 1; y < pLines.Length; y++)
		{
			// Every remaining line counts as a row, including blank lines such as the one after a
			// final newline.
			rows++;
			string[] lineNodes = pLines[y].Split();
			if (cols < lineNodes.Length)
				cols = lineNodes.Length;
		}
		result.cols = cols;
		// The column count is half the widest line's pieces, rounded up, so 9 pieces give 5
		// columns.
		result.cols = (cols + 1) / 2;
		result.rows = rows;
		result.grid = new Bubble[result.cols, result.rows];
		result.ResetGrid();
		
		//fill grid
		int curRow = 0;
		
		for (int y = bubblesLineIndex + 1; y < pLines.Length; y++)
		{
			// Unlike the counting pass, runs of spaces yield no empty cells here, and a row with
			// more tokens than the column count overflows the grid and throws.
			string[] lineNodes = pLines[y].Split(new string[]{ " " }, StringSplitOptions.RemoveEmptyEntries);
			
			
			for (int x = 0; x < lineNodes.Length; x++)
			{
				switch(lineNodes[x])
				{
				case "--":
					result.grid[x, curRow].bubbleType = BubbleType.None; 
					break;
					
				default:
					int value = int.Parse(lineNodes[x]);
						
					result.grid[x, curRow].bubbleType = (BubbleType)value;
					break;
				}      
			}
			curRow++;
		}
		
		return result;
	}
	
	public static TextAsset LoadTextAsset(string levelName)
	{	
		return Resources.Load(levelName, typeof(TextAsset)) as TextAsset;
	}

	static string[] GetLines(TextAsset pTextAsset)
	{
		return pTextAsset.text.Split(new string[]{"\r\n", "\n"}, StringSplitOptions.None);	
	}
	
	static int GetTagLine(string[] plines, string pTag)
	{
		for (int i=0; i<plines.Length; i++)
		{
			if (plines[i].Contains(pTag))	
			{
				return i;
			}
		}
		
		return 0;
	}
	
	static string GetValue(string[] plines, string pTag)
	{
		for (int i=0; i<plines.Length; i++)
		{
			if (plines[i].Contains(pTag))
			{
				return GetTag(plines[i], pTag);
			}
		}
		
		return string.Empty;
		
	}
	
	static string GetTag(string pLine, string pTag)
	{
		string[] stTemp = pLine.Split(new string[]{"[" + pTag + "]"}, StringSplitOptions.None);
		
		// From "[ScoreGoal]500" this returns "500", while a matching line without the bracketed
		// tag has no second piece and throws.
		return stTemp[1];
	}
}
