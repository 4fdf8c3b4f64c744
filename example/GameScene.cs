/*
 * Builds the play scene: an orthographic camera at y = 4.8 whose 4.8 half-height makes the view
 * span y 0 to 9.6, the "Trajectory" spawn pool with five prefabs, the HUD, the grid with its two
 * bubble prefabs, the shooter, a curtain and the help pop-up. Prefab registers an object with the
 * host as a prefab and returns its transform, so one call serves both the pool list and the grid's
 * prefab fields.
 */
using UnityEngine;
using PathologicalGames;

public static partial class Scenes
{
	/// <summary>
	/// Scene 3: the screen is 6.4 x 9.6 world units with its bottom at y = 0; the grid hangs from
	/// y = 8.5 and the shooter sits near the bottom.
	/// </summary>
	static void BuildGame()
	{
		Camera cam = MakeCamera(true, -10);
		cam.transform.position = new Vector3(0, 4.8f, -10);
		cam.gameObject.AddComponent<tk2dCamera>();

		SpawnPool pool = Add<SpawnPool>("Pools");
		// BubbleContainer spawns "Score" and "ExplosionSpray" from a pool of this name, so the
		// pool name and the prefab object names must stay as they are.
		pool.poolName = "Trajectory";
		pool.prefabs = new System.Collections.Generic.List<Transform>();
		pool.prefabs.Add(Prefab(Add<Explosion>("ExplosionSpray")));
		pool.prefabs.Add(Prefab(Add<ScoreAnimation>("Bonus")));
		pool.prefabs.Add(Prefab(Add<ScoreAnimation>("Score")));
		pool.prefabs.Add(Prefab(Add<MessageAnimation>("Message")));
		pool.prefabs.Add(Prefab(Add<tk2dSprite>("Trajectory")));

		GUIManager gui = Add<GUIManager>("GUIManager");
		gui.bubbleLeft.transform.position = new Vector3(-2.5f, 9.2f, 0);
		gui.score.transform.position = gui.scorePosition.position = new Vector3(0, 9.2f, 0);
		gui.goal.transform.position = gui.goalPosition.position = new Vector3(2.5f, 9.2f, 0);
		gui.starBG = Add<TkSpriteGroup>("starBG");
		Add<tk2dSprite>("glow", gui.starBG.transform);
		gui.boosterButtons = new BoosterButton[6];
		// Buttons sit one unit apart from x = -2.5 to 2.5 at local y 0.4. Each is named and typed
		// from its index cast to BoosterType, so the order follows that enum.
		for (int i = 0; i < 6; i++)
		{
			gui.boosterButtons[i] = Add<BoosterButton>(((BoosterType)i).ToString(), gui.transform, -2.5f + i, 0.4f);
			gui.boosterButtons[i].boosterType = (BoosterType)i;
			gui.boosterButtons[i].gameObject.AddComponent<tk2dUIItem>();
		}
		StarBar bar = Add<StarBar>("StarBar", null, -2.5f, 8.9f);
		bar.stars = new tk2dSprite[3];
		// Stars sit at local x 0, 0.3 and 0.6 from the bar at x = -2.5.
		for (int i = 0; i < 3; i++) bar.stars[i] = Add<tk2dSprite>("star" + (i + 1), bar.transform, 0.3f * i, 0);

		Add<LevelManager>("LevelManager");
		// With the grid's default cellSize of 0.5, row r hangs at world y 8.5 - r * 0.433.
		GameGrid grid = Add<GameGrid>("GameGrid", null, 0, 8.5f);
		GameBubble bubble = Add<GameBubble>("Bubble");
		Fill(bubble.container.AddComponent<BubbleContainer>());
		grid.bubblePrefab = Prefab(bubble).gameObject;
		GameBubble big = Add<GameBubble>("BigMonster");
		big.isBigMonster = true;
		// Fill returns the container it filled, so its monsterSprite can be reached in the same
		// expression.
		Fill(big.container.AddComponent<BigMonsterContainer>()).monsterSprite.gameObject.AddComponent<ToyBounce>();
		grid.bigMonsterPrefab = Prefab(big).gameObject;
		Add<Shooter>("Shooter", null, 0, 1.15f);

		Add<tk2dSprite>("curtain", null, 0, 9, 1).gameObject.AddComponent<MoveDown>();
		PopUpManager m = MakePopUps(cam.transform, PopUpState.HELP);
		Popup(m, PopUpState.HELP, "Free the toys");
	}

	static Transform Prefab(Component c)
	{
		Host.MakePrefab(c.gameObject);
		return c.transform;
	}
}
