// Tests of the parts the jobs rest on, where the job tests do not reach: statistics, achievements,
// the ad rota, the save round trip, Util, taps on the waste and the foundations, and the waste keeping step with the model.
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class PartsTests
{
	/// <summary>
	/// With seven empty piles, every card in a save is either in the stock or on a foundation.
	/// </summary>
	static readonly string[] NO_PILES = { "", "", "", "", "", "", "" };

	[Fact]
	public void TheLastCardTappedFromTheWasteWinsToo()
	{
		// KH is the only card in the stock. One draw puts it on the waste, and tapping it
		// completes the last foundation and counts the win.
		Game game = new Game(Game.WriteSave(NO_PILES, Game.ALL_BUT_KH));
		game.Do("deck");
		game.Do("tap KH");
		Assert.Contains("[Win] You won!", game.Table);
		Assert.Equal(1, StatisticManager.GetInstance().GameWon);
	}

	[Fact]
	public void ATapOnALowerWasteCardMovesTheTopCard()
	{
		// Draw three with 4H alone on pile 1: the first draw shows AS 2S 3S. Tapping AS moves 3S,
		// the top card, onto 4H.
		string sFolder = Game.WriteSave(new[] { "4H", "", "", "", "", "", "" }, Game.NO_FOUNDATIONS, StackCardModel.Draw.DRAW_3);
		Game.WritePrefs(sFolder, "IsDraw3=1");
		Game game = new Game(sFolder);
		game.Do("deck");
		game.Do("tap AS");
		Assert.Equal("4H 3S", game.Pile(1));
		Assert.Equal("AS 2S", game.Waste);
		// The waste shown on screen must match the model's waste list card for card.
		Assert.Equal(string.Join(" ", game.Model.ListWaste.Select(Game.Name)), game.Waste);
	}

	[Fact]
	public void ATapOnAFoundationsCardChangesNothing()
	{
		// AC is the face-up top of pile 1. Tapping 3D on a foundation must leave both where they
		// are.
		Game game = new Game(Game.WriteSave(new[] { "2C# 5H# AC", "", "", "", "", "", "" }, new[] { "AD 2D 3D", "", "", "" }));
		string sTable = game.Table;
		game.Do("tap 3D");
		Assert.Equal(sTable, game.Table);
		Assert.Equal("AC", Game.Name(game.Model.ListPiles[0].GetLastCard()));
	}

	[Fact]
	public void ANewGameLeavesNoCardOnTheWaste()
	{
		Game game = new Game();
		// Three draws put cards on the waste; the new deal must leave every waste slot inactive.
		for (int i = 0; i < 3; i++) game.Do("deck");
		game.Do("menu");
		game.Do("new");
		Assert.Empty(game.Scene.WasteCards());
		Transform waste = game.Scene._wasteUI.transform;
		Assert.All(Enumerable.Range(0, waste.childCount), i => Assert.False(waste.GetChild(i).gameObject.activeSelf));
	}

	[Fact]
	public void StatisticsCountGamesWinsMovesAndStreaks()
	{
		Game game = new Game(Game.WriteSave(new[] { "KH", "", "", "", "", "", "" }, Game.ALL_BUT_KH));
		StatisticManager stats = StatisticManager.GetInstance();
		// TotalTime is set by hand so that AvgTime can be checked against it.
		stats.TotalTime = 100;
		game.Do("wait 3");
		game.Do("tap KH");
		// A win after about three seconds gives a streak of 1, a best time of 2 to 4 and one move.
		Assert.Equal(1, stats.CurrentStreak);
		Assert.InRange(stats.BestTime, 2, 4);
		Assert.Equal(1, stats.TotalMove);
		// The win's game is counted at the following new game, so GamePlay is 1 and the win rate
		// is 1.
		game.Do("new");
		Assert.Equal(1, stats.GamePlay);
		Assert.Equal(1f, stats.WinPercent);
		Assert.Equal(1, stats.CurrentStreak);
		// A second new game without a win ends the streak. Two games with one win give a rate of
		// 0.5 and an average of half the total time, less up to half a second.
		game.Do("menu");
		game.Do("new");
		Assert.Equal(0, stats.CurrentStreak);
		Assert.Equal(1, stats.LongStreak);
		Assert.Equal(0.5f, stats.WinPercent);
		Assert.InRange(stats.AvgTime, (stats.TotalTime - 1) / 2f, stats.TotalTime / 2f);
	}

	[Fact]
	public void ThreeWinsInARowReportTheStreak()
	{
		// The winning save is copied over the folder's save before each round, while the
		// statistics stay in the folder and carry the streak from one win to the next.
		string sWinSave = System.IO.Path.Combine(Game.WriteSave(new[] { "KH", "", "", "", "", "", "" }, Game.ALL_BUT_KH), "SaveGame.abc");
		string sFolder = Game.NewFolder();
		Game game = null;
		for (int i = 0; i < 3; i++)
		{
			game?.Scene.Quit();
			System.IO.File.Copy(sWinSave, System.IO.Path.Combine(sFolder, "SaveGame.abc"), true);
			game = new Game(sFolder);
			game.Do("tap KH");
			game.Do("new");
		}
		Assert.Equal(3, StatisticManager.GetInstance().LongStreak);
		Assert.Contains("Reported achievement ACHIEVEMENT_WIN_STREAK_ID", game.Log);
	}

	[Fact]
	public void AchievementTriggers()
	{
		Game.Fresh();
		List<string> log = new List<string>();
		Application.logMessageReceived += (s, t, e) => log.Add(s);
		// Two replays, a new game and two more replays report nothing. The third replay in a row
		// reports try hard, and a streak of 2 reports nothing.
		PlayGamesPlatform.Activate();
		AchievementManager.GetInstance().Init();
		Messenger.Broadcast(Constant.Message.Msg_AchivementReplay);
		Messenger.Broadcast(Constant.Message.Msg_AchivementReplay);
		Messenger.Broadcast(Constant.Message.Msg_AchivementNewGame);
		Messenger.Broadcast(Constant.Message.Msg_AchivementReplay);
		Messenger.Broadcast(Constant.Message.Msg_AchivementReplay);
		Assert.Empty(log);
		Messenger.Broadcast(Constant.Message.Msg_AchivementReplay);
		Messenger.Broadcast(Constant.Message.Msg_AchivementWinStreak, 2);
		Assert.Equal(new[] { "Reported achievement ACHIEVEMENT_TRY_HARD_ID" }, log);
		// With no active social platform, the ace achievement fails to report and is kept. Once
		// the platform is reactivated, the first resend reports it and the second finds nothing
		// left.
		Social.Active = null;
		Messenger.Broadcast(Constant.Message.Msg_AchivementFirstDragAce);
		PlayGamesPlatform.Activate();
		AchievementManager.GetInstance().ReportUnsendAchievement();
		AchievementManager.GetInstance().ReportUnsendAchievement();
		Assert.Equal(new[] { "Reported achievement ACHIEVEMENT_TRY_HARD_ID", "Failed to report achievement ACHIEVEMENT_FIRST_MOVE_ACE_ID", "Reported achievement ACHIEVEMENT_FIRST_MOVE_ACE_ID" }, log);
	}

	[Fact]
	public void TheAdRotaShowsOneFullScreenAdInThreeUnlessPlayWasLong()
	{
		Game.Fresh();
		List<string> log = new List<string>();
		Application.logMessageReceived += (s, t, e) => log.Add(s);
		AdsManager ads = new GameObject("Ads").AddComponent<AdsManager>();
		// Each call comes one frame after the last, with 10 s of play. Six calls show two ads, and
		// a call with 150 s of play shows one more.
		ads.InitFullAds();
		for (int i = 0; i < 6; i++)
		{
			Engine.Frame(Scene.FRAME);
			ads.ShowAds(10);
		}
		Assert.Equal(2, log.Count(l => l.EndsWith(" shown")));
		Engine.Frame(Scene.FRAME);
		ads.ShowAds(150);
		Assert.Equal(3, log.Count(l => l.EndsWith(" shown")));
	}

	[Fact]
	public void UtilConversions()
	{
		Assert.Equal("0:00", Util.ConvertToTime(0));
		Assert.Equal("1:05", Util.ConvertToTime(65));
		Assert.Equal("10:00", Util.ConvertToTime(600));
		Assert.True(Util.ConvetIntToBool(1));
		// 2 gives false, so here only 1 counts as true.
		Assert.False(Util.ConvetIntToBool(2));
		Assert.Equal(1, Util.ConvertBoolToInt(true));
		Assert.Equal(0, Util.ConvertBoolToInt(false));
	}

	[Fact]
	public void TheWasteKeepsStepWithTheModelThroughDrawsTurnOversUndoAndMoves()
	{
		// Pile 1 holds 4H, leaving 51 cards in the stock. 17 draws of three empty it, the 18th
		// turns the waste over, and 18 undos return to the start.
		string sFolder = Game.WriteSave(new[] { "4H", "", "", "", "", "", "" }, Game.NO_FOUNDATIONS, StackCardModel.Draw.DRAW_3);
		Game.WritePrefs(sFolder, "IsDraw3=1");
		Game game = new Game(sFolder);
		System.Action inStep = () => Assert.Equal(string.Join(" ", game.Model.ListWaste.Select(Game.Name)), game.Waste);
		for (int i = 0; i < 36; i++)
		{
			game.Do(i < 18 ? "deck" : "undo");
			inStep();
		}
		game.Do("deck");
		Assert.Equal("AS 2S 3S", game.Waste);
		game.Do("drag 3S p1");
		Assert.Equal("4H 3S", game.Pile(1));
		Assert.Equal("AS 2S", game.Waste);
		game.Do("undo");
		inStep();
		// The top waste card, dropped far from any slot, must settle back into its own place, with
		// the waste still matching the model.
		CardScript top = game.Scene.WasteCards().Last();
		Vector3 slot = top.transform.position;
		game.Scene.DragTo(top, new Vector3(-500, -500, 0));
		game.Scene.Settle();
		inStep();
		Assert.True(Vector3.Distance(slot, top.transform.position) < 0.01f);
	}
}
