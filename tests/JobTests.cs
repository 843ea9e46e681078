// One short test a job of ../shared/JOBS.md, through the example's scene and the same taps, drags
// and clicks that its commands deliver.
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
	[Fact]
	public void Job01_StartDealsAFreshTableAppliesOptionsAndRestoresASave()
	{
		// A new folder with only prefs in it gives the game no save to load, so it starts on a
		// fresh deal with these two options set.
		string sFolder = Game.NewFolder();
		Game.WritePrefs(sFolder, "IsDisplayTimeMove=1", "TypeScore=1");
		Game game = new Game(sFolder);
		// Pile i holds i cards, and all but its top card show as ##, meaning face down: pile 7 has
		// seven cards, six of them ##.
		for (int i = 1; i <= 7; i++)
		{
			string[] cards = game.Pile(i).Split(' ');
			Assert.Equal(i, cards.Length);
			Assert.Equal(i - 1, cards.Count(c => c == "##"));
		}
		// The saved prefs take effect from the first frame: the move count is shown, and the score
		// is in dollars at the deal's -52.
		Assert.Contains("Move: 0", game.Table);
		Assert.Contains("$-52", game.Table);
		// Sign-in runs at start. The splash screen covers the table until six seconds have passed.
		Assert.Contains("Authentication successful", game.Log);
		Assert.Contains("[Splash screen]", game.Table);
		game.Do("wait 6");
		Assert.DoesNotContain("[Splash screen]", game.Table);
		// The restarted game must show the same board as the run that saved it.
		string sBoard = game.Board;
		game = game.Restart();
		Assert.Equal(sBoard, game.Board);
	}

	[Fact]
	public void Job02_StockDrawsTurnsOverAndIsLimitedInVegas()
	{
		Game game = new Game();
		// With draw one, the first draw puts a single card on the waste.
		game.Do("deck");
		Assert.Single(game.Scene.WasteCards());
		// After 22 more draws, 23 of the 24 stock cards are out and one remains. The 24th draw
		// empties the stock, and the 25th turns the waste back over.
		for (int i = 1; i < 23; i++) game.Do("deck");
		Assert.Contains("Stock: ##", game.TopRow);
		game.Do("deck");
		Assert.Contains("Stock: empty", game.TopRow);
		game.Do("deck");
		Assert.Contains("Stock: ##", game.TopRow);
		Assert.Contains("Waste: --", game.TopRow);

		// Vegas with draw one allows no turn-over. After 24 draws the stock is empty, and a
		// further draw leaves the top row unchanged.
		game.Do("options");
		game.Do("vegas");
		game.Do("close");
		for (int i = 0; i < 24; i++) game.Do("deck");
		string sTopRow = game.TopRow;
		game.Do("deck");
		Assert.Contains("Stock: empty", game.TopRow);
		Assert.Equal(sTopRow, game.TopRow);

		// Vegas, draw 3, 23 cards in the stock: each pass ends on two cards, and three passes are allowed.
		string sFolder = Game.WriteSave(new[] { "", "", "", "", "", "", "" }, new[] { Game.ALL_BUT_KH[0], Game.ALL_BUT_KH[1], "AD 2D 3D", "" }, StackCardModel.Draw.DRAW_3);
		Game.WritePrefs(sFolder, "TypeScore=1", "IsDraw3=1");
		game = new Game(sFolder);
		// Seven draws of three and one draw of two use up the 23 cards, leaving two on the waste.
		// The deck click after passes 1 and 2 turns the waste over; after pass 3 it does nothing.
		for (int nPass = 1; nPass <= 3; nPass++)
		{
			for (int i = 0; i < 8; i++) game.Do("deck");
			Assert.Contains("Stock: empty", game.TopRow);
			Assert.Equal(2, game.Scene.WasteCards().Count);
			game.Do("deck");
			Assert.Contains(nPass < 3 ? "Stock: ##" : "Stock: empty", game.TopRow);
		}
	}

	[Fact]
	public void Job03_DragMovesAllowedCardsTurnsUpAndPutsRefusedOnesBack()
	{
		Game game = new Game(Game.WriteSave(Game.PILES, new[] { "AS 2S", "", "", "" }));
		// QH goes onto KS, and the 2C beneath it turns up, which scores 5.
		game.Do("drag QH p1");
		Assert.Equal("KS QH", game.Pile(1));
		Assert.Equal("2C", game.Pile(2));
		Assert.Equal("Score: 5", game.Line("Score"));
		// JC on AH is refused, so JC goes back to pile 3.
		game.Do("drag JC p4");
		Assert.Equal("## JC", game.Pile(3));
		Assert.Equal("AH", game.Pile(4));
		// A move from a pile to a foundation adds 10: 5 + 10 = 15.
		game.Do("drag AH f2");
		Assert.Equal("AH", game.Foundation(2));
		Assert.Equal("", game.Pile(4));
		Assert.Equal("Score: 15", game.Line("Score"));
		// An empty pile takes only a king, so 9S goes back. KS then carries QH along with it.
		game.Do("drag 9S p4");
		Assert.Equal("## 9S", game.Pile(5));
		game.Do("drag KS p4");
		Assert.Equal("KS QH", game.Pile(4));
		// Taking 2S back from foundation 1 onto 3H costs 15: 15 - 15 = 0.
		game.Do("drag 2S p6");
		Assert.Equal("3H 2S", game.Pile(6));
		Assert.Equal("AS", game.Foundation(1));
		Assert.Equal("Score: 0", game.Line("Score"));
	}

	[Fact]
	public void Job04_TapSendsACardToAFoundationElseToAPileElseShakes()
	{
		Game game = new Game(Game.WriteSave(Game.PILES, Game.NO_FOUNDATIONS));
		// A tap tries the foundations first, so the ace goes to the first foundation.
		game.Do("tap AH");
		Assert.Equal("AH", game.Foundation(1));
		// 8D has no place on a foundation, so it goes to the pile whose top card is 9S.
		game.Do("tap 8D");
		Assert.Equal("## 9S 8D", game.Pile(5));
		Assert.Equal("5S", game.Pile(7));
		// 9S fits nowhere, so tapping it changes nothing on the table.
		string sTable = game.Table;
		game.Do("tap 9S");
		Assert.Equal(sTable, game.Table);
		// A face-down card cannot be tapped; the command answers with this text instead.
		Assert.Equal("2C is not face up on the table.", game.Do("tap 2C"));
	}

	[Fact]
	public void Job05_HintShowsAMoveAndPutsTheCardsBack()
	{
		Game game = new Game(Game.WriteSave(Game.PILES, Game.NO_FOUNDATIONS));
		string sTable = game.Table;
		CardScript ace = game.Scene.FindCard("AH");
		// Within 0.4 s the hinted ace is less than one unit from the first foundation's slot. Once
		// the scene settles, the ace is back and the table text is as before.
		game.Scene._ui.OnHintClick();
		game.Scene.RunFor(0.4f);
		Assert.True(Vector3.Distance(ace.transform.position, game.Scene.TargetPosition("f1")) < 1);
		game.Scene.Settle();
		Assert.Equal(sTable, game.Table);

		// With only a lone king on the table, the hint still puts one object on the drag panel
		// while it runs, and the panel is empty once it settles.
		game = new Game(Game.WriteSave(new[] { "KS", "", "", "", "", "", "" }, Game.NO_FOUNDATIONS));
		game.Scene._ui.OnHintClick();
		game.Scene.RunFor(0.2f);
		Assert.Equal(1, game.Scene._gameController._dragPanel.transform.childCount);
		game.Scene.Settle();
		Assert.Equal(0, game.Scene._gameController._dragPanel.transform.childCount);
	}

	[Fact]
	public void Job06_UndoTakesBackAMoveWithItsScoreAndADraw()
	{
		Game game = new Game(Game.WriteSave(Game.PILES, Game.NO_FOUNDATIONS));
		string sTable = game.Table;
		// Each undo must restore the whole table text, so the score change and the stock change
		// are both taken back.
		game.Do("drag QH p1");
		game.Do("undo");
		Assert.Equal(sTable, game.Table);
		game.Do("deck");
		game.Do("undo");
		Assert.Equal(sTable, game.Table);
	}

	[Fact]
	public void Job07_ScoreModes()
	{
		Game game = new Game(Game.WriteSave(Game.PILES, Game.NO_FOUNDATIONS));
		game.Do("options");
		game.Do("vegas");
		game.Do("close");
		// In this save the score starts at 0, and Vegas adds 5 for the ace, giving $5.
		game.Do("tap AH");
		Assert.Equal("$5", game.Line("$"));
		game.Do("options");
		// Cumulative carries the score into the next deal: 5 - 52 = -47.
		game.Do("cumulative");
		game.Do("close");
		game.Do("menu");
		game.Do("new");
		Assert.Equal("$-47", game.Line("$"));
		game.Do("options");
		// Reset Vegas sets the dollar score back to the deal's -52.
		game.Do("resetvegas");
		Assert.Equal("$-52", game.Line("$"));
		// With no score mode selected, the first line of the table is blank.
		game.Do("none");
		Assert.Equal("", game.Table.Split('\n')[0].Trim());
		game.Do("standard");
		Assert.Equal("Score: 0", game.Line("Score"));
	}

	[Fact]
	public void Job08_OptionsActAtOnceAndSurviveARestart()
	{
		Game game = new Game();
		game.Do("options");
		// Each option acts while the panel is still open: left hand puts the stock at the start of
		// the top row, and the move count appears.
		foreach (string s in new[] { "sound", "lefthand", "timemove", "draw3" }) game.Do(s);
		Assert.StartsWith("Stock:", game.TopRow);
		Assert.Contains("Move: 0", game.Table);
		game.Do("close");
		game.Log.Clear();
		game.Do("deck");
		// With draw three, the three waste cards sit at three different x positions. With sound
		// off, no sound is logged.
		Assert.Equal(3, game.Scene.WasteCards().Select(c => c.transform.position.x).Distinct().Count());
		Assert.DoesNotContain(game.Log, l => l.StartsWith("Sound"));
		// After a restart, the options line shows what was set, and Move: 1 shows that the draw
		// was kept.
		game = game.Restart();
		game.Do("options");
		Assert.Contains("[ ] sound  [x] lefthand  [x] timemove  [x] draw3  score: standard", game.Table);
		Assert.StartsWith("Stock:", game.TopRow);
		Assert.Contains("Move: 1", game.Table);
	}

	[Fact]
	public void Job09_MoveAndTimeCount()
	{
		string sFolder = Game.NewFolder();
		Game.WritePrefs(sFolder, "IsDisplayTimeMove=1");
		Game game = new Game(sFolder);
		game.Do("deck");
		Assert.Contains("Move: 1", game.Table);
		game.Do("undo");
		Assert.Contains("Move: 0", game.Table);
		// The seconds are read from the text after "Time: 0:". After a three-second wait they have
		// grown by 3 or 4.
		int nSeconds = int.Parse(game.Line("Score").Split("Time: 0:")[1]);
		game.Do("wait 3");
		Assert.InRange(int.Parse(game.Line("Score").Split("Time: 0:")[1]) - nSeconds, 3, 4);
	}

	[Fact]
	public void Job10_WinShowsThePanelCountsTheWinAndDealsAgain()
	{
		// Every card except KH is already on the foundations, so tapping KH wins the game.
		Game game = new Game(Game.WriteSave(new[] { "KH", "", "", "", "", "", "" }, Game.ALL_BUT_KH));
		game.Do("tap KH");
		Assert.Contains("[Win] You won!", game.Table);
		Assert.Contains("Reported score successfully", game.Log);
		Assert.Contains("Reported achievement ACHIEVEMENT_FIRST_WIN_ID", game.Log);
		Assert.Equal(1, StatisticManager.GetInstance().GameWon);
		game.Do("wait 2");
		Assert.True(game.Scene._gameController._dragPanel.transform.childCount >= 4);
		// A new deal lays 1 + 2 + ... + 7 = 28 cards on the piles and leaves no panel open.
		game.Do("new");
		Assert.Equal(28, Enumerable.Range(1, 7).Sum(i => game.Pile(i).Split(' ').Length));
		Assert.Null(game.Scene.OpenPanel());
	}

	[Fact]
	public void Job11_ReplayDealsTheSameNewDealsAnotherAndBothCount()
	{
		Game game = new Game();
		// The first deal's piles are kept here to compare against what replay and new deal
		// produce.
		string[] deal = Enumerable.Range(1, 7).Select(game.Pile).ToArray();
		game.Do("deck");
		game.Do("menu");
		game.Do("replay");
		Assert.Equal(deal, Enumerable.Range(1, 7).Select(game.Pile));
		game.Do("menu");
		game.Do("new");
		Assert.NotEqual(deal, Enumerable.Range(1, 7).Select(game.Pile));
		// Replay and new each count as a game played, giving 2.
		Assert.Equal(2, StatisticManager.GetInstance().GamePlay);
		// After 150 s of play, the next new game shows a full-screen ad.
		game.Do("wait 150");
		game.Do("menu");
		game.Do("new");
		Assert.Contains("Ads: interstitial INTERSTITIAL_AD_UNIT_ID shown", game.Log);
	}

	[Fact]
	public void Job12_StatisticsShowCountResetAndSurvive()
	{
		Game game = new Game();
		game.Do("menu");
		game.Do("new");
		game.Do("menu");
		game.Do("stats");
		// One new game from the menu counts as one game played.
		Assert.Equal(1, game.Statistic("Games played"));
		// The statistics panel has ten lines below its heading.
		Assert.Equal(10, game.Table.Split('\n').SkipWhile(l => !l.StartsWith("[Statistics]")).Skip(1).Count());
		string sTime = game.Line("Total time:");
		// Total time keeps running while the panel is open.
		game.Do("wait 2");
		Assert.NotEqual(sTime, game.Line("Total time:"));
		// The count survives a restart. Reset sets it to zero and shows the time as 0:00.
		game = game.Restart();
		game.Do("menu");
		game.Do("stats");
		Assert.Equal(1, game.Statistic("Games played"));
		game.Do("reset");
		Assert.Equal(0, game.Statistic("Games played"));
		Assert.Equal("Total time: 0:00", game.Line("Total time:"));
	}

	[Fact]
	public void Job13_PauseSavesTheGameAndANewStartRestoresIt()
	{
		string sFolder = Game.WriteSave(Game.PILES, Game.NO_FOUNDATIONS);
		Game.WritePrefs(sFolder, "IsDisplayTimeMove=1");
		Game game = new Game(sFolder);
		game.Do("drag QH p1");
		game.Do("deck");
		// Pause writes the save file and the statistics file. Only these two are copied to the new
		// folder, so the prefs must be written there again.
		game.Do("pause");
		string sBoard = game.Board, sCopy = Game.NewFolder();
		foreach (string sFile in new[] { "SaveGame.abc", "Statistic.abc" })
			System.IO.File.Copy(System.IO.Path.Combine(game.Folder, sFile), System.IO.Path.Combine(sCopy, sFile));
		// The first scene is quit before a second game starts from the copy.
		game.Scene.Quit();
		Game.WritePrefs(sCopy, "IsDisplayTimeMove=1");
		game = new Game(sCopy);
		Assert.Equal(sBoard, game.Board);
		// Turning up 2C scored 5, and the drag plus the draw make two moves. Two undos take both
		// counts back to 0.
		Assert.StartsWith("Score: 5   Move: 2", game.Line("Score"));
		game.Do("undo");
		game.Do("undo");
		Assert.Equal("KS", game.Pile(1));
		Assert.StartsWith("Score: 0   Move: 0", game.Line("Score"));
	}

	[Fact]
	public void Job14_LeaderboardSignsInAndShowsPostedScores()
	{
		Game game = new Game(Game.WriteSave(Game.PILES, Game.NO_FOUNDATIONS));
		// The drag scores 5, and starting a new game posts that score. Opening the leaderboard
		// then signs in and shows 5; sound lines are left out of the check.
		game.Do("drag QH p1");
		game.Do("menu");
		game.Do("new");
		game.Log.Clear();
		game.Do("menu");
		game.Do("leaderboard");
		Assert.Equal(new[] { "Authentication successful", "Leaderboard: LEADERBOARD_ID 5" }, game.Log.Where(l => !l.StartsWith("Sound")));
	}

	[Fact]
	public void Job15_AchievementsShowWhatWasReported()
	{
		Game game = new Game(Game.WriteSave(Game.PILES, Game.NO_FOUNDATIONS));
		// Moving an ace to a foundation, and then three replays in a row, each complete an
		// achievement shown at 100%.
		game.Do("drag AH f1");
		for (int i = 0; i < 3; i++)
		{
			game.Do("menu");
			game.Do("replay");
		}
		game.Do("menu");
		game.Do("achievements");
		Assert.Contains("Achievements: ACHIEVEMENT_FIRST_MOVE_ACE_ID 100%, ACHIEVEMENT_TRY_HARD_ID 100%", game.Log);
	}

	[Fact]
	public void Job16_BannerHidesItsPlaceholderAndLoadsAgainOnResume()
	{
		Game game = new Game();
		Assert.DoesNotContain("[Ad placeholder]", game.Table);
		game.Log.Clear();
		// A pause followed by a resume logs exactly one banner load.
		game.Do("pause");
		game.Do("resume");
		Assert.Equal(new[] { "Ads: banner BANNER_AD_UNIT_ID loaded" }, game.Log);
		// Even with the UI destroyed, a failed ad load still hides the ad object.
		Object.Destroy(game.Scene._ui.gameObject);
		Messenger.Broadcast(Constant.Message.Msg_AdsFailedToLoad);
		Assert.False(game.Scene._ads.activeSelf);
	}

	[Fact]
	public void Job17_SoundsPlayUnlessSoundIsOff()
	{
		Game game = new Game(Game.WriteSave(Game.PILES, Game.NO_FOUNDATIONS));
		game.Do("deck");
		game.Do("tap AH");
		game.Do("menu");
		game.Do("new");
		// The four commands log these five sounds in this order. After sound is turned off, a draw
		// logs none.
		Assert.Equal(new[] { "Sound: cardSlide6", "Sound: cardPlace1", "Sound: click4", "Sound: click4", "Sound: cardFan1" }, game.Log.Where(l => l.StartsWith("Sound")));
		game.Do("options");
		game.Do("sound");
		game.Do("close");
		game.Log.Clear();
		game.Do("deck");
		Assert.DoesNotContain(game.Log, l => l.StartsWith("Sound"));
	}

	[Fact]
	public void Job18_PanelsSlideInAndOut()
	{
		Game game = new Game();
		foreach (string sPanel in new[] { "menu", "options", "theme" })
		{
			// Each panel opens at world y 960 and, while open, refuses other commands with this
			// text. When closed it moves to local y -1400.
			game.Do(sPanel);
			PanelScript panel = game.Scene.OpenPanel();
			Assert.Equal(960, panel.transform.position.y, 1);
			Assert.Equal("The " + panel.name + " is open: close it first.", game.Do("deck"));
			game.Do("close");
			Assert.Null(game.Scene.OpenPanel());
			Assert.Equal(-1400, panel.transform.localPosition.y, 1);
		}
		// Statistics chosen from the menu becomes the open panel.
		game.Do("menu");
		game.Do("stats");
		Assert.Equal(game.Scene._statisticPanel, game.Scene.OpenPanel());
	}

	[Fact]
	public void Job19_BottomBarLowersRaisesAndHidesAtAWin()
	{
		Game game = new Game(Game.WriteSave(new[] { "KH", "", "", "", "", "", "" }, Game.ALL_BUT_KH));
		// Each updown flips the bar between y -70 with the arrow at 180 and y 70 with the arrow at
		// 0. A win hides the bar, and a new deal shows it raised.
		game.Do("updown");
		Assert.Equal("Bottom bar: y -70, arrow 180", game.Line("Bottom bar"));
		game.Do("updown");
		Assert.Equal("Bottom bar: y 70, arrow 0", game.Line("Bottom bar"));
		game.Do("tap KH");
		Assert.Equal("Bottom bar: hidden", game.Line("Bottom bar"));
		game.Do("new");
		Assert.Equal("Bottom bar: y 70, arrow 0", game.Line("Bottom bar"));
	}

	[Fact]
	public void Job20_EffectsWorkOnObjectsInAScene()
	{
		// Game.Fresh runs first; the objects below are made by hand, with no deal.
		Game.Fresh();
		GameObject parent = new GameObject("Parent");
		GameObject button = new GameObject("Button");
		button.transform.SetParent(parent.transform);
		// The button grows to a scale of 1.2 at 0.15 s and is back to 1 at 0.3 s.
		button.AddComponent<ButtonEffect>().DoEffect();
		Engine.Frame(0.15f);
		Assert.Equal(1.2f, button.transform.localScale.x, 3);
		Engine.Frame(0.15f);
		Assert.Equal(1f, button.transform.localScale.x, 3);

		IllusionEffect illusion = button.AddComponent<IllusionEffect>();
		// Init leaves the button's parent with four children.
		illusion.Init();
		Assert.Equal(4, parent.transform.childCount);
		button.transform.position = new Vector3(100, 0, 0);
		// One 0.05 s frame after the button moves to x 100, the child at index 2 is already there
		// while index 0 is still at 0. Three more frames bring indices 0 to 2 all to 100.
		Engine.Frame(0.05f);
		Assert.Equal(100, parent.transform.GetChild(2).position.x, 1);
		Assert.Equal(0, parent.transform.GetChild(0).position.x, 1);
		for (int i = 0; i < 3; i++) Engine.Frame(0.05f);
		Assert.All(Enumerable.Range(0, 3), i => Assert.Equal(100, parent.transform.GetChild(i).position.x, 1));

		GameObject mover = new GameObject("Mover");
		// A Paths given the mover as its target moves it away from the origin within 2 s, has it
		// back at the origin at 4 s, and moves it away again by 4.5 s.
		Paths paths = new GameObject("Path").AddComponent<Paths>();
		paths.target = mover.transform;
		Engine.Frame(2f);
		Assert.NotEqual(0, mover.transform.position.x);
		Engine.Frame(2f);
		Assert.True(Vector3.Distance(Vector3.zero, mover.transform.position) < 0.01f);
		Engine.Frame(0.5f);
		Assert.True(Vector3.Distance(Vector3.zero, mover.transform.position) > 1);
	}
}
