using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the loaded bubble near the bottom of the screen and fires it towards the point where a
/// touch is released; with the trajectory booster it shows the path while aiming.
/// </summary>
public class Shooter : MonoBehaviour {

	public static Shooter _instance;

	public ParticleSystem boosterCreate;
	// units per step of MovingBubble (moves velocity * 20 per second)
	public float speed = 0.5f;

	[HideInInspector]
	public GameBubble currentBubble;
	[HideInInspector]
	public bool loaded;
	[HideInInspector]
	public Vector2 leftStart, leftEnd, rightStart, rightEnd;

	bool trajectory;
	BubbleType special = BubbleType.None;
	List<Transform> dots = new List<Transform>();

	public static Shooter Instance() {
		return _instance;
	}

	void Awake() {
		_instance = this;
	}

	void Start() {
		Vector3 p = transform.position;
		Vector3 s = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.12f, p.z - Camera.main.transform.position.z));
		transform.position = new Vector3(s.x, s.y, p.z);

		GameGrid grid = GameGrid.Instance();
		grid.Build();
		Vector3 g = grid.transform.position;
		leftStart = new Vector2(g.x + grid.boundLeft, g.y + grid.boundTop);
		leftEnd = new Vector2(g.x + grid.boundLeft, s.y);
		rightStart = new Vector2(g.x + grid.boundRight, g.y + grid.boundTop);
		rightEnd = new Vector2(g.x + grid.boundRight, s.y);
		LoadBubble();
	}

	/// <summary>
	/// Puts the next bubble at the shooter: a pending special, else a colour still on the grid,
	/// else one of the level's colours.
	/// </summary>
	public void LoadBubble() {
		if (loaded) {
			DestroyImmediate(currentBubble.gameObject);
		}
		BubbleType t = special;
		special = BubbleType.None;
		if (t == BubbleType.None) {
			List<BubbleType> bt = GameGrid.Instance().GetAllTypes();
			if (bt.Count < 1) {
				int[] c = LevelManager.Instance().currentLevel.bubbleColors;
				for (int i = 0; i < c.Length; i++) {
					bt.Add(BubbleType.Blue + c[i] - 1);
				}
			}
			t = bt.Count > 0 ? bt[Random.Range(0, bt.Count)] : BubbleType.Blue;
		}
		currentBubble = GameGrid.Instance().CreateBubble(t);
		currentBubble.transform.parent = transform;
		currentBubble.transform.position = transform.position;
		loaded = true;
	}

	/// <summary>
	/// Swaps the loaded bubble for a special one; while a shot flies it is loaded at once.
	/// </summary>
	public void MakeSpecial(BubbleType pType) {
		special = pType;
		LoadBubble();
	}

	public void SetTrajectory() {
		trajectory = true;
	}

	void Update() {
		ClearDots();
		if (Input.touchCount < 1) {
			return;
		}
		Touch touch = Input.GetTouch(0);
		Vector3 w = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, transform.position.z - Camera.main.transform.position.z));
		Vector2 dir = ((Vector2)(w - transform.position)).normalized;
		bool canShoot = loaded && dir.y > 0.1f && LevelManager.Instance().levelState == LevelState.PLAY
			&& (PopUpManager.Instance() == null || !PopUpManager.Instance().popUpActive);
		if (!canShoot) {
			return;
		}
		if (touch.phase == TouchPhase.Ended) {
			loaded = false;
			MasterAudio.PlaySoundAndForget("Shoot");
			currentBubble.gameObject.AddComponent<MovingBubble>().SetVelocity(dir * speed);
		}
		else if (trajectory) {
			ShowPath(dir);
		}
	}

	void ShowPath(Vector2 dir) {
		GameGrid grid = GameGrid.Instance();
		Vector3 p = transform.position;
		float step = grid.cellSize * 0.5f;
		Index idx;
		for (int i = 1; i < 100; i++) {
			p += (Vector3)(dir * step);
			if (p.x < leftStart.x) {
				p.x = 2 * leftStart.x - p.x;
				dir.x = Mathf.Abs(dir.x);
			}
			else if (p.x > rightStart.x) {
				p.x = 2 * rightStart.x - p.x;
				dir.x = -Mathf.Abs(dir.x);
			}
			if (grid.IsCollidingOthers(p, grid.myEpsilon, out idx) || grid.transform.InverseTransformPoint(p).y >= grid.boundTop) {
				break;
			}
			if (i % 2 == 0) {
				dots.Add(PathologicalGames.PoolManager.Pools["Trajectory"].Spawn("Trajectory", p, Quaternion.identity));
			}
		}
	}

	void ClearDots() {
		for (int i = 0; i < dots.Count; i++) {
			PathologicalGames.PoolManager.Pools["Trajectory"].Despawn(dots[i]);
		}
		dots.Clear();
	}
}
