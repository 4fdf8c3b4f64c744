using UnityEngine;

/// <summary>
/// Container of an ordinary bubble: pops with a spray and a score, or lets its sprite fall when
/// the bubble is dropped.
/// </summary>
public class BubbleContainer : MonoBehaviour, IContainer {

	public tk2dSprite sprite;

	// set by GameGrid.CheckGravity before Gravity: the sprite falls instead of bursting
	[HideInInspector]
	public bool drop;

	public void SetType(BubbleType pType) {
		sprite.SetSprite(pType.ToString());
		// helpers only hold a cell of a big monster and show nothing
		sprite.gameObject.SetActive(pType != BubbleType.Helper);
	}

	public void PopBubble(int pScore) {
		if (!sprite.gameObject.activeSelf) {
			return;
		}
		if (drop) {
			sprite.gameObject.AddComponent<Falling>();
		}
		else {
			PopBubble();
		}
		Transform fx = PathologicalGames.PoolManager.Pools["Trajectory"].Spawn("Score", transform.position, Quaternion.identity);
		fx.gameObject.GetComponent<ScoreAnimation>().MakeAnimation(pScore);
	}

	public void PopBubble() {
		if (!sprite.gameObject.activeSelf) {
			return;
		}
		MasterAudio.PlaySoundAndForget("Pop");
		PathologicalGames.PoolManager.Pools["Trajectory"].Spawn("ExplosionSpray", transform.position, Quaternion.identity);
		sprite.gameObject.SetActive(false);
	}

	/// <summary>
	/// Line bomb: pops every bubble of that grid row except big monsters, then itself.
	/// </summary>
	public int PopBubble(Index pIndex) {
		int n = 0;
		GameBubble[] all = GameGrid.Instance().gameBubbleList.ToArray();
		for (int i = 0; i < all.Length; i++) {
			if (all[i].bubbleIndex.row == pIndex.row && !all[i].isBigMonster) {
				GameGrid.Instance().gameBubbleList.Remove(all[i]);
				all[i].Pop(100);
				if (all[i].bubbleType != BubbleType.Helper) {
					n++;
				}
			}
		}
		PopBubble();
		return n;
	}
}
