/*
 * The waste area. The cards shown here are its children and stand in _listCard in the order of
 * SolitaireController.ListWaste, the top card last; GameController keeps the two in step. Beneath
 * them one more card of its own shows the card under the waste (RemindStack's last card), so the
 * waste does not look empty while cards lie under it.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class WasteUI : MonoBehaviour
{
	private const float RANGE_X_DRAW_3 = 30f;
	private const float TIME_MOVE = 0.2f;
	private const string PATH_CARD_PREFAB = "Prefab/Card";

	private List<GameObject> _listCard = new List<GameObject>();
	private float _nRangeX = 0;
	private CardScript _lastCard;

	private void Awake()
	{
		GameObject go = Instantiate(Resources.Load<GameObject>(PATH_CARD_PREFAB));
		go.transform.SetParent(transform);
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.name = "Card under waste";
		_lastCard = go.GetComponent<CardScript>();
		_lastCard.CallbackFaceUp();
	}

	#region List
	public int Count()
	{
		return _listCard.Count;
	}

	public GameObject GetCardAtIndex(int nIndex)
	{
		return _listCard[nIndex];
	}

	/// <summary>
	/// The card joins the list as its last one and becomes a child where it lies; the callers move it
	/// onto its slot.
	/// </summary>
	public void AddCard(GameObject card)
	{
		_listCard.Add(card);
		card.transform.SetParent(transform);
	}

	/// <summary>
	/// Drops every card from nIndex on from the list.
	/// </summary>
	public void RemoveCard(int nIndex)
	{
		if (nIndex < _listCard.Count)
		{
			_listCard.RemoveRange(nIndex, _listCard.Count - nIndex);
		}
	}

	public void Clear()
	{
		_listCard.Clear();
		DisableLastCard();
	}

	public GameObject GetLastCardActive()
	{
		for (int i = _listCard.Count - 1; i >= 0; i--)
		{
			if (_listCard[i].activeSelf)
			{
				return _listCard[i];
			}
		}
		return null;
	}

	public void RemoveLastCardActive()
	{
		_listCard.Remove(GetLastCardActive());
	}

	/// <summary>
	/// Hands over the shown cards; they leave the list, as the caller moves them back to the stock.
	/// </summary>
	public List<GameObject> GetListCardActive()
	{
		List<GameObject> listActive = _listCard.FindAll(card => card.activeSelf);
		_listCard.RemoveAll(card => card.activeSelf);
		return listActive;
	}
	#endregion

	#region Position
	public void UpdateRangeX(bool bIsDraw1)
	{
		_nRangeX = bIsDraw1 ? 0 : RANGE_X_DRAW_3;
		SetDefaultPosCard();
	}

	private Vector3 GetSlot(int nIndex)
	{
		return new Vector3(nIndex * _nRangeX, 0, 0);
	}

	public void SetDefaultPosCard()
	{
		for (int i = 0; i < _listCard.Count; i++)
		{
			DOTween.Kill(_listCard[i].transform);
			_listCard[i].transform.localPosition = GetSlot(i);
		}
	}

	/// <summary>
	/// The drawn cards fly from the stock, where SetDataListWaste put them, onto their slots.
	/// </summary>
	public void ShowCardWasteEffect()
	{
		for (int i = 0; i < _listCard.Count; i++)
		{
			_listCard[i].transform.DOLocalMove(GetSlot(i), TIME_MOVE);
		}
	}

	public void RecoverDragCard()
	{
		int nLast = _listCard.Count - 1;
		_listCard[nLast].transform.DOLocalMove(GetSlot(nLast), TIME_MOVE);
	}

	/// <summary>
	/// An undo brings the top card back from where it lay on a pile or foundation.
	/// </summary>
	public void MoveBackCardFromPile(Vector3 pos)
	{
		int nLast = _listCard.Count - 1;
		_listCard[nLast].transform.position = pos;
		_listCard[nLast].transform.DOLocalMove(GetSlot(nLast), TIME_MOVE);
	}

	/// <summary>
	/// An undone draw brings back the cards that lay under the waste: they come out from under it,
	/// on the side away from the stock (nLeftNumber is -1 in the left-hand layout, else 1).
	/// </summary>
	public void MoveBackPrevousWaste(int nLeftNumber)
	{
		for (int i = 0; i < _listCard.Count; i++)
		{
			_listCard[i].transform.localPosition = GetSlot(0) - new Vector3(nLeftNumber * _nRangeX, 0, 0);
			_listCard[i].transform.DOLocalMove(GetSlot(i), TIME_MOVE);
		}
	}

	public void InviAllCard()
	{
		foreach (GameObject card in _listCard)
		{
			card.SetActive(false);
		}
	}
	#endregion

	#region Card under the waste
	public void DisableLastCard()
	{
		_lastCard.gameObject.SetActive(false);
	}

	public void UpdateDataLastCard(CardModel model, bool isFaceUp)
	{
		if (model == null)
		{
			return;
		}
		_lastCard.gameObject.SetActive(true);
		_lastCard.UpdateData(model, isFaceUp);
	}
	#endregion
}
