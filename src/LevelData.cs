using UnityEngine;

/// <summary>
/// The level text assets level01..level60 in order; each name is what LevelLoader.LoadLevel takes.
/// </summary>
public class LevelData
{
	public TextAsset[] Waves;

	public LevelData()
	{
		Waves = new TextAsset[GameManager.Instance().totalLevelNum];
		for (int i = 0; i < Waves.Length; i++)
		{
			Waves[i] = Resources.Load("level" + (i + 1).ToString("00"), typeof(TextAsset)) as TextAsset;
		}
	}
}
