/*
 * Keeps one foundation's cards in play order and decides which card may be placed on top.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class FoundationModel {
	public List<CardModel> _listCard = new List<CardModel>(13);
	public FoundationModel() {

	}

	public void Clear(){
		_listCard.Clear();
	}

	public void AddCard(CardModel card){
		_listCard.Add(card);
	}

	public CardModel GetLastCard(){
		return _listCard[_listCard.Count - 1];
	}

	public void RemoveLastCard(){
		_listCard.RemoveAt(_listCard.Count - 1);
	}

	public bool IsEmpty(){
		if(_listCard.Count == 0)
			return true;
		return false;
	}

	/// <summary>
	/// An empty foundation accepts only an Ace; otherwise the card must share the top card's suit
	/// and rank exactly one higher, e.g. Two (1) on A (0).
	/// </summary>
	public bool AllowAddCard(CardModel card){
		if (_listCard.Count == 0)
		{
			if (card.CardRank == CardModel.Rank.A)
			{
				return true;
			}
			return false;
		}
		int nIndexLast = _listCard.Count - 1;
		CardModel lastCard = _listCard[nIndexLast];

		if ((int)card.CardRank - (int)lastCard.CardRank != 1)
			return false;
		if (lastCard.CardSuit != card.CardSuit)
			return false;
		return true;
	}

	public int GetCountCard(){
		return _listCard.Count;
	}
}
