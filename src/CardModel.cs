/*
 * Holds one playing card's suit, rank, colour and facing as public serializable fields, with the
 * colour fixed from the suit at construction and the facing the only value changed through a
 * property.
 */
using System;

[Serializable]
public class CardModel
{
	public enum Suit
    {
		Spade,      //Bích
		Club,       //Chuồn
		Diamond,    //Rô
		Heart       //Cơ
    }

	/// <summary>
	/// The declared order gives A the value 0 up to King 12, which the pile and foundation rules
	/// use for rank arithmetic.
	/// </summary>
	public enum Rank
	{
		A,
		Two,
		Three,
		Four,
		Five,
		Six,
		Seven,
		Eight,
		Nine,
		Ten,
		Jack,
		Queen,
		King
	}

	public Suit _eSuit;
	public Rank _eRank;
	public bool _bIsRed;
	public bool _bIsFaceUp;

	public CardModel()
    {

    }

	public CardModel(Suit eSuit, Rank eRank)
    {
		_eSuit = eSuit;
		_eRank = eRank;
		_bIsRed = (eSuit == Suit.Heart || eSuit == Suit.Diamond) ? true : false;
		_bIsFaceUp = false;
    }

	public Suit CardSuit{
        get { return _eSuit; }
    }
	
	public Rank CardRank{
        get { return _eRank; }
    }

	public bool IsRed{
        get { return _bIsRed; }
    }

	public bool IsFaceUp{
        get { return _bIsFaceUp; }
        set { _bIsFaceUp = value; }
    }

	public void UpdateData(CardModel card){
		_eSuit = card.CardSuit;
		_eRank = card.CardRank;
		_bIsRed = card.IsRed;
		_bIsFaceUp = card.IsFaceUp;
	}

	public string GetDescript(){
		string data    = "CardSuit: " + _eSuit + " --- CardRank: " + _eRank + 
					"\nIsRed: " + _bIsRed +  " --- IsFaceUp: " + _bIsFaceUp + "\n";
		return data;
	}
}
