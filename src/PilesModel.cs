/*
 * Holds one tableau pile's cards as a list with the top card last, and applies the pile's
 * placement, drag and flip rules to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class PilesModel {
	public List<CardModel> _listCard = new List<CardModel>(7);
	public PilesModel() {

	}
	public List<CardModel> ListCard{
        get { return _listCard; }
    }
	public void AddListCard(List<CardModel> listCard){
		_listCard.AddRange(listCard);
	}

	public void AddCard(CardModel card){
		_listCard.Add(card);
	}

	/// <summary>
	/// Collects the face-up cards from nStartIndex on and reports through nRealIndexChose the first
	/// face-up index found, or -1 when there is none; returns null with a warning when the pile is
	/// empty or the start is past its end.
	/// </summary>
	public List<CardModel> GetListGragCard(int nStartIndex, ref int nRealIndexChose){
		if (_listCard.Count == 0)
		{
			Debug.LogWarning("GetListGragCard have list card count = 0");
			return null;
		}
		if (nStartIndex >= _listCard.Count)
		{
			Debug.LogWarning("GetListGragCard have wrong logic -- nStart : " + nStartIndex + " --- _listCard.Count : " + _listCard.Count);
			return null;
		}
		int _nRealIndexChose = -1;
		List<CardModel> _listReturn = new List<CardModel>(3);
		int nCount = _listCard.Count;
		for (int i = nStartIndex; i < nCount; i++)
		{
			if (_listCard[i].IsFaceUp)
			{
                if(_nRealIndexChose == -1)
                    _nRealIndexChose = i;
				_listReturn.Add(_listCard[i]);
			}
		}
        nRealIndexChose = _nRealIndexChose;
        return _listReturn;
    }

	/// <summary>
	/// Pops from the tail until the pile has nStartIndex cards, e.g. start 3 on 5 cards removes
	/// two.
	/// </summary>
	public void RemoveListCard(int nStartIndex){
		while(nStartIndex != _listCard.Count){
			_listCard.RemoveAt(_listCard.Count - 1);
		}
	}

	public void Clear(){
		_listCard.Clear();
	}

	public int GetCountCard(){
		return _listCard.Count;
	}
	
	/// <summary>
	/// An empty pile accepts only a King; otherwise colours must differ and the card must rank one
	/// lower, e.g. red Seven (6) on black Eight (7).
	/// </summary>
	public bool AllowAddCard(CardModel card){
		if (_listCard.Count == 0)
		{
			if (card.CardRank == CardModel.Rank.King)
			{
				return true;
			}
			return false;
		}
		int nIndexLast = _listCard.Count - 1;
		CardModel lastCard = _listCard[nIndexLast];  
		if(lastCard.IsRed && card.IsRed || !lastCard.IsRed && !card.IsRed)
			return false;
		if((int)lastCard.CardRank - (int)card.CardRank != 1)
			return false;
		return true;
	}

	public CardModel GetLastCard(){
		if (_listCard.Count == 0)
			return null;
		return _listCard[_listCard.Count - 1];
	}

	public void RemoveLastCard(){
		_listCard.RemoveAt(_listCard.Count - 1);
	}

	/// <summary>
	/// Returns the top card only when this call turned it face up; null means the pile is empty or
	/// the top was already up.
	/// </summary>
	public CardModel FaceUpLastCard(){
		if(_listCard.Count == 0)
			return null;
		CardModel lastCard = _listCard[_listCard.Count - 1];
		if(lastCard.IsFaceUp)
			return null;
		lastCard.IsFaceUp = true;
		return lastCard;
	}

	public CardModel GetCardAtIndex(int nIndex){
		return _listCard[nIndex];
	}
}
