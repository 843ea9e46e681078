/*
 * Lays out the card GameObjects of one tableau pile or foundation on screen and keeps an ordered
 * list of them. Cards are reparented to the holder's parent and placed either by a DOTween move or
 * directly; in a pile each card sits 40 units below the one before and the holder's height grows
 * to match. An invisible marker object is kept just below the last card so callers can find where
 * the next card would land. The remove methods only drop cards from the list and refresh the
 * marker; moving or destroying the objects is left to callers.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class HolderCard : MonoBehaviour {
	public enum Type{
		Pile,
		Foundation
	}
	const int DELTA_Y_WITH_CARD_FACEDOWN = 40;
	const int DELTA_Y_WITH_CARD_FACEUP   = 40;
	const float TIME_MOVE			     = 0.3F;
	public Type _typeHolder;
	GameObject _lastObject;
	List<GameObject> _listHoldCard       = new List<GameObject>();
	Vector2 _originalSize 		 		 = Vector2.zero;
	// Use this for initialization
	public void Awake () {
		// The marker is built from a prefab, placed beside the cards and scaled to zero so it
		// stays invisible while still giving a position.
		_lastObject = Instantiate(Resources.Load<GameObject>("Prefab/EmptyPrefab"));
		_lastObject.transform.SetParent(transform.parent.transform);
		_lastObject.transform.localScale = Vector3.zero;
		_lastObject.transform.localPosition = Vector3.zero;
		// The starting size is the base that every pile resize adds to, so it must be read before
		// any card is added.
		_originalSize = GetComponent<RectTransform>().sizeDelta;
	}

	public void AddCardWithAction(GameObject card, float nTimeMove = TIME_MOVE, float nDelay = 0){
		Vector2 pos = Vector2.zero;
		_listHoldCard.Add(card);
		card.transform.SetParent(transform.parent.transform);
		int nIndex = _listHoldCard.Count - 1;
		switch(_typeHolder)
		{
			case Type.Foundation:
				pos = Vector2.zero;
				break;
			case Type.Pile:
				// The card's index sets its offset, e.g. the fourth card (index 3) goes to y =
				// -120 and the holder grows by 120.
				pos = new Vector2(0, nIndex * -DELTA_Y_WITH_CARD_FACEUP);
				// do change size
				GetComponent<RectTransform>().sizeDelta = new Vector2(_originalSize.x, _originalSize.y + nIndex * DELTA_Y_WITH_CARD_FACEUP);
				break;
		};
		// The list already holds the card, so the marker is refreshed only after the tween ends,
		// from the card's final position.
		card.transform.DOLocalMove(pos, nTimeMove).SetDelay(nDelay * 0.06f).SetEase(Ease.Flash).OnComplete(() => {
			UpdatePosLastObject(_listHoldCard.Count); // cập nhật card cuối 
		});
	}

	/// <summary>
	/// Places the card like the pile branch of AddCardWithAction, whatever the holder type.
	/// </summary>
	public void AddCardSub(GameObject card, float nTimeMove = TIME_MOVE, float nDelay = 0){
		_listHoldCard.Add(card);
		card.transform.SetParent(transform.parent.transform);
		int nIndex = _listHoldCard.Count - 1;
		// do change size
		Vector2 pos = new Vector2(0, nIndex * -DELTA_Y_WITH_CARD_FACEUP);
		GetComponent<RectTransform>().sizeDelta = new Vector2(_originalSize.x, _originalSize.y + nIndex * DELTA_Y_WITH_CARD_FACEUP);
		card.transform.DOLocalMove(pos, nTimeMove).SetDelay(nDelay * 0.06f).SetEase(Ease.Flash).OnComplete(() => {
			UpdatePosLastObject(_listHoldCard.Count); // cập nhật card cuối 
		});
	}

	/// <summary>
	/// Places the card at once, 40 below the previous card's current local position rather than by
	/// index, and refreshes the marker straight away.
	/// </summary>
	public void AddCard(GameObject card){
		Vector2 pos = Vector2.zero;
		int nOldCount = _listHoldCard.Count;
		bool bIsFaceUp = true;
		if(nOldCount != 0){
			pos = _listHoldCard[nOldCount - 1].transform.localPosition;
			bIsFaceUp = _listHoldCard[nOldCount - 1].GetComponent<CardScript>().IsFaceUp();
		}
		_listHoldCard.Add(card);
		card.transform.SetParent(transform.parent.transform);
		int nDelta = bIsFaceUp ? DELTA_Y_WITH_CARD_FACEUP : DELTA_Y_WITH_CARD_FACEDOWN;

		switch (_typeHolder)
		{
			case Type.Foundation:
				pos = Vector2.zero;
				break;
			case Type.Pile:
				int nIndex = _listHoldCard.Count - 1;
				pos = new Vector2(0, nOldCount == 0 ? 0 : (pos.y - nDelta));
				GetComponent<RectTransform>().sizeDelta = new Vector2(_originalSize.x, _originalSize.y + nIndex * DELTA_Y_WITH_CARD_FACEUP);
				break;
		};
		card.GetComponent<RectTransform>().anchoredPosition = pos;
		UpdatePosLastObject(nOldCount);// cập nhật card cuối 
	}

	/// <summary>
	/// Places the marker 40 below the last card's local position in a pile, and at the origin for
	/// an empty pile or a foundation.
	/// </summary>
	void UpdatePosLastObject(int nIndex){
		Vector2 pos = Vector2.zero;
		Vector2 posLastCard = Vector2.zero;
		int nCount = _listHoldCard.Count;
		if(nCount != 0){
			posLastCard = _listHoldCard[nCount - 1].GetComponent<RectTransform>().localPosition;
		}
		switch (_typeHolder)
		{
			case Type.Foundation:
				pos = Vector2.zero;
				break;
			case Type.Pile:
				pos = new Vector2(0, nCount == 0 ? 0 : (posLastCard.y - DELTA_Y_WITH_CARD_FACEUP));
				break;
		};
		_lastObject.GetComponent<RectTransform>().anchoredPosition = pos;
	}

	/// <summary>
	/// Returns the given card and every card held after it, in order.
	/// </summary>
	public List<GameObject> GetDragableList(GameObject card){
		List<GameObject> listReturn = new List<GameObject>();
		int nIndexChose = -1;
		int nLength = _listHoldCard.Count;
		for(int i = 0; i < nLength; i++){
			if(_listHoldCard[i] == card)
			{
				nIndexChose = i;
				break;
			}
		}
		for(int i = nIndexChose; i < nLength; i++){
			listReturn.Add(_listHoldCard[i]);
		}
		return listReturn;
	}

	public List<GameObject> GetDragableList(int nIndexCard){
		List<GameObject> listReturn = new List<GameObject>();
		int nLength = _listHoldCard.Count;
		for(int i = nIndexCard; i < nLength; i++){
			listReturn.Add(_listHoldCard[i]);
		}
		return listReturn;
	}

	public int GetIndexCardDragInPile(GameObject card){
		int nIndexChose = -1;
		int nLength = _listHoldCard.Count;
		for(int i = 0; i < nLength; i++){
			if(_listHoldCard[i] == card)
			{
				nIndexChose = i;
				break;
			}
		}	
		return nIndexChose;
	}

	/// <summary>
	/// Drops the given card and every later one by removing at its index until the count shrinks
	/// back to it; the card must be in the list.
	/// </summary>
	public void RemoveDragCards(GameObject card){
		int nIndexChose = -1;
		int nLength = _listHoldCard.Count;
		for(int i = 0; i < nLength; i++){
			if(_listHoldCard[i] == card)
			{
				nIndexChose = i;
				break;
			}
		}
		while(nIndexChose != _listHoldCard.Count){
			_listHoldCard.RemoveAt(nIndexChose);
		}
		UpdatePosLastObject(_listHoldCard.Count);// cập nhật card cuối 
	}


	public void RemoveDragCardWithIndex(int nIndex){
		while(nIndex != _listHoldCard.Count){
			_listHoldCard.RemoveAt(nIndex);
		}
		UpdatePosLastObject(_listHoldCard.Count);// cập nhật card cuối 
	}

	/// <summary>
	/// Returns the last nLength cards in their held order, e.g. 2 of 5 gives indexes 3 and 4.
	/// </summary>
	public List<GameObject> GeListCardWithLength(int nLength){
		List<GameObject> listReturn = new List<GameObject>(nLength);
		int nStart = _listHoldCard.Count - nLength;
		for(int i = nStart; i < _listHoldCard.Count; i++){
			listReturn.Add(_listHoldCard[i]);
		}
		return listReturn;

	}

	/// <summary>
	/// Removes from the tail until only Count - nLength cards remain, matching what
	/// GeListCardWithLength returned.
	/// </summary>
	public void RemoveDragCardWithLength(int nLength){
		int nStart = _listHoldCard.Count - nLength;
		int nIndexTail = 0;
		while(nStart  != _listHoldCard.Count)
		{
			nIndexTail = _listHoldCard.Count - 1;
			_listHoldCard.RemoveAt(nIndexTail);
		}
		UpdatePosLastObject(_listHoldCard.Count);
	}

	public Vector2 GetPostionLastCard(){
		if(_listHoldCard.Count == 0){
			return transform.parent.transform.position;
		}
		return _listHoldCard[_listHoldCard.Count - 1].transform.position;
	}

	public Vector2 GetPosLastObject(){
		return _lastObject.transform.position;
	}

	public GameObject GetCardWithIndex(int nIndex){
		if(nIndex < 0 || nIndex >= _listHoldCard.Count)
			return null;
		return _listHoldCard[nIndex];
	}

	public int GetCount(){
		return _listHoldCard.Count;
	}

	/// <summary>
	/// Passes the model to the top card's CardScript through UpdateData with false, then calls its
	/// FaceUp.
	/// </summary>
	public void FaceUpLastCard(CardModel card){
		_listHoldCard[_listHoldCard.Count - 1].GetComponent<CardScript>().UpdateData(card, false);
        _listHoldCard[_listHoldCard.Count - 1].GetComponent<CardScript>().FaceUp();
	}

	public void FaceDownLastCard(){
		_listHoldCard[_listHoldCard.Count - 1].GetComponent<CardScript>().FaceDown();
	}

    public GameObject GetLastCard()
    {
        return _listHoldCard[_listHoldCard.Count - 1];
    }

    public void RemoveLastCard()
    {
        _listHoldCard.RemoveAt(_listHoldCard.Count - 1);
        UpdatePosLastObject(_listHoldCard.Count);
    }

    public void Clear()
    {
        _listHoldCard.Clear();
        UpdatePosLastObject(_listHoldCard.Count);
    }
}
