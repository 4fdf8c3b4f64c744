using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The bubbles on the board: builds the level, snaps shots into cells, pops chains and drops
/// what no longer hangs from the top row. Positions are in the grid's local space.
/// </summary>
public class GameGrid : MonoBehaviour {

	public static GameGrid _instance;

	// every ordinary kind: GameBubble + child `container` (BubbleContainer) + sprite child
	public GameObject bubblePrefab;
	// big monsters: GameBubble (isBigMonster) + child `container` (BigMonsterContainer)
	public GameObject bigMonsterPrefab;
	public float cellSize = 0.5f;
	public float myEpsilon = 0.1f;

	[HideInInspector]
	public float boundLeft, boundRight, boundTop;
	[HideInInspector]
	public List<GameBubble> gameBubbleList = new List<GameBubble>();

	int cols;
	float offsetX;
	bool built;

	public static GameGrid Instance() {
		return _instance;
	}

	void Awake() {
		_instance = this;
	}

	void Start() {
		Build();
	}

	/// <summary>
	/// Makes the level's bubbles once (the Shooter may ask first).
	/// </summary>
	public void Build() {
		if (built) {
			return;
		}
		built = true;
		BubbleGrid g = LevelManager.Instance().currentLevel.bubbleGrid;
		cols = g.cols;
		offsetX = -((cols - 1) * cellSize + cellSize * 0.5f) * 0.5f;
		boundLeft = offsetX - cellSize * 0.5f;
		boundRight = offsetX + cols * cellSize;
		boundTop = cellSize * 0.5f;
		for (int row = 0; row < g.rows; row++) {
			for (int col = 0; col < g.cols; col++) {
				BubbleType t = g.grid[col, row].bubbleType;
				if (t != BubbleType.None && t != BubbleType.Helper) {
					MakeGameBubble(t, new Index(row, col));
				}
			}
		}
	}

	public Vector3 CellPosition(Index pIndex) {
		return new Vector3(pIndex.col * cellSize + ((pIndex.row & 1) == 1 ? cellSize * 0.5f : 0) + offsetX, -pIndex.row * cellSize * 0.866f, 0);
	}

	static bool IsBig(BubbleType t) {
		return t == BubbleType.Big01 || t == BubbleType.TriangleDown || t == BubbleType.TriangleUp || t == BubbleType.Line4;
	}

	static bool IsColor(BubbleType t) {
		return t >= BubbleType.Blue;
	}

	/// <summary>
	/// A new bubble object of that kind, not on the grid.
	/// </summary>
	public GameBubble CreateBubble(BubbleType pType) {
		bool big = IsBig(pType);
		if (big) {
			bigMonsterPrefab.GetComponent<GameBubble>().container.GetComponent<BigMonsterContainer>().bigMonsterType =
				pType == BubbleType.Line4 ? BigMonsterType.LONG : BigMonsterType.NORMAL;
		}
		GameObject go = Instantiate(big ? bigMonsterPrefab : bubblePrefab);
		GameBubble b = go.GetComponent<GameBubble>();
		b.bubbleType = pType;
		b.isBigMonster = big;
		if (!big) {
			b.container.GetComponent<BubbleContainer>().SetType(pType);
		}
		return b;
	}

	public GameBubble MakeGameBubble(BubbleType pType, Index pIndex) {
		GameBubble b = CreateBubble(pType);
		Place(b, pIndex);
		return b;
	}

	void Place(GameBubble b, Index pIndex) {
		b.transform.parent = transform;
		b.transform.localPosition = CellPosition(pIndex);
		b.bubbleIndex = pIndex;
		gameBubbleList.Add(b);
	}

	public GameBubble GetGameBubbleFromList(Index pIndex) {
		for (int i = 0; i < gameBubbleList.Count; i++) {
			if (gameBubbleList[i].bubbleIndex.row == pIndex.row && gameBubbleList[i].bubbleIndex.col == pIndex.col) {
				return gameBubbleList[i];
			}
		}
		return null;
	}

	public List<BubbleType> GetAllTypes() {
		List<BubbleType> result = new List<BubbleType>();
		for (int i = 0; i < gameBubbleList.Count; i++) {
			if (IsColor(gameBubbleList[i].bubbleType) && !result.Contains(gameBubbleList[i].bubbleType)) {
				result.Add(gameBubbleList[i].bubbleType);
			}
		}
		return result;
	}

	bool IsFree(Index pIndex) {
		return pIndex.row >= 0 && pIndex.col >= 0 && pIndex.col < cols && GetGameBubbleFromList(pIndex) == null;
	}

	/// <summary>
	/// True when the point is closer than a touching distance to a bubble on the grid; pIndex is
	/// the nearest such bubble's cell, else (-1,-1).
	/// </summary>
	public bool IsCollidingOthers(Vector2 pPos, float pEpsilon, out Index pIndex) {
		Vector3 p = transform.InverseTransformPoint(new Vector3(pPos.x, pPos.y, transform.position.z));
		p.z = 0;
		pIndex = new Index(-1, -1);
		float best = cellSize - pEpsilon;
		bool found = false;
		for (int i = 0; i < gameBubbleList.Count; i++) {
			float d = Vector3.Distance(p, CellPosition(gameBubbleList[i].bubbleIndex));
			if (d < best) {
				best = d;
				pIndex = gameBubbleList[i].bubbleIndex;
				found = true;
			}
		}
		return found;
	}

	/// <summary>
	/// The free cell nearest to a world position.
	/// </summary>
	public Index GetSnapPosition(Vector2 pVelocity, Vector3 pPos) {
		Vector3 p = transform.InverseTransformPoint(pPos);
		p.z = 0;
		int r0 = Mathf.Max(0, Mathf.RoundToInt(-p.y / (cellSize * 0.866f)));
		Index best = new Index(r0, 0);
		float bd = float.MaxValue;
		for (int row = Mathf.Max(0, r0 - 2); row <= r0 + 2; row++) {
			for (int col = 0; col < cols; col++) {
				Index idx = new Index(row, col);
				float d = Vector3.Distance(p, CellPosition(idx));
				if (d < bd && IsFree(idx)) {
					bd = d;
					best = idx;
				}
			}
		}
		return best;
	}

	/// <summary>
	/// Puts a shot bubble into the free cell next to the touched one nearest to it (or the
	/// nearest free cell when it touched none).
	/// </summary>
	public Index AddBubbleNoCheck(GameBubble b, Vector2 pVelocity, Index pIndex) {
		Vector3 p = transform.InverseTransformPoint(b.transform.position);
		p.z = 0;
		Index result = new Index(-1, -1);
		float bd = float.MaxValue;
		if (GetGameBubbleFromList(pIndex) != null) {
			Index[] n = Misc.GetNeighbours(pIndex);
			for (int i = 0; i < n.Length; i++) {
				float d = Vector3.Distance(p, CellPosition(n[i]));
				if (d < bd && IsFree(n[i])) {
					bd = d;
					result = n[i];
				}
			}
		}
		if (result.row < 0) {
			result = GetSnapPosition(pVelocity, b.transform.position);
		}
		Place(b, result);
		b.OnAdd();
		return result;
	}

	public void AddBubble(GameBubble b, Vector2 pVelocity, Index pIndex) {
		Index idx = AddBubbleNoCheck(b, pVelocity, pIndex);
		Index[] n = Misc.GetNeighbours(idx);
		List<GameBubble> touched = new List<GameBubble>();
		for (int i = 0; i < n.Length; i++) {
			GameBubble t = GetGameBubbleFromList(n[i]);
			if (t != null) {
				touched.Add(t);
			}
		}
		for (int i = 0; i < touched.Count; i++) {
			// a random-colour neighbour may already have turned another one over
			if (gameBubbleList.Contains(touched[i])) {
				touched[i].AddForce((touched[i].transform.localPosition - b.transform.localPosition).normalized * cellSize * 0.2f);
				touched[i].OnTouched();
			}
		}
		CheckGrid(b, pVelocity, idx, true);
	}

	/// <summary>
	/// Cells connected to pIndex holding pType (a wildcard counts as matching).
	/// </summary>
	List<GameBubble> Chain(Index pIndex, BubbleType pType) {
		List<GameBubble> result = new List<GameBubble>();
		GameBubble start = GetGameBubbleFromList(pIndex);
		if (start == null || !IsColor(pType)) {
			return result;
		}
		result.Add(start);
		for (int k = 0; k < result.Count; k++) {
			Index[] n = Misc.GetNeighbours(result[k].bubbleIndex);
			for (int i = 0; i < n.Length; i++) {
				GameBubble g = GetGameBubbleFromList(n[i]);
				if (g != null && (g.bubbleType == pType || g.bubbleType == BubbleType.AllColors) && !result.Contains(g)) {
					result.Add(g);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Pops a chain of 3 or more; wildcards count but stay (CheckGravity removes them).
	/// </summary>
	public int CheckChains(Index pIndex, BubbleType pType) {
		List<GameBubble> chain = Chain(pIndex, pType);
		if (chain.Count < 3) {
			return 0;
		}
		int n = 0;
		for (int i = 0; i < chain.Count; i++) {
			if (chain[i].bubbleType != BubbleType.AllColors) {
				gameBubbleList.Remove(chain[i]);
				chain[i].Pop(100);
				n++;
			}
		}
		return n;
	}

	public void CheckGrid(GameBubble b, Vector2 pVelocity, Index pIndex, bool pNext) {
		int count = 0;
		if (gameBubbleList.Contains(b)) {
			count = CheckChains(pIndex, b.bubbleType);
		}
		count += CheckGravity();
		GUIManager.Instance().MakeBonus(count, b.transform.position);
		if (pNext) {
			NextBubble();
		}
	}

	/// <summary>
	/// Drops every bubble not connected to row 0 (and any wildcard left on the board); returns
	/// how many, helpers not counted.
	/// </summary>
	public int CheckGravity() {
		List<GameBubble> hang = new List<GameBubble>();
		for (int i = 0; i < gameBubbleList.Count; i++) {
			if (gameBubbleList[i].bubbleIndex.row == 0 && gameBubbleList[i].bubbleType != BubbleType.AllColors) {
				hang.Add(gameBubbleList[i]);
			}
		}
		for (int k = 0; k < hang.Count; k++) {
			Index[] n = Misc.GetNeighbours(hang[k].bubbleIndex);
			for (int i = 0; i < n.Length; i++) {
				GameBubble g = GetGameBubbleFromList(n[i]);
				if (g != null && g.bubbleType != BubbleType.AllColors && !hang.Contains(g)) {
					hang.Add(g);
				}
			}
		}
		int count = 0;
		GameBubble[] all = gameBubbleList.ToArray();
		for (int i = 0; i < all.Length; i++) {
			GameBubble g = all[i];
			if (hang.Contains(g)) {
				continue;
			}
			gameBubbleList.Remove(g);
			if (g.bubbleType == BubbleType.AllColors) {
				g.Pop(100);
				count++;
				continue;
			}
			if (g.bubbleType != BubbleType.Helper) {
				count++;
				if (!g.isBigMonster) {
					g.container.GetComponent<BubbleContainer>().drop = true;
				}
			}
			g.Gravity(100);
		}
		return count;
	}

	/// <summary>
	/// One shot spent; the level end is checked, else the Shooter loads the next bubble.
	/// </summary>
	public void NextBubble() {
		LevelManager.Instance().bubblesLeft--;
		LevelManager.Instance().CheckEnd();
		if (LevelManager.Instance().levelState == LevelState.PLAY && !Shooter.Instance().loaded) {
			Shooter.Instance().LoadBubble();
		}
	}
}
