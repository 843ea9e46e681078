// The card rules in SolitaireController and the models, without the scene.
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class RulesTests
{
	/// <summary>
	/// Set up in this order: Init, score type, draw mode, then a new deal, so the deal starts under
	/// the chosen score and draw mode.
	/// </summary>
	static SolitaireController Deal(bool bDraw3 = false, SolitaireController.Score eScore = SolitaireController.Score.Standard)
	{
		SolitaireController game = new SolitaireController();
		game.Init();
		game.TypeScore = eScore;
		game.ChangeTypeDraw(bDraw3);
		game.NewGame();
		return game;
	}

	/// <summary>A game with these piles ("2C# QH": 2C face down), foundations and waste; the stock is empty.</summary>
	static SolitaireController Table(string[] piles, string[] foundations, string sWaste = "")
	{
		SolitaireController game = Deal();
		// The model keeps the dealt Deck and replaces the piles, foundations and waste;
		// UpdateSaveModel loads it into the game.
		SaveModel model = new SaveModel { Deck = game.Deck };
		model.ListPileModel = piles.Select(p => { PilesModel pile = new PilesModel(); pile.AddListCard(Cards(p)); return pile; }).ToList();
		model.ListFoundation = foundations.Select(f => { FoundationModel foundation = new FoundationModel(); Cards(f).ForEach(foundation.AddCard); return foundation; }).ToList();
		model.ListWaste = Cards(sWaste);
		game.UpdateSaveModel(model);
		return game;
	}

	/// <summary>
	/// Empty entries are dropped, so "" gives an empty list.
	/// </summary>
	static List<CardModel> Cards(string s) { return s.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Select(Game.Card).ToList(); }
	/// <summary>
	/// Face-down cards get a trailing #, the same notation Table reads.
	/// </summary>
	static string Pile(SolitaireController game, int n) { return string.Join(" ", game.ListPiles[n].ListCard.Select(c => Game.Name(c) + (c.IsFaceUp ? "" : "#"))); }

	[Fact]
	public void ADealLaysSevenPilesOfOneToSevenWithTheTopFaceUpAndTwentyFourInTheStock()
	{
		SolitaireController game = Deal();
		for (int i = 0; i < 7; i++)
		{
			Assert.Equal(i + 1, game.ListPiles[i].GetCountCard());
			// Exactly one card in each pile is face up, and it is the last one.
			Assert.Equal(new[] { true }, game.ListPiles[i].ListCard.Where(c => c.IsFaceUp).Select(c => c == game.ListPiles[i].GetLastCard()));
		}
		Assert.Equal(24, game.Stack.GetCount());
		// All 52 names are distinct across the piles and the stock: 28 + 24.
		Assert.Equal(52, game.ListPiles.SelectMany(p => p.ListCard).Concat(game.Stack.ListCard).Select(Game.Name).Distinct().Count());
	}

	[Fact]
	public void DrawsTakeOneOrThreeAndTheEmptyStockTurnsTheWasteOver()
	{
		SolitaireController game = Deal(bDraw3: true);
		// Draw three moves the first three stock cards to the waste in order. A draw-one draw
		// after that leaves a single card shown and moves those three to RemindStack.
		List<CardModel> first = game.Stack.ListCard.Take(3).ToList();
		game.ProcessWaste();
		Assert.Equal(first, game.ListWaste);
		game.ChangeTypeDraw(false);
		game.ProcessWaste();
		Assert.Single(game.ListWaste);
		Assert.Equal(first, game.RemindStack.ListCard);
		while (game.Stack.GetCount() > 0) game.ProcessWaste();
		// With the stock empty, the next draw turns the waste over: all 24 cards go back to the
		// stock, with the first three again at the front.
		game.ProcessWaste();
		Assert.Empty(game.ListWaste);
		Assert.Equal(24, game.Stack.GetCount());
		Assert.Equal(first, game.Stack.ListCard.Take(3));
	}

	[Fact]
	public void VegasAllowsOnePassWithDrawOneAndThreeWithDrawThree()
	{
		foreach (bool bDraw3 in new[] { false, true })
		{
			SolitaireController game = Deal(bDraw3, SolitaireController.Score.Vegas);
			int nTurnOvers = 0;
			// ProcessWaste returns false once no draw or turn-over is allowed, and an empty waste
			// after a call marks a turn-over. Draw one allows none; draw three allows two, which
			// makes three passes.
			while (game.ProcessWaste())
				if (game.ListWaste.Count == 0) nTurnOvers++;
			Assert.Equal(bDraw3 ? 2 : 0, nTurnOvers);
		}
	}

	[Fact]
	public void PilesTakeTheOtherColourOneLowerAndOnlyKingsWhenEmpty()
	{
		SolitaireController game = Table(new[] { "KS", "", "", "", "", "", "" }, new[] { "", "", "", "" });
		// KS takes QH (red, one lower) but not QC (same colour) or JH (two lower). An empty pile
		// takes KD but not QD.
		Assert.True(game.AllowAddDragCardInPile(0, Game.Card("QH")));
		Assert.False(game.AllowAddDragCardInPile(0, Game.Card("QC")));
		Assert.False(game.AllowAddDragCardInPile(0, Game.Card("JH")));
		Assert.True(game.AllowAddDragCardInPile(1, Game.Card("KD")));
		Assert.False(game.AllowAddDragCardInPile(1, Game.Card("QD")));
	}

	[Fact]
	public void FoundationsTakeTheSameSuitInOrderFromTheAce()
	{
		SolitaireController game = Table(new[] { "", "", "", "", "", "", "" }, new[] { "AS", "", "", "" });
		// AS takes 2S but not 2C (wrong suit) or 3S (skips a rank). An empty foundation takes AD
		// but not 2D.
		Assert.True(game.AllowAddDragCardInFoundation(0, Game.Card("2S")));
		Assert.False(game.AllowAddDragCardInFoundation(0, Game.Card("2C")));
		Assert.False(game.AllowAddDragCardInFoundation(0, Game.Card("3S")));
		Assert.True(game.AllowAddDragCardInFoundation(1, Game.Card("AD")));
		Assert.False(game.AllowAddDragCardInFoundation(1, Game.Card("2D")));
	}

	[Fact]
	public void EachKindOfUndoRestoresTheCardsTheTurnedCardAndTheScore()
	{
		SolitaireController game = Table(new[] { "KS", "2C# QH", "", "AH", "", "", "" }, new[] { "", "", "", "" }, "JC");
		int nIndex = -1;
		// pile to pile, turning up the card beneath
		List<CardModel> drag = game.GetListDragCardPile(1, 1, ref nIndex).ToList();
		game.RemoveListDragFromPile(1, nIndex);
		game.AddCardsInPile(0, drag);
		game.FaceUpCardInPile(1);
		game.AddUndo(UndoModel.Position.Pile, UndoModel.Position.Pile, 1, 0, 1, true);
		// Score trace: turning up a card gives 5, waste to pile 5, pile to foundation 10 and
		// foundation to pile -15, so 5 + 5 + 10 - 15 = 5.
		game.CalculateScoreFaceUpCard();
		// waste to pile
		game.AddCardsInPile(0, game.GetDragCardFormWaste().ToList());
		game.RemoveDragCardFromWaste();
		game.AddUndo(UndoModel.Position.Waste, UndoModel.Position.Pile, 0, 0, 2);
		game.CalculateScoreFromWasteToPile();
		// pile to foundation
		game.AddCardsInFoundation(0, game.ListPiles[3].GetLastCard());
		game.RemoveListDragFromPile(3, 0);
		game.AddUndo(UndoModel.Position.Pile, UndoModel.Position.Foundation, 3, 0, 0);
		game.CalculateScoreFromPileToFoundation();
		// foundation to pile
		game.AddCardsInPile(3, game.GetCardFoundation(0).ToList());
		game.AddUndo(UndoModel.Position.Foundation, UndoModel.Position.Pile, 0, 3, 0);
		game.CalculateScoreFromFoundationToPile();
		Assert.Equal(5, game.ScoreStandard);
		Assert.Equal("KS QH JC", Pile(game, 0));

		// Undo works in reverse order and returns the move it took back: 5 + 15 = 20, then 20 - 10
		// = 10, then JC returns to the waste, and finally the first move comes back with 2C face
		// down and a score of 0.
		Assert.Equal(UndoModel.Position.Foundation, game.Undo().StartPosition);
		Assert.Equal("AH", Game.Name(game.ListFoundation[0].GetLastCard()));
		Assert.Equal(20, game.ScoreStandard);
		game.Undo();
		Assert.Equal("AH", Pile(game, 3));
		Assert.Equal(10, game.ScoreStandard);
		game.Undo();
		Assert.Equal("JC", Game.Name(game.ListWaste.Single()));
		game.Undo();
		Assert.Equal("KS", Pile(game, 0));
		Assert.Equal("2C# QH", Pile(game, 1));
		Assert.Equal(0, game.ScoreStandard);
		// With nothing left to undo, Undo returns null.
		Assert.Null(game.Undo());
	}

	[Fact]
	public void UndoOfADrawAndOfATurnOverRestoresStockAndWaste()
	{
		SolitaireController game = Deal(bDraw3: true);
		List<CardModel> stock = game.Stack.ListCard.ToList();
		// Eight draws of three empty the 24 cards, and the ninth turns the waste over. Undoing the
		// turn-over puts the last three cards drawn back on the waste, and eight more undos
		// restore the stock in its dealt order.
		for (int i = 0; i < 9; i++) game.ProcessWaste();
		Assert.Empty(game.ListWaste);
		game.Undo();
		Assert.Equal(stock.Skip(21), game.ListWaste);
		Assert.Empty(game.Stack.ListCard);
		for (int i = 0; i < 8; i++) game.Undo();
		Assert.Empty(game.ListWaste);
		Assert.Equal(stock, game.Stack.ListCard);
	}

	[Fact]
	public void HintsFindFoundationAndPileMovesButNotAKingAlreadyAlone()
	{
		int nPile = -1, nFoundation = -1, nEnd = -1, nCard = -1;
		SolitaireController game = Table(new[] { "KS", "9D# 8H 7C", "", "9S", "", "", "" }, new[] { "", "", "", "" }, "AD");
		// AD on the waste fits an empty foundation, but no pile card does. 8H at index 1 of pile 1
		// fits on 9S in pile 3, giving {1, 3, 1}, and AD fits on no pile.
		Assert.True(game.CheckHintFoundationWithWaste(ref nFoundation));
		Assert.False(game.CheckHintFoundationWithPiles(ref nPile, ref nFoundation));
		Assert.True(game.CheckHintPileWithPile(ref nPile, ref nEnd, ref nCard));
		Assert.Equal(new[] { 1, 3, 1 }, new[] { nPile, nEnd, nCard });
		Assert.False(game.CheckHintPileWithWaste(ref nPile));

		// A king already alone on a pile is not hinted onto an empty pile.
		game = Table(new[] { "KS", "", "", "", "", "", "" }, new[] { "", "", "", "" });
		Assert.False(game.CheckHintPileWithPile(ref nPile, ref nEnd, ref nCard));
	}

	[Fact]
	public void ScoresFollowTheMovesAndVegasCarriesOverWhenCumulative()
	{
		// Vegas starts at -52, gains 5 for each foundation move and nothing for waste to pile,
		// ending at -42. Standard gets 10 + 10 + 5 = 25. Two foundation-to-pile moves take 30 from
		// standard, which stops at 0, and they leave Vegas unchanged.
		SolitaireController game = Deal(eScore: SolitaireController.Score.Vegas);
		Assert.Equal(-52, game.ScoreVegas);
		game.CalculateScoreFromWasteToFoundation();
		game.CalculateScoreFromPileToFoundation();
		game.CalculateScoreFromWasteToPile();
		Assert.Equal(-42, game.ScoreVegas);
		Assert.Equal(25, game.ScoreStandard);
		game.CalculateScoreFromFoundationToPile();
		game.CalculateScoreFromFoundationToPile();
		Assert.Equal(0, game.ScoreStandard);
		// Cumulative carries -42 into the new deal: -42 - 52 = -94. A replay without cumulative
		// starts again at -52.
		game.IsCumulative = true;
		game.NewGame();
		Assert.Equal(-94, game.ScoreVegas);
		game.IsCumulative = false;
		game.Replay();
		Assert.Equal(-52, game.ScoreVegas);
	}

	[Fact]
	public void TheGameIsWonWithThirteenCardsOnEachFoundation()
	{
		// With KH still on a pile there is no win; once KH is added to the fourth foundation, all
		// four foundations are complete.
		Assert.False(Table(new[] { "KH", "", "", "", "", "", "" }, Game.ALL_BUT_KH).CheckWin());
		SolitaireController game = Table(new[] { "", "", "", "", "", "", "" }, Game.ALL_BUT_KH);
		game.AddCardsInFoundation(3, Game.Card("KH"));
		Assert.True(game.CheckWin());
	}
}
