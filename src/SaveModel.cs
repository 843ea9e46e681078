/*
 * Gathers what a saved game holds, namely move and time counters, both scores, the deck, piles,
 * foundations, stock, remind stack, waste and undo history, into one serializable object.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class SaveModel {
	public int Move;
	public int Time;

	public int ScoreStandard;
	public int ScoreVegas;

	public DeckModel Deck;
	public int CountVegasClickDeck;

	public List<PilesModel> ListPileModel	= new List<PilesModel>();
	public List<FoundationModel> ListFoundation = new List<FoundationModel>();
	public StackCardModel Stack 	 		= new StackCardModel();
	public StackCardModel RemindStack 		= new StackCardModel();
	public List<CardModel> ListWaste		= new List<CardModel>();
	public List<UndoModel> ListUndo	 		= new List<UndoModel>();
}
