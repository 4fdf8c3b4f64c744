using UnityEngine;

/// <summary>
/// Fades every tk2dSprite of this object and its children together.
/// </summary>
public class TkSpriteGroup : MonoBehaviour {

	public void SetAlpha(float pAlpha)
	{
		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
		for (int i = 0; i < sprites.Length; i++)
		{
			Color col = sprites[i].color;
			col.a = pAlpha;
			sprites[i].color = col;
		}
	}
}
