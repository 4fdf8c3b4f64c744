/*
 * Turns a score-to-goal fraction into a star count and shows that many star sprites; LevelManager
 * saves GetStars on a win.
 */
using UnityEngine;

/// <summary>
/// Lights one star per third of the level's score goal reached.
/// </summary>
public class StarBar : MonoBehaviour {

	public static StarBar _instance;

	public tk2dSprite[] stars;
	public float[] thresholds = { 0.33f, 0.66f, 1.0f };

	[HideInInspector]
	public int starCount = -1;

	public static StarBar Instance() {
		return _instance;
	}

	void Awake() {
		_instance = this;
	}

	public int GetStars(float pPercent) {
		int n = 0;
		// Stops at the first threshold not reached, so thresholds must ascend: 0.7 gives 2.
		while (n < thresholds.Length && pPercent >= thresholds[n]) {
			n++;
		}
		return n;
	}

	public void UpdateStars(float pPercent) {
		int n = GetStars(pPercent);
		if (n == starCount) {
			return;
		}
		starCount = n;
		for (int i = 0; i < stars.Length; i++) {
			stars[i].gameObject.SetActive(i < n);
		}
	}
}
