/*
 * Builds, shuffles and hands out a 52-card deck kept as a list of CardModel objects. Init fills
 * the list, ShuffleRandom reorders it and turns every card face down, and GetStack returns the
 * cards after the first 28.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class DeckModel {
	public List<CardModel> _listCard = new List<CardModel>(52);
	public DeckModel() {

	}
	/// <summary>
	/// Appends without clearing, in suit-major order, so a card's index is suit * 13 + rank, e.g.
	/// Diamond (2) Queen (11) lands at 37.
	/// </summary>
	public void Init(){
        List<CardModel.Suit> listSuit = new List<CardModel.Suit>()
        {
            CardModel.Suit.Spade,
            CardModel.Suit.Club,
            CardModel.Suit.Diamond,
            CardModel.Suit.Heart
        };

        List<CardModel.Rank> listRank = new List<CardModel.Rank>()
        {
            CardModel.Rank.A,
            CardModel.Rank.Two,
            CardModel.Rank.Three,
            CardModel.Rank.Four,
            CardModel.Rank.Five,
            CardModel.Rank.Six,
            CardModel.Rank.Seven,
            CardModel.Rank.Eight,
            CardModel.Rank.Nine,
            CardModel.Rank.Ten,
            CardModel.Rank.Jack,
            CardModel.Rank.Queen,
            CardModel.Rank.King
        };

        int nSuitCount = listSuit.Count;
		int nRankCount = listRank.Count;
		for (int i = 0; i < nSuitCount; i++)
			for (int j = 0; j < nRankCount; j++)
				_listCard.Add(new CardModel(listSuit[i], listRank[j]));
	}

	public CardModel GetCardAtIndex(int nIndex){
		return _listCard[nIndex];
	}

	public void ShuffleRandom(){
		CardModel tmpCard	 = null;
		int tmp_Index		 = 0;
		int nCount = _listCard.Count;
		for (int i = 0; i < nCount; i++)
		{
			// Integer Random.Range excludes its upper bound, so slot i swaps with a random slot
			// from i to the end, a Fisher–Yates pass.
			tmp_Index = UnityEngine.Random.Range(i, _listCard.Count);
			tmpCard		      = _listCard[i];
			_listCard[i]      = _listCard[tmp_Index];
			_listCard[tmp_Index] = tmpCard;
			tmpCard = null;
		}
		ForceDownDeck();
	}

	public void ForceDownDeck(){
		foreach (var card in _listCard)
		{
			card.IsFaceUp = false;
		}
	}

	public List<CardModel> GetStack(){
		//Assign Cards Deal To Stack
		List<CardModel> _listStackCard = new List<CardModel>(28);
		int nCount = _listCard.Count;
		// The same CardModel objects are returned, so turning them face up here also changes them
		// in _listCard; with 52 cards this yields 24.
		for (int i = 28; i < nCount; i++) {
			_listCard[i].IsFaceUp = true;
			_listStackCard.Add(_listCard[i]);
		}
		return _listStackCard;
	}
}
