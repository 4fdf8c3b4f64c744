/*
 * Checks the level map scene and its pop-ups by writing a saved player into PlayerPrefs, loading
 * scene 2 and then calling buttons and host commands. Saved fakes a returning player with pDone
 * levels finished, OpenLevel opens the level-start pop-up for the next level, and PopUp reads the
 * current pop-up. Assertions read button states, Show output, logged event and billing lines, and
 * values from MenuTests.Reloaded.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scene 2: the level map, the level-start pop-up and the shops.</summary>
public class MapTests : GameTest
{
	static PopUpState PopUp { get { return MenuTests.PopUp; } }

	static LevelButton Button(int pLevel) { return Host.FindAll<LevelButton>().First(b => b.levelNumber == pLevel); }

	static void Saved(int pDone, int pDiamonds = 0, int pHearts = 5)
	{
		PlayerPrefs.SetInt("startNumber", 2);
		PlayerPrefs.SetInt("diamonds", pDiamonds);
		PlayerPrefs.SetInt("heart", pHearts);
		// Stars are i % 4: levels 1, 2, 3 get 1, 2, 3 and every fourth gets 0, so Saved(3) totals
		// 6.
		for (int i = 1; i <= pDone; i++) PlayerPrefs.SetInt("level" + i, i % 4);
	}

	static void OpenLevel(int pDone, int pDiamonds = 0, int pHearts = 5)
	{
		Saved(pDone, pDiamonds, pHearts);
		Load(2);
		Button(pDone + 1).PlayLevel();
		// 1.1 seconds lets the pop-up finish opening before anything reads it.
		Run("wait 1.1");
	}

	[Fact]
	public void MapShowsDoneActiveAndLockedLevelsFromTheSavedStars()
	{
		Saved(3);
		Load(2);
		for (int i = 1; i <= 3; i++)
		{
			LevelButton b = Button(i);
			Assert.Equal(LevelButtonState.DONE, b.levelButtonState);
			Assert.True(b.stateDone.activeSelf && !b.stateActive.activeSelf && !b.stateDisabled.activeSelf);
			// Level i was saved with i stars, so each done button lights exactly i of its three.
			Assert.Equal(i, new[] { b.star1, b.star2, b.star3 }.Count(s => s.gameObject.activeSelf));
		}
		Assert.True(Button(4).stateActive.activeSelf && !Button(4).newBooster.activeSelf);
		Assert.True(Button(5).stateDisabled.activeSelf && Button(5).newMonster.activeSelf);
		Assert.True(Button(10).newBooster.activeSelf && Button(60).moving.activeSelf);
		Assert.Equal(360, Host.FindAll<tk2dSprite>().Count(s => s.gameObject.name == "Dot(Clone)"));
		// 6 is 1 + 2 + 3 from Saved(3); 180 is three stars for each of the 60 levels.
		Assert.Contains("MenuGUI/stars: 6/180", Show());
		Assert.Equal(4, GM.maxLevel);
		// The camera opens centred in y on the active level 4.
		Assert.Equal(Button(4).transform.position.y, Camera.main.transform.position.y, 3);
		Assert.Empty(Host.errors);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(59)]
	[InlineData(60)]
	public void ActiveLevelIsTheFirstUnplayedOneOrTheLastWhenAllAreDone(int pDone)
	{
		Saved(pDone);
		Load(2);
		for (int i = 1; i <= 60; i++)
			Assert.Equal(i <= pDone ? LevelButtonState.DONE : i == pDone + 1 ? LevelButtonState.ACTIVE : LevelButtonState.DISABLED, Button(i).levelButtonState);
		// maxLevel then caps at Math.Min(61, 60) = 60, and the character stands at that button.
		int active = Math.Min(pDone + 1, 60);
		Assert.Equal(active, GM.maxLevel);
		Assert.Equal(Enumerable.Range(1, pDone).Sum(i => i % 4), GM.stars);
		Assert.True(Vector3.Distance(Button(active).transform.position, MenuCharacter.Instance.transform.position) < 0.2f);
	}

	[Fact]
	public void DragScrollsFlingsAndStopsAtTheBounds()
	{
		Saved(3);
		Load(2);
		Transform cam = Camera.main.transform;
		float y0 = cam.position.y;
		// World height of 300 pixels at depth 10, the distance the finger is about to drag from
		// 600 down to 300.
		float finger = Camera.main.ScreenToWorldPoint(new Vector3(320, 600, 10)).y - Camera.main.ScreenToWorldPoint(new Vector3(320, 300, 10)).y;
		Input.Touch(new Vector2(320, 600), TouchPhase.Began);
		Host.Step();
		Input.Touch(new Vector2(320, 400), TouchPhase.Moved);
		Host.Step();
		Assert.True(MenuCamera.Instance().isScrolling);
		// While scrolling, a level tap opens no pop-up.
		Button(4).PlayLevel();
		Assert.Equal(PopUpState.NONE, PopUp);
		Input.Touch(new Vector2(320, 300), TouchPhase.Moved);
		Host.Step();
		Input.Touch(new Vector2(320, 300), TouchPhase.Ended);
		Host.Step();
		float released = cam.position.y;
		// On release the camera has risen by exactly the dragged world distance; the next second
		// of fling carries it over 0.2 further.
		Assert.Equal(y0 + finger, released, 3);
		Run("wait 1");
		Assert.True(cam.position.y > released + 0.2f);
		// Two long upward drags push past the lower end; once settled, the bottom screen edge sits
		// at world y -1.2.
		Run("drag 320 100 320 900", "drag 320 100 320 900", "wait 1");
		Assert.Equal(-1.2f, Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 10)).y, 2);
		Button(1).PlayLevel();
		Assert.Equal(PopUpState.LEVELSTART, PopUp);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void MapShowsHeartsDiamondsAndTheRefillCountdownAndEscapeGoesBack()
	{
		Saved(0, 42, 3);
		PlayerPrefs.SetInt("dateSet", 1);
		// The last heart was lost 570 seconds, 9:30, ago, so of the 30-minute refill 20:30
		// remains, shown starting with 20:.
		PlayerPrefs.SetString("lastDate", DateTime.Now.AddSeconds(-570).Ticks.ToString());
		Load(2);
		string shown = Show();
		Assert.Contains("MenuGUI/hearts: 3/5", shown);
		Assert.Contains("MenuGUI/diamonds: 42", shown);
		Assert.Contains("Lives/time: 20:", shown);
		Run("key Escape", "wait 0.3");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void HeartsRefillToFiveWhenTheThirtyMinutesAreOver()
	{
		Saved(0, 0, 1);
		PlayerPrefs.SetInt("dateSet", 1);
		// 31 minutes ago is past the 30-minute refill, so one extra frame brings hearts to 5,
		// removes the countdown and clears the saved dateSet.
		PlayerPrefs.SetString("lastDate", DateTime.Now.AddMinutes(-31).Ticks.ToString());
		Load(2);
		Host.Step();
		Assert.Contains("MenuGUI/hearts: 5/5", Show());
		Assert.DoesNotContain("Lives/time", Show());
		GameManager gm = MenuTests.Reloaded();
		Assert.Equal(5, gm.heart);
		Assert.False(gm.dateSet);
	}

	[Fact]
	public void LevelButtonOpensTheLevelStartWithItsBoostersAndLockedLevelsDoNothing()
	{
		Saved(3);
		Load(2);
		// With three done, level 5 is locked and its tap does nothing.
		Button(5).PlayLevel();
		Assert.Equal(PopUpState.NONE, PopUp);
		Button(4).PlayLevel();
		Run("wait 1.1");
		Assert.Equal(PopUpState.LEVELSTART, PopUp);
		Assert.Contains("LEVELSTART/levelName: Level 4", Show());
		Assert.Equal(4, GM.currentLevel);
		Assert.True(Printed("[sound] Button"));
		Assert.Empty(Host.errors);
	}

	[Theory]
	[InlineData(3, 0, false)]
	[InlineData(4, 1, true)]
	[InlineData(9, 1, false)]
	[InlineData(10, 2, true)]
	[InlineData(20, 3, true)]
	[InlineData(30, 4, true)]
	[InlineData(40, 5, true)]
	[InlineData(50, 6, true)]
	[InlineData(60, 6, false)]
	public void BoostersUnlockByLevelWithTheNewEffectOnlyOnTheUnlockLevel(int pLevel, int pUnlocked, bool pNew)
	{
		// OpenLevel(pLevel - 1) opens level pLevel. Boosters unlock one each at levels 4, 10, 20,
		// 30, 40 and 50, and Sparkles plays only on those: level 9 shows one booster silently,
		// level 60 all six silently.
		OpenLevel(pLevel - 1);
		LevelShop shop = LevelShop.Instance();
		for (int i = 0; i < 6; i++) Assert.Equal(i < pUnlocked, shop.menuBooster[i].active.activeSelf);
		Assert.Equal(pUnlocked > 0, shop.Available.activeSelf);
		Assert.Equal(pUnlocked == 0, shop.NotAvailable.activeSelf);
		Assert.Equal(pNew ? 1 : 0, Host.output.Count(l => l == "[sound] Sparkles"));
	}

	[Fact]
	public void BuyingABoosterSpendsDiamondsAndHelpReturnsToTheLevelStart()
	{
		OpenLevel(3, 30);
		// Thirty diamonds less the trajectory's 5 leaves 25, and its count becomes 1 on screen and
		// in the saved data.
		Run("call LevelShop.BuyTrajectory", "wait 0.6");
		Assert.True(Printed("[event] LevelShop Action=Buy Trajectory"));
		Assert.Contains("MenuGUI/diamonds: 25", Show());
		Assert.Equal("1", LevelShop.Instance().menuBooster[0].tkNumber.text);
		GameManager gm = MenuTests.Reloaded();
		Assert.Equal(25, gm.diamonds);
		Assert.Equal(1, gm.trajNum);
		Run("call LevelShop.HelpBooster", "wait 1.1");
		Assert.Equal(PopUpState.HELP, PopUp);
		Run("call PopUpManager.RemovePopUps");
		Assert.Equal(PopUpState.LEVELSTART, PopUp);
	}

	[Theory]
	[InlineData("BuyTrajectory", "trajNum", 5)]
	[InlineData("BuyAll", "allNum", 10)]
	[InlineData("BuyBomb", "bombNum", 10)]
	[InlineData("BuyAtomBomb", "atomNum", 15)]
	[InlineData("BuyLineBomb", "lineNum", 20)]
	[InlineData("BuyPacMan", "pacNum", 25)]
	public void EachBoosterCostsItsPriceAndOpensTheShopWhenShort(string pBuy, string pCount, int pPrice)
	{
		// Level 50 has all six boosters; one diamond short, buying opens the diamond shop and
		// spends nothing, and closing it returns to the level start.
		OpenLevel(49, pPrice - 1);
		Run("call LevelShop." + pBuy);
		Assert.Equal(PopUpState.SHOP, PopUp);
		Assert.Equal(pPrice - 1, GM.diamonds);
		Run("call PopUpManager.RemovePopUps");
		Assert.Equal(PopUpState.LEVELSTART, PopUp);
		// After the exact price is saved and the map reloaded, buying leaves 0 diamonds and one
		// booster.
		PlayerPrefs.SetInt("diamonds", pPrice);
		Load(2);
		Button(50).PlayLevel();
		Run("call LevelShop." + pBuy);
		GameManager gm = MenuTests.Reloaded();
		Assert.Equal(0, gm.diamonds);
		// pCount names a GameManager field, read by reflection.
		Assert.Equal(1, (int)typeof(GameManager).GetField(pCount).GetValue(gm));
		Assert.Equal(PopUpState.LEVELSTART, PopUp);
	}

	[Fact]
	public void PlaySpendsOneHeartAndLoadsTheGame()
	{
		OpenLevel(0);
		// Two PlayLevel calls spend only one heart, 5 to 4, load the game scene and set dateSet.
		Run("call LevelShop.PlayLevel", "call LevelShop.PlayLevel", "wait 0.3");
		Assert.Equal(3, Application.loadedLevel);
		GameManager gm = MenuTests.Reloaded();
		Assert.Equal(4, gm.heart);
		Assert.True(gm.dateSet);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PlayWithNoHeartsOpensTheHeartShopThenReturnsToTheLevelStart()
	{
		// No hearts: Play opens the heart shop, and closing it returns to the level start without
		// leaving the map.
		OpenLevel(0, 0, 0);
		Run("call LevelShop.PlayLevel", "wait 1.1");
		Assert.Equal(PopUpState.HEARTSHOP, PopUp);
		Run("call PopUpManager.RemovePopUps", "wait 0.3");
		Assert.Equal(PopUpState.LEVELSTART, PopUp);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(0, GM.heart);
	}

	[Fact]
	public void HeartShopRefillsForTwentyDiamondsOnlyWhenHeartsAreMissing()
	{
		Saved(0, 25, 2);
		Load(2);
		Run("call MenuGUI.ShowHeartShop", "wait 1.1");
		Assert.Equal(PopUpState.HEARTSHOP, PopUp);
		// 20 diamonds buy the refill: 25 becomes 5 and 2 hearts become 5.
		Run("call HeartShop.BuyHearts", "wait 1.1");
		Assert.Equal(PopUpState.NONE, PopUp);
		Assert.Contains("MenuGUI/hearts: 5/5", Show());
		Assert.Contains("MenuGUI/diamonds: 5", Show());
		Assert.True(Printed("[event] Heart Shop Action=Bought"));
		Host.output.Clear();
		// With hearts full the heart shop does not open and nothing is printed.
		Run("call MenuGUI.ShowHeartShop");
		Assert.Equal(PopUpState.NONE, PopUp);
		Assert.Empty(Host.output);
		GameManager gm = MenuTests.Reloaded();
		Assert.Equal(new[] { 5, 5 }, new[] { gm.heart, gm.diamonds });
		Load(1);
		// Quitting from the start screen with full hearts must print no notification with id 1.
		Run("call StartGUI.Quit", "call QuitPopUp.Quit");
		Assert.DoesNotContain(Host.output, l => l.StartsWith("[notify] 1 "));
	}

	[Fact]
	public void HeartShopOpensTheDiamondShopWhenShortAndComesBack()
	{
		OpenLevel(0, 19, 0);
		// 19 diamonds is one short of the 20 a refill costs, so the diamond shop opens on top;
		// closing it returns to the heart shop with nothing spent.
		Run("call LevelShop.PlayLevel", "call HeartShop.BuyHearts");
		Assert.Equal(PopUpState.SHOP, PopUp);
		Run("call PopUpManager.RemovePopUps");
		Assert.Equal(PopUpState.HEARTSHOP, PopUp);
		Assert.Equal(new[] { 0, 19 }, new[] { GM.heart, GM.diamonds });
	}

	[Fact]
	public void DiamondShopSendsPurchasesToBillingWhichRefuses()
	{
		Saved(0, 7);
		Load(2);
		Run("call MenuGUI.ShowShop", "wait 1.1");
		Assert.Equal(PopUpState.SHOP, PopUp);
		Assert.True(Printed("[event] Shop Action=Show"));
		Shop shop = Shop.Instance();
		Assert.True(shop.buttonNotAvailable.activeSelf && !shop.buttonAvailable.activeSelf);
		// SmartIAP only logs each product as unpaid and VungleAd has no ad cached, so diamonds
		// stay at 7.
		Run("call Shop.Diamond01", "call Shop.Diamond05", "call Shop.WatchVideo", "wait 2");
		Assert.True(Printed("[billing] diam_50 unpaid") && Printed("[billing] diam_1100 unpaid"));
		Assert.True(Printed("[ad] none cached"));
		Assert.Contains("MenuGUI/diamonds: 7", Show());
	}

	[Fact]
	public void CharacterChoiceIsAskedOnceSavedAndShownOnTheMap()
	{
		Load(1);
		// The girl is chosen from the settings on scene 1; the map still asks once, showing the
		// girl.
		Run("call Settings.Setting", "call SettingsPopUp.CharacterSelect", "call CharacterPopUp.Girl");
		Assert.Equal(PopUpState.NONE, PopUp);
		Load(2);
		Assert.Equal(PopUpState.CHARACTER, PopUp);
		GameObject[] heroes = MenuCharacter.Instance.characters;
		Assert.True(heroes[1].activeSelf && !heroes[0].activeSelf);
		Run("call CharacterPopUp.Boy");
		Assert.True(heroes[0].activeSelf && !heroes[1].activeSelf);
		Assert.Equal(PopUpState.NONE, PopUp);
		// After saving and reloading, the map asks no more and shows the boy, stored as character
		// 1.
		MenuTests.Reloaded();
		Load(2);
		Assert.Equal(PopUpState.NONE, PopUp);
		Assert.True(MenuCharacter.Instance.characters[0].activeSelf);
		Assert.Equal(1, GM.characterNumber);
	}

	[Fact]
	public void AfterAWinTheCharacterWalksOnAndTheNextLevelStartOpens()
	{
		Saved(4);
		Load(2);
		GM.currentLevel = 5;
		// Winning level 5 with 2 stars leaves the character on level 5 when the map loads; within
		// 2 seconds it reaches 6, a second later the level start for 6 opens, and loading the map
		// again brings no pop-up, so the walk plays once.
		GM.SetLevelWon(5, 2);
		Load(2);
		Transform hero = MenuCharacter.Instance.transform;
		Assert.True(Vector3.Distance(Button(5).transform.position, hero.position) < 0.2f);
		Run("wait 2");
		Assert.True(Vector3.Distance(Button(6).transform.position, hero.position) < 0.2f);
		Run("wait 1");
		Assert.Equal(PopUpState.LEVELSTART, PopUp);
		Assert.Contains("LEVELSTART/levelName: Level 6", Show());
		Load(2);
		Run("wait 2");
		Assert.Equal(PopUpState.NONE, PopUp);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void WinningTheLastLevelLeavesNoWalkForALaterVisit()
	{
		Saved(59);
		Load(2);
		GM.currentLevel = 60;
		// Level 60 has no next level: no pop-up opens on this visit or a later one, and the
		// character stays at level 60.
		GM.SetLevelWon(60, 3);
		Load(2);
		Run("wait 3");
		Assert.Equal(PopUpState.NONE, PopUp);
		Button(10).PlayLevel();
		Load(2);
		Run("wait 3");
		Assert.Equal(PopUpState.NONE, PopUp);
		Assert.True(Vector3.Distance(Button(60).transform.position, MenuCharacter.Instance.transform.position) < 0.2f);
	}
}
