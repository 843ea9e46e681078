/*
 * Keeps an ordered list of cards used as a stock or waste stack, with a draw mode whose numeric
 * value, 1 or 3, is the batch size for draws. Cards are taken from the head or the tail and always
 * returned in their stored order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class StackCardModel {
	public enum Draw{
		DRAW_1 = 1,
		DRAW_3 = 3
	}
	public Draw _eDraw;
	public List<CardModel> _listCard = new List<CardModel>(10);

	public StackCardModel() {
		_eDraw = Draw.DRAW_1;
	}

	public Draw TypeDraw{
		get{return _eDraw;}
		set{_eDraw = value;}
	}

	public List<CardModel> ListCard{
        get { return _listCard; }
    }

	public int GetCount(){
		return _listCard.Count;
	}

	public void AddCard(CardModel card){
		_listCard.Add(card);
	}

	public void AddListCardToTail(List<CardModel> listCard){
		_listCard.AddRange(listCard);
	}

	/// <summary>
	/// Inserts from the last card back to the first at index 0, so the batch keeps its order at the
	/// front, e.g. [a, b] onto [x] gives [a, b, x].
	/// </summary>
	public void AddListCardToHead(List<CardModel> listCard){
		int nIndex = listCard.Count - 1;
		int nIndexHead = 0;
		while(nIndex >= 0){
			_listCard.Insert(nIndexHead, listCard[nIndex]);
			--nIndex;
		}
	}
 
	/// <summary>
	/// Takes min(draw, count) cards off the head, e.g. DRAW_3 with two cards left returns both.
	/// </summary>
	public List<CardModel> GetWasteCardsFromHead(){
		List<CardModel> listReturn = new List<CardModel>();
		if(_listCard.Count == 0){
			return listReturn;
		}
		int nIndex = 0;
		int nLength = _listCard.Count >= (int)_eDraw ? (int)_eDraw : _listCard.Count;
		while(nIndex != nLength){
			listReturn.Add(_listCard[0]);	//Add Head
			_listCard.RemoveAt(0);			//Remove Head
			++nIndex;
		}
		return listReturn;
	}

	/// <summary>
	/// Unlike the other takers, this removes exactly nLength cards, so a non-empty list must hold
	/// at least that many.
	/// </summary>
	public List<CardModel> GetWasteCardsFromTail(int nLength){
		List<CardModel> listReturn = new List<CardModel>();
		if(_listCard.Count == 0){
			return listReturn;
		}
		int nIndex = 0;
		int nIndexTail = 0;
		while(nIndex != nLength){
			nIndexTail = _listCard.Count - 1;
			listReturn.Add(_listCard[nIndexTail]);	//Add Tail
			_listCard.RemoveAt(nIndexTail);			//Remove Tail
			++nIndex;
		}
		listReturn.Reverse();
		return listReturn;
	}

	public List<CardModel> GetLastListCard(){
		int nIndex = 0;
		List<CardModel> listReturn = new List<CardModel>();
		int nLength = _listCard.Count >= (int)_eDraw ? (int)_eDraw : _listCard.Count;
		int nIndexTail = 0;
		while(nIndex != nLength){
			nIndexTail = _listCard.Count - 1;
			listReturn.Add(_listCard[nIndexTail]);	//Add Tail
			_listCard.RemoveAt(nIndexTail);			//Remove Tail
			++nIndex;
		}
		listReturn.Reverse();
		return listReturn;
	}

	public CardModel GetLastCard(){
		int nCount = _listCard.Count;
		if(nCount == 0)
		return null;
		return _listCard[nCount - 1];
	}

	public void Clear(){
		_listCard.Clear();
	}
}
