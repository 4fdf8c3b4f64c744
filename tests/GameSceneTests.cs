/*
 * Drives the game scene, scene 3, through the command host and checks the board, counters, saved
 * boosters and printed lines. Play sets the level and loads the scene, Clear empties the board and
 * loads a chosen shot, Put builds bubbles at grid cells, and ShootUp fires through the touch
 * command and lets time pass. Each test then reads the grid list, Show output, logged sound lines
 * and PlayerPrefs. Prefs written before Play are what the level reads, since GameTest wipes them
 * before every test. Most tests end by asserting that Host.errors is empty.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game scene: grid, shooter, level, boosters.
/// </summary>
public class GameSceneTests : GameTest
{
	static GameGrid Grid { get { return GameGrid.Instance(); } }
	static LevelManager LM { get { return LevelManager.Instance(); } }

	static void Play(int pLevel)
	{
		// Set before loading so the scene that loads is built for pLevel; Load then steps one
		// frame.
		GM.currentLevel = pLevel;
		Load(3);
	}

	// empties the board and loads pShot into the shooter
	static void Clear(BubbleType pShot)
	{
		// The objects are destroyed first and the list is emptied by hand afterwards, so the grid
		// keeps no entries for bubbles that are gone.
		foreach (GameBubble b in Grid.gameBubbleList) Object.DestroyImmediate(b.gameObject);
		Grid.gameBubbleList.Clear();
		Shooter.Instance().MakeSpecial(pShot);
	}

	static void Put(BubbleType pType, int pRow, params int[] pCols)
	{
		foreach (int c in pCols) Grid.MakeGameBubble(pType, new Index(pRow, c));
		// One Step lets the new bubbles run Start; calling Put once per row spends one frame per
		// row.
		Host.Step();
	}

	static GameBubble At(int pRow, int pCol) { return Grid.GetGameBubbleFromList(new Index(pRow, pCol)); }

	/// <summary>
	/// x 320 is the middle of the 640-pixel Screen width, so the shot aims up the centre; pSeconds
	/// of host time let it fly and settle.
	/// </summary>
	static void ShootUp(float pSeconds) { Run("touch 320 700"); Host.Wait(pSeconds); }

	static int Lit() { return StarBar.Instance().stars.Count(s => s.gameObject.activeSelf); }

	[Fact]
	public void LevelLoadsBoardCountersAndBoosters()
	{
		// Saved booster counts are what the buttons show after loading, 3 and 1 below.
		PlayerPrefs.SetInt("trajNum", 3);
		PlayerPrefs.SetInt("allNum", 1);
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Loading under German culture, where the comma is the decimal separator, checks that the
		// level data still gives minSpeed 0.1; finally restores the culture even if Play throws.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { Play(10); } finally { CultureInfo.CurrentCulture = culture; }
		Assert.Equal(0.1f, LM.currentLevel.minSpeed);
		Assert.Equal(BubbleType.Pink, At(1, 2).bubbleType);
		Assert.Null(At(5, 0));
		Assert.True(At(3, 5).isBigMonster);
		// Every neighbour cell of the big monster at 3,5 must hold a Helper bubble.
		Assert.All(Misc.GetNeighbours(new Index(3, 5)), n => Assert.Equal(BubbleType.Helper, Grid.GetGameBubbleFromList(n).bubbleType));
		string s = Show();
		Assert.Contains("bubbleLeft: 31", s);
		Assert.Contains("score: 0", s);
		Assert.Contains("goal: 0/2", s);
		Assert.Contains("TRAJECTORY/tkNumber: 3", s);
		Assert.Contains("ALLCOLORS/tkNumber: 1", s);
		Assert.Equal(2, Host.FindAll<BoosterButton>().Count(b => b.gameObject.activeSelf));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ShotPopsChainDropsFloatersAndCountsScore()
	{
		Play(10);
		Clear(BubbleType.Blue);
		Put(BubbleType.Red, 0, 4);
		Put(BubbleType.Blue, 1, 4, 5);
		Put(BubbleType.Yellow, 1, 6, 7, 8, 9);
		// Board: red at 0,4, blue at 1,4 and 1,5, yellow at 1,6 to 1,9. The blue shot makes a blue
		// chain of three that pops (three Pop sounds); the four yellows then hang from nothing and
		// fall, leaving only the red.
		ShootUp(0.8f);
		Assert.Equal(new[] { At(0, 4) }, Grid.gameBubbleList);
		Assert.Equal(3, Host.output.Count(l => l == "[sound] Pop"));
		Assert.Equal(4, Host.FindAll<Falling>().Count());
		string s = Show();
		Assert.Contains("BONUS!", s);
		Assert.Contains("score: 0", s);
		// realscore already holds 1000 while the shown score still reads 0; 1.5 seconds later the
		// display has caught up and one shot has taken bubbleLeft from 31 to 30.
		Assert.Equal(1000, LM.realscore);
		Host.Wait(1.5f);
		Assert.Contains("score: 1000", Show());
		Assert.Contains("bubbleLeft: 30", Show());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ShotBouncesOffTheSideWallAndSticksNextToWhatItHits()
	{
		Play(10);
		Clear(BubbleType.Blue);
		Put(BubbleType.Red, 0, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
		GameBubble shot = Shooter.Instance().currentBubble;
		// Screen x 0 aims far to the left, so the shot must reach the left wall.
		Run("touch 0 500");
		float minX = 0;
		// At most 120 frames, stopping once the shot has no MovingBubble left; minX starts at 0,
		// so only positions below x 0 are recorded.
		for (int i = 0; i < 120 && shot.GetComponent<MovingBubble>() != null; i++)
		{
			Host.Step();
			minX = Mathf.Min(minX, shot.transform.position.x);
		}
		// Lowest x within 0.2 of boundLeft shows the wall was reached; ending more than 1 to the
		// right of it shows the shot came back before sticking under row 0.
		Assert.InRange(minX, Grid.boundLeft - 0.2f, Grid.boundLeft + 0.2f);
		Assert.Contains(shot, Grid.gameBubbleList);
		Assert.Equal(1, shot.bubbleIndex.row);
		Assert.True(shot.transform.position.x > minX + 1);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void RandomColorTurnsIntoAColourWhenTouched()
	{
		Play(10);
		Clear(BubbleType.Blue);
		// The two RandomColor bubbles are expected to take the blue shot's colour, so with the
		// shot they make a chain of three and all pop.
		Put(BubbleType.RandomColor, 0, 4, 5);
		ShootUp(1);
		Assert.Empty(Grid.gameBubbleList);
		Assert.Equal(3, Host.output.Count(l => l == "[sound] Pop"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void VoidIsRemovedAndTheShotFliesOn()
	{
		Play(10);
		Clear(BubbleType.Blue);
		Put(BubbleType.Void, 0, 4, 5);
		GameBubble shot = Shooter.Instance().currentBubble;
		// The shot is expected to pass through the removed Void bubbles and stick in row 0 itself;
		// bubblesLeft 30 shows it counted as one shot.
		ShootUp(1);
		Assert.Equal(new[] { shot }, Grid.gameBubbleList);
		Assert.Equal(0, shot.bubbleIndex.row);
		Assert.Equal(30, LM.bubblesLeft);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void BrickStopsThePacMan()
	{
		Play(10);
		Clear(BubbleType.EatColors);
		Put(BubbleType.Brick, 0, 4, 5);
		// The EatColors shot removes nothing: both bricks remain, the shot itself does not stay,
		// and the shooter is loaded again.
		ShootUp(1);
		Assert.Equal(2, Grid.gameBubbleList.Count(b => b.bubbleType == BubbleType.Brick));
		Assert.Equal(2, Grid.gameBubbleList.Count);
		Assert.True(Shooter.Instance().loaded);
		Assert.Equal(30, LM.bubblesLeft);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TrajectoryBoosterShowsTheBouncingPath()
	{
		PlayerPrefs.SetInt("trajNum", 1);
		Play(50);
		Clear(BubbleType.Blue);
		// Argument 1 picks the trajectory booster: its single saved charge drops to 0 and its
		// button hides.
		Run("call BoosterButton.SelectBooster 1");
		Assert.False(GUIManager.Instance().boosterButtons[0].gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("trajNum", -1));
		// A press with no release, so the aim dots are what the next frame shows.
		Input.Touch(new Vector2(0, 500), TouchPhase.Began);
		Host.Step();
		// More than five active dots, none left of leftStart, and the last over 1 right of the
		// lowest show a path bouncing back off the left wall.
		float[] dots = Host.FindAll<tk2dSprite>().Where(d => d.gameObject.activeInHierarchy && d.name.StartsWith("Trajectory")).Select(d => d.transform.position.x).ToArray();
		Assert.True(dots.Length > 5);
		Assert.True(dots.Min() >= Shooter.Instance().leftStart.x);
		Assert.True(dots.Last() > dots.Min() + 1);
		Assert.Empty(Host.errors);
	}

	[Theory]
	[InlineData(BoosterType.ALLCOLORS, "allNum", BubbleType.AllColors, 0)]
	[InlineData(BoosterType.ATOMBOMB, "atomNum", BubbleType.AtomBomb, 11)]
	[InlineData(BoosterType.BOMB, "bombNum", BubbleType.Bomb, 14)]
	[InlineData(BoosterType.LINEBOMB, "lineNum", BubbleType.LineBomb, 10)]
	[InlineData(BoosterType.PACMAN, "pacNum", BubbleType.EatColors, 14)]
	public void SpecialBoosterIsSpentSavedAndFired(BoosterType pBooster, string pKey, BubbleType pShot, int pLeft)
	{
		PlayerPrefs.SetInt(pKey, 2);
		Play(50);
		Clear(BubbleType.Blue);
		// 16 bubbles: ten red on row 0 and six blue on row 1 at columns 0-2 and 7-9; pLeft is what
		// each special leaves, from 0 for ALLCOLORS to 14 for BOMB and PACMAN.
		Put(BubbleType.Red, 0, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
		Put(BubbleType.Blue, 1, 0, 1, 2, 7, 8, 9);
		// SelectBooster takes the enum value plus one; choosing spends a charge at once, so the
		// saved 2 reads 1 before anything is fired.
		Run("call BoosterButton.SelectBooster " + ((int)pBooster + 1));
		Assert.Equal(1, PlayerPrefs.GetInt(pKey));
		Assert.Contains(pBooster + "/tkNumber: 1", Show());
		Assert.Equal(pShot, Shooter.Instance().currentBubble.bubbleType);
		ShootUp(1.5f);
		Assert.Equal(pLeft, Grid.gameBubbleList.Count);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void BoosterPressedTwiceWhileAShotFliesIsSpentOnce()
	{
		PlayerPrefs.SetInt("bombNum", 2);
		Play(50);
		// The bomb is chosen twice while the first shot still flies; only one charge goes, 2 to 1,
		// and the bomb is still loaded after that shot lands.
		Run("touch 320 700", "call BoosterButton.SelectBooster 4", "call BoosterButton.SelectBooster 4");
		Assert.Equal(1, PlayerPrefs.GetInt("bombNum"));
		Assert.Equal(BubbleType.Bomb, Shooter.Instance().currentBubble.bubbleType);
		Host.Wait(1.5f);
		Assert.Equal(BubbleType.Bomb, Shooter.Instance().currentBubble.bubbleType);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void BoosterWithNoneLeftShakes()
	{
		Play(50);
		BubbleType loaded = Shooter.Instance().currentBubble.bubbleType;
		Transform bomb = GUIManager.Instance().boosterButtons[(int)BoosterType.BOMB].transform;
		Run("call BoosterButton.SelectBooster 4");
		Host.Wait(0.1f);
		// DeltaAngle folds the angle into -180 to 180, so a tilt read as 350 counts as -10;
		// mid-shake it must be 10 to 20 either way, and by 0.5 seconds back to 0.
		Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(0, bomb.eulerAngles.z)), 10, 20);
		Host.Wait(0.4f);
		Assert.InRange(Mathf.DeltaAngle(0, bomb.eulerAngles.z), -0.01f, 0.01f);
		Assert.Equal(loaded, Shooter.Instance().currentBubble.bubbleType);
		// Pressing with none left writes no key at all.
		Assert.False(PlayerPrefs.HasKey("bombNum"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void FreedToyIsSavedAndFliesToTheGoal()
	{
		Play(10);
		Clear(BubbleType.Blue);
		Put(BubbleType.Blue, 0, 3, 4);
		// With the blues at 0,3 and 0,4 popped by the blue shot, the Big01 at 2,2 is freed: one
		// goal counts at once and, after its flight, 1/2 shows and its container sits on the goal
		// position.
		GameBubble big = Grid.MakeGameBubble(BubbleType.Big01, new Index(2, 2));
		Host.Step();
		ShootUp(0.9f);
		Assert.Contains("SAVED!", Show());
		Assert.Equal(1, LM.currentGoal);
		Assert.Empty(Grid.gameBubbleList);
		Host.Wait(1.6f);
		Assert.Contains("goal: 1/2", Show());
		Assert.Equal(GUIManager.Instance().goalPosition.position, big.container.transform.position);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void WonLevelSavesStarsAndReturnsToTheMap()
	{
		GM.SetStartNumber(2);
		Play(1);
		Clear(BubbleType.Blue);
		Put(BubbleType.Blue, 0, 3, 4);
		// realscore 2100 before the last shot makes the win worth two stars, which the map then
		// stores as level1 = 2 with level 2 shown as next.
		LM.realscore = 2100;
		ShootUp(1);
		Assert.Equal(LevelState.WON, LM.levelState);
		Assert.Contains("LEVEL CLEARED!", Show());
		Host.Wait(1.5f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("level1"));
		Assert.Contains("stateActive/numberActive: 2", Show());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void LostLevelWhenShotsRunOutReturnsToTheMap()
	{
		GM.SetStartNumber(2);
		Play(1);
		// One shot left, so that shot ends the level as LOST; no star entry for level 1 is written
		// and the map keeps level 1 active.
		LM.bubblesLeft = 1;
		Run("touch 320 700");
		Host.Wait(1);
		Assert.Equal(LevelState.LOST, LM.levelState);
		Assert.Contains("NO MORE BUBBLES!", Show());
		Host.Wait(1.5f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(-1, PlayerPrefs.GetInt("level1", -1));
		Assert.Contains("stateActive/numberActive: 1", Show());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void StarBarFollowsTheScore()
	{
		Play(1);
		Shooter.Instance().MakeSpecial(BubbleType.Blue);
		Assert.Equal(0, Lit());
		// One shot up the centre of level 1 is expected to light two stars.
		ShootUp(1);
		Assert.Equal(2, Lit());
		Assert.Empty(Host.errors);
	}

	[Theory]
	[InlineData(BubbleType.TriangleDown, 2, 0.433f, 0.25f)]
	[InlineData(BubbleType.TriangleDown, 3, 0.433f, 0.25f)]
	[InlineData(BubbleType.TriangleUp, 2, -0.433f, 0.25f)]
	[InlineData(BubbleType.TriangleUp, 3, -0.433f, 0.25f)]
	[InlineData(BubbleType.Line4, 2, 0, 0.5f)]
	public void BigMonsterHelpersTakeTheirShape(BubbleType pType, int pRow, float pDy, float pDx)
	{
		Play(10);
		Clear(BubbleType.Blue);
		Vector3 m = Grid.MakeGameBubble(pType, new Index(pRow, 4)).transform.localPosition;
		Host.Step();
		// Helper offsets from the monster, sorted by x. Triangles expect x = pDx * (2i - 1), i.e.
		// -0.25 and 0.25, at +0.433 y for TriangleDown and -0.433 for TriangleUp; Line4 expects
		// 0.5, 1.0, 1.5 on its own row. Rows 2 and 3 both hold the shape.
		Vector3[] h = Grid.gameBubbleList.Where(b => b.bubbleType == BubbleType.Helper).Select(b => b.transform.localPosition - m).OrderBy(v => v.x).ToArray();
		Assert.Equal(pType == BubbleType.Line4 ? 3 : 2, h.Length);
		for (int i = 0; i < h.Length; i++)
		{
			Assert.Equal(pDy, h[i].y, 2);
			Assert.Equal(pType == BubbleType.Line4 ? pDx * (i + 1) : pDx * (2 * i - 1), h[i].x, 2);
		}
	}

	[Theory]
	[InlineData("0,4 1,4 2,4", 3)]
	[InlineData("0,4 1,4", 0)]
	[InlineData("0,4 1,5 2,5", 0)]
	public void ChainOfThreePopsButTwoStays(string pCells, int pPopped)
	{
		Play(10);
		Clear(BubbleType.Blue);
		foreach (string c in pCells.Split(' '))
			Put(BubbleType.Green, int.Parse(c.Split(',')[0]), int.Parse(c.Split(',')[1]));
		// First case: three in a chain pop. Second: two are not enough. Third: 0,4 does not touch
		// 1,5, so its chain is one bubble and nothing pops.
		Assert.Equal(pPopped, Grid.CheckChains(new Index(0, 4), BubbleType.Green));
		Assert.Equal(pCells.Split(' ').Length - pPopped, Grid.gameBubbleList.Count);
	}

	[Fact]
	public void GravityDropsWhatNoLongerHangsFromTheTopRow()
	{
		Play(10);
		Clear(BubbleType.Blue);
		Put(BubbleType.Red, 0, 5);
		Put(BubbleType.Red, 1, 4);
		Put(BubbleType.Red, 2, 3, 5);
		Put(BubbleType.Red, 3, 3);
		// 2,3 and 3,3 drop, reaching row 0 through nothing, while 2,5 hangs from 1,4, which hangs
		// from 0,5; the survivors stay in list order.
		Assert.Equal(2, Grid.CheckGravity());
		Assert.Equal(new[] { At(0, 5), At(1, 4), At(2, 5) }, Grid.gameBubbleList);
	}

	[Theory]
	[InlineData(0.3f, 0)]
	[InlineData(1.0f, 3)]
	public void StarsPerThirdOfTheScoreGoal(float pPercent, int pStars)
	{
		Play(1);
		// 0.3 is below the first third, so no star; 1.0 earns all three.
		Assert.Equal(pStars, StarBar.Instance().GetStars(pPercent));
	}
}
