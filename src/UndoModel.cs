/*
 * Records one move for undo: where cards came from and went, the indexes and pile length involved,
 * whether a card was turned face up, and the two scores stored with it. NumberCardWaste is left at
 * zero by the constructor and set afterwards through its property.
 */
using System;

[Serializable]
public class UndoModel {
	/// <summary>
	/// Places a move can start or end at; the same enum serves both ends.
	/// </summary>
	public enum Position{
		Stock,
		Waste,
		RemindStock,
		Pile,
		Foundation
	}
	
	public Position _eStartPosition;
	public Position _eEndPosition;
	public int _nStartIndex;
	public int _nEndIndex;
	public int _nLengthEndPile;
	public bool _bDoFaceUp;
	public int _nNumberCardWaste;

	public int _nScoreStandard;
	public int _nScoreVegas;

	public UndoModel (int nScoreStandard, int nScoreVegas, Position eStartPos, Position eEndPos, int nStartIndex, int nEndIndex, int nLengthEndPile, bool bDoFaceUp) {
		_eStartPosition = eStartPos;
		_eEndPosition = eEndPos;
		_nStartIndex = nStartIndex;
		_nEndIndex = nEndIndex;
		_nLengthEndPile = nLengthEndPile;
		_bDoFaceUp = bDoFaceUp;

		_nScoreVegas = nScoreVegas;
		_nScoreStandard = nScoreStandard;
	}

	public Position StartPosition{
		get{return _eStartPosition;}
	}

	public Position EndPosition{
		get{return _eEndPosition;}
	}

	public int StartIndex{
		get{return _nStartIndex;}
	}

	public int EndIndex{
		get{return _nEndIndex;}
	}

	public int LengthEndPile{
		get{return _nLengthEndPile;}
	}

	public bool DoFaceUp{
		get{return _bDoFaceUp;}
	}

	public int NumberCardWaste{
		get{return _nNumberCardWaste;}
		set{_nNumberCardWaste = value;}
	}

	public int ScoreStandard{
		get{return _nScoreStandard;}
	}

	public int ScoreVegas{
		get{return _nScoreVegas;}
	}

	/// <summary>
	/// Builds a multi-line text dump for logging; only the standard score is included.
	/// </summary>
	public string GetDescript(){
		string data = "Start Pos: " + _eStartPosition + "\n" + 
				"End Pos: " + _eEndPosition + "\n" +
				"Start Index: " + _nStartIndex + "\n" +
				"End Index: " + _nEndIndex + "\n" +
				"Length End Pile: " + _nLengthEndPile + "\n" +
				"Do Face Up : " + _bDoFaceUp + "\n" +
				"Number Card Watse : " + _nNumberCardWaste + "\n" +
				"Score : " + _nScoreStandard;
		return data;
	}
}
