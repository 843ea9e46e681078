/*
 * Holds the whole solitaire game state and applies moves, hints, undo and scoring to it: the deck,
 * seven piles, four foundations, the stock, a side stack of already-turned cards, the visible
 * waste and an undo list. Init must run first to build the collections. NewGame or Replay then
 * clears them, deals 28 cards into the piles and puts the deck's stack into the stock. Drag calls
 * fill one shared buffer, _listDrag, which the Recover methods return to its source. Recorded
 * moves are appended to _listUndo, and Undo pops and reverses the newest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SolitaireController
{
    public enum Score
    {
        Standard = 0,
        Vegas = 1,
    }

    /// <summary>
    /// Starting Vegas score for each game; ResetAllData either sets it or, in cumulative Vegas
    /// mode, adds it to the running score.
    /// </summary>
    const int VEGAS_SCORE = -52;
    const int SUM_PILES = 7;
    const int SUM_FOUNDATION = 4;
    /// <summary>
    /// 1+2+3+4+5+6+7 = 28, the number of cards dealt into the seven piles.
    /// </summary>
    const int SUM_CARD_IN_PILE = 28;

    #region Properties
    DeckModel _deck;
    public DeckModel Deck
    {
        get { return _deck; }
    }

    List<PilesModel> _listPiles;
    public List<PilesModel> ListPiles
    {
        get { return _listPiles; }
    }

    List<FoundationModel> _listFoundation;
    public List<FoundationModel> ListFoundation
    {
        get { return _listFoundation; }
    }

    StackCardModel _stack;
    public StackCardModel Stack
    {
        get { return _stack; }
    }

    /// <summary>
    /// Cards that were turned to the waste and then covered by the next draw; when the stock is
    /// empty, ProcessWaste moves them all back into the stock.
    /// </summary>
    StackCardModel _remindStack;
    public StackCardModel RemindStack
    {
        get { return _remindStack; }
    }

    /// <summary>
    /// The turned cards currently shown; the last element is the one that can be played.
    /// </summary>
    List<CardModel> _listWaste;
    public List<CardModel> ListWaste
    {
        get { return _listWaste; }
    }

    /// <summary>
    /// Shared buffer returned by the drag methods; each call clears and refills it, so callers
    /// always get the same list instance back.
    /// </summary>
    List<CardModel> _listDrag;

    /// <summary>
    /// Move history used as a stack: AddUndo appends and Undo removes from the end.
    /// </summary>
    List<UndoModel> _listUndo;
    public List<UndoModel> ListUndo
    {
        get { return _listUndo; }
    }

    Score _eTypeScore;
    public Score TypeScore
    {
        get { return _eTypeScore; }
        set { _eTypeScore = value; }
    }

    int _nScoreStandard;
    public int ScoreStandard
    {
        get { return _nScoreStandard; }
    }

    int _nScoreVegas;
    public int ScoreVegas
    {
        get { return _nScoreVegas; }
    }

    bool _bIsCumulative;
    public bool IsCumulative
    {
        get { return _bIsCumulative; }
        set { _bIsCumulative = value; }
    }

    /// <summary>
    /// In Vegas mode, counts clicks on the stock while it is empty; ProcessWaste uses it to limit
    /// passes through the stock.
    /// </summary>
    public int _nCountVegasClickDeck;
    #endregion

    #region Init Game
    /// <summary>
    /// Builds every collection once; the piles and foundations created here are later cleared, not
    /// replaced, by ResetAllData.
    /// </summary>
    public void Init()
    {
        _deck = new DeckModel();
        _deck.Init();

        _listPiles = new List<PilesModel>(SUM_PILES);
        InitListPiles();

        _listFoundation = new List<FoundationModel>(SUM_FOUNDATION);
        InitListFoundation();

        _stack = new StackCardModel();
        _remindStack = new StackCardModel();
        _listWaste = new List<CardModel>(3);

        _listDrag = new List<CardModel>(3);
        _listUndo = new List<UndoModel>();
    }

    public void ResetVegasScore()
    {
        _nScoreVegas = VEGAS_SCORE;
    }

    /// <summary>
    /// Both stacks get the same draw type because ProcessWaste and the undo methods read it from
    /// _stack while cards move between the two.
    /// </summary>
    public void ChangeTypeDraw(bool bIsDraw3)
    {
        StackCardModel.Draw eTypeDraw = bIsDraw3 ? StackCardModel.Draw.DRAW_3 : StackCardModel.Draw.DRAW_1;
        _stack.TypeDraw = eTypeDraw;
        _remindStack.TypeDraw = eTypeDraw;
    }

    void InitListPiles()
    {
        for (int i = 0; i < SUM_PILES; i++)
        {
            _listPiles.Add(new PilesModel());
        }
    }

    void ResetListPiles()
    {
        for (int i = 0; i < SUM_PILES; i++)
        {
            _listPiles[i].Clear();
        }
    }

    void InitListFoundation()
    {
        for (int i = 0; i < SUM_FOUNDATION; i++)
        {
            _listFoundation.Add(new FoundationModel());
        }
    }
    void ResetListFoundation()
    {
        for (int i = 0; i < SUM_FOUNDATION; i++)
        {
            _listFoundation[i].Clear();
        }
    }

    void ResetAllData()
    {
        ResetListPiles();
        ResetListFoundation();

        _stack.Clear();
        _remindStack.Clear();

        _listWaste.Clear();

        _nScoreStandard = 0;
        // Cumulative Vegas keeps the running total and charges another 52, so a score of 10
        // becomes -42; any other mode starts again at -52.
        _nScoreVegas = _eTypeScore == Score.Vegas && _bIsCumulative ? _nScoreVegas + VEGAS_SCORE : VEGAS_SCORE;
        _nCountVegasClickDeck = 0;

        _listUndo.Clear();
    }

    /// <summary>
    /// Zero scores are not reported to the leaderboard.
    /// </summary>
    void PostScore(int nScore)
    {
        if (nScore != 0)
        {
            LeaderboardManager.ReportScore(nScore);
        }
    }

    public void NewGame()
    {
        ResetAllData();
        _deck.ShuffleRandom();
        PrepareToPlay();
    }

    /// <summary>
    /// Unlike NewGame, the deck keeps its current order, so the same deal is rebuilt.
    /// </summary>
    public void Replay()
    {
        ResetAllData();
        PrepareToPlay();
    }

    void PrepareToPlay()
    {
        AddCardToAllPiles();
        AddCardToStack();
    }

    /// <summary>
    /// Snapshots the scores as they are now, and Undo writes these back. A move's score change is
    /// reverted only if its undo was recorded before the score changed. nCardWaste is the waste
    /// size before a stock click, read by UndoFromStock.
    /// </summary>
    public void AddUndo(UndoModel.Position eStartPos, UndoModel.Position eEndPos, int nStartIndex, int nEndIndex, int nLengthStartPile, bool bIsFaceUp = false, int nCardWaste = 0)
    {
        UndoModel undo = new UndoModel(_nScoreStandard, _nScoreVegas, eStartPos, eEndPos, nStartIndex, nEndIndex, nLengthStartPile, bIsFaceUp);
        undo.NumberCardWaste = nCardWaste;
        _listUndo.Add(undo);
    }

    /// <summary>
    /// Test layout: piles 0 to 3 each get one full suit, King first and Ace last, all face up.
    /// </summary>
    void AddCardTestPiles()
    {
        List<CardModel.Suit> listSuit = new List<CardModel.Suit>()
        {
            CardModel.Suit.Spade,
            CardModel.Suit.Club,
            CardModel.Suit.Diamond,
            CardModel.Suit.Heart
        };

        List<CardModel.Rank> listRank = new List<CardModel.Rank>() {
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

        int nCountSuit = listSuit.Count;
        int nCountRank = listRank.Count;

        for (int i = 0; i < nCountSuit; i++)
        {
            for (int j = nCountRank - 1; j >= 0; j--)
            {
                CardModel cardModel = new CardModel(listSuit[i], listRank[j]);
                cardModel.IsFaceUp = true;
                _listPiles[i].AddCard(cardModel);
            }
        }
    }

    /// <summary>
    /// Deals pile i the next i+1 deck cards and turns only the last one up. nEnd runs 1, 3, 6 … 28,
    /// so pile 0 gets index 0, pile 1 gets indices 1–2 and pile 6 gets indices 21–27.
    /// </summary>
    void AddCardToAllPiles()
    {
        int nStart = 0;
        int nEnd = 0;
        for (int i = 0; i < SUM_PILES; i++)
        {
            nEnd += i + 1;
            for (int j = nStart; j < nEnd; j++)
            {
                CardModel cardModel = _deck.GetCardAtIndex(j);
                if (j == nEnd - 1)
                {
                    cardModel.IsFaceUp = true;
                }
                else
                {
                    cardModel.IsFaceUp = false;
                }

                _listPiles[i].AddCard(cardModel);
            }

            nStart = nEnd;
        }
    }

    void AddCardToStack()
    {
        _stack.AddListCardToTail(_deck.GetStack());
    }
    #endregion

    public bool ProcessWaste()
    {
        int nStackCountBefore = _stack.ListCard.Count;

        //Hạn chế Click Mượn Bài cho Vegas Score Mode
        _nCountVegasClickDeck = (_eTypeScore == Score.Vegas && nStackCountBefore == 0) ? _nCountVegasClickDeck + 1 : _nCountVegasClickDeck;
        // The counter rises before this check. Once the empty stock has been clicked at least the
        // draw type's numeric value in times and fewer cards than that remain, the click is
        // refused and nothing else changes.
        if (_eTypeScore == Score.Vegas && _nCountVegasClickDeck >= (int)_stack.TypeDraw && nStackCountBefore < (int)_stack.TypeDraw)
        {
            return false;
        }

        int nCountCardListWaste = _listWaste.Count;
        //Just add the remind list card in Waste
        //Đưa các thẻ còn sót trên tay vào Stack
        _remindStack.AddListCardToTail(_listWaste);
        _listWaste.Clear();

        //Take 3 card from the Header
        //Lấy 3 thẻ lật từ Head Stack
        List<CardModel> listCard = _stack.GetWasteCardsFromHead();
        _listWaste.AddRange(listCard);

        //Nếu không lấy được 3 thẻ từ Stack thì lấy các lá còn thừa trên Tay vào Stack
        if (listCard.Count == 0)
        {
            _stack.AddListCardToTail(_remindStack.ListCard);
            _remindStack.Clear();
        }

        // Stores the waste size from before the click so UndoFromStock can pull exactly that many
        // cards back out of the remind stack.
        AddUndo(UndoModel.Position.Stock, UndoModel.Position.Waste, 0, 0, 0, false, nCountCardListWaste);
        return true;
    }

    /// <summary>
    /// True only when stock, waste and remind stack are all empty.
    /// </summary>
    public bool CheckOutOfCard()
    {
        //Stack or Waste hết bài
        if (_listWaste.Count == 0 && _stack.GetCount() == 0 && _remindStack.GetCount() == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The pile sets nRealIndexChose; the pile itself is not changed until RemoveListDragFromPile
    /// is called.
    /// </summary>
    public List<CardModel> GetListDragCardPile(int nColumn, int nIndexCard, ref int nRealIndexChose)
    {
        _listDrag.Clear();
        _listDrag.AddRange(_listPiles[nColumn].GetListGragCard(nIndexCard, ref nRealIndexChose));
        return _listDrag;
    }

    /// <summary>
    /// Returns the foundation's top card without removing it; nRealIndexChose becomes its index,
    /// for example 4 for a foundation of five cards.
    /// </summary>
    public List<CardModel> GetListDragCardFoundation(int nColumn, ref int nRealIndexChose)
    {
        _listDrag.Clear();
        _listDrag.Add(_listFoundation[nColumn].GetLastCard());

        nRealIndexChose = _listFoundation[nColumn].GetCountCard() - 1;
        return _listDrag;
    }

    public void RemoveDragFromFoundation(int nColumn)
    {
        _listFoundation[nColumn].RemoveLastCard();
    }

    public void RemoveListDragFromPile(int nColumn, int nIndexCard)
    {
        _listPiles[nColumn].RemoveListCard(nIndexCard);
    }

    public void AddCardsInPile(int nColumn, List<CardModel> listDragCard)
    {
        _listPiles[nColumn].AddListCard(listDragCard);
    }

    public bool AllowAddDragCardInPile(int nColumn, CardModel firstCard)
    {
        return _listPiles[nColumn].AllowAddCard(firstCard);
    }

    /// <summary>
    /// Unlike GetListDragCardFoundation, this removes the top card at once.
    /// </summary>
    public List<CardModel> GetCardFoundation(int nColumn)
    {
        _listDrag.Clear();
        _listDrag.Add(_listFoundation[nColumn].GetLastCard());
        _listFoundation[nColumn].RemoveLastCard();

        return _listDrag;
    }

    public void AddCardsInFoundation(int nColumn, CardModel card)
    {
        _listFoundation[nColumn].AddCard(card);
    }

    public bool AllowAddDragCardInFoundation(int nColumn, CardModel card)
    {
        return _listFoundation[nColumn].AllowAddCard(card);
    }

    /// <summary>
    /// Counts full foundations in order and stops at the first one without 13 cards, so the result
    /// is true only when all four are full.
    /// </summary>
    public bool CheckWin()
    {
        int nCountRunner = 0;
        foreach (var foundation in _listFoundation)
        {
            if (foundation.GetCountCard() == 13)
            {
                nCountRunner++;
            }
            else
            {
                break;
            }
        }

        return nCountRunner == _listFoundation.Count;
    }


    /// <summary>
    /// Precondition: the waste is not empty, otherwise indexing Count - 1 throws.
    /// </summary>
    public List<CardModel> GetDragCardFormWaste()
    {
        _listDrag.Clear();
        _listDrag.Add(_listWaste[_listWaste.Count - 1]);
        return _listDrag;
    }

    public void RemoveDragCardFromWaste()
    {
        _listWaste.RemoveAt(_listWaste.Count - 1);
    }

    /// <summary>
    /// The Recover methods put the cards still held in _listDrag back on their source and empty the
    /// buffer; no other drag call may refill it in between.
    /// </summary>
    public void RecoverPile(int nColumn)
    {
        _listPiles[nColumn].AddListCard(_listDrag);
        _listDrag.Clear();
    }

    public void RecoverFoundation(int nColumn)
    {
        _listFoundation[nColumn].AddCard(_listDrag[0]);
        _listDrag.Clear();
    }

    public void RecoverWaste()
    {
        _listWaste.Add(_listDrag[0]);
        _listDrag.Clear();
    }

    /// <summary>
    /// Scans foundation by foundation, then pile by pile, and reports the first pile top card a
    /// foundation accepts; the ref arguments stay unchanged when nothing is found.
    /// </summary>
    public bool CheckHintFoundationWithPiles(ref int nIndexPile, ref int nIndexFoundation)
    {
        int nCountFoundation = _listFoundation.Count;
        int nCountPile = _listPiles.Count;

        for (int i = 0; i < nCountFoundation; i++)
        {
            for (int j = 0; j < nCountPile; j++)
            {
                if (_listPiles[j].GetCountCard() == 0)
                {
                    continue;
                }

                CardModel card = _listPiles[j].GetLastCard();
                if (_listFoundation[i].AllowAddCard(card))
                {
                    nIndexPile = j;
                    nIndexFoundation = i;
                    return true;
                }
            }
        }

        return false;
    }

    public bool CheckHintFoundationWithWaste(ref int nIndexFoundation)
    {
        if (_listWaste.Count == 0)
        {
            return false;
        }

        CardModel card = _listWaste[_listWaste.Count - 1];
        int nCountFoundation = _listFoundation.Count;
        for (int i = 0; i < nCountFoundation; i++)
        {
            if (_listFoundation[i].AllowAddCard(card))
            {
                nIndexFoundation = i;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Tries each pile's drag run from index 0 against the other piles; nIndexCard comes back as an
    /// offset into that run and is turned into a pile index.
    /// </summary>
    public bool CheckHintPileWithPile(ref int nStartPile, ref int nDesPile, ref int nIndexCard)
    {
        int nCountPile = _listPiles.Count;
        PilesModel startPile = null;

        int nIndexChoose = 0;

        for (int i = 0; i < nCountPile; i++)
        {
            startPile = _listPiles[i];
            List<CardModel> listCardDrag = startPile.GetListGragCard(0, ref nIndexChoose);

            if (listCardDrag == null)
            {
                continue;
            }

            if (CheckListDragInEndPile(startPile.GetCountCard(),i, listCardDrag,ref nIndexCard, ref nDesPile))
            {
                nStartPile = i;
                // For a pile of 6 cards with a 3-card run and offset 1, the index is 6 - 3 + 1 =
                // 4.
                nIndexCard = startPile.GetCountCard() - listCardDrag.Count + nIndexCard;
                return true;
            }
        }

        return false;
    }

    public bool CheckHintPileWithWaste(ref int nPileIndex)
    {
        int nCountPile = _listPiles.Count;
        int nIndexCard = 0;

        if (_listWaste.Count == 0)
        {
            return false;
        }
        List<CardModel> listCardInEndPile = new List<CardModel>();
        listCardInEndPile.Add(_listWaste[_listWaste.Count - 1]);
        for (int i = 0; i < nCountPile; i++)
        {
            // The waste card is wrapped in a one-item list so CheckListDragInEndPile can be
            // reused; a start length of 0 never equals the list size 1, so the King-to-empty-pile
            // skip does not apply.
            if (CheckListDragInEndPile(0,i, listCardInEndPile, ref nIndexCard, ref nPileIndex))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Takes each card of listDrag in order and finds the first other pile that accepts it;
    /// nIndexCard is that card's position in listDrag. A King that already heads its whole pile is
    /// not suggested for an empty pile.
    /// </summary>
    bool CheckListDragInEndPile(int nLengthPileStart, int nStartIndex,List<CardModel> listDrag, ref int nIndexCard, ref int nDesPile)
    {
        int nCountDrag = listDrag.Count;
        int nCountPile = _listPiles.Count;

        for (int i = 0; i < nCountDrag; i++)
        {
            CardModel dragCard = listDrag[i];
            for (int j = 0; j < nCountPile; j++)
            {
                if (j == nStartIndex)
                {
                    continue;
                }

                if (_listPiles[j].AllowAddCard(dragCard))
                {
                    //Find Last Card in Pile
                    CardModel lastPileCard = _listPiles[j].GetLastCard();
                    
                    // Skips a move that only swaps equals: the card above dragCard has the same
                    // rank and color as the target's top card, for example a black 7 moving from
                    // one red 8 to another red 8.
                    if (i != 0 && listDrag[i-1].CardRank == lastPileCard.CardRank && lastPileCard.IsRed == listDrag[i - 1].IsRed)
                    {
                        continue;
                    }

                    //Deck mới thì ko ai chọn vì thẻ cuối Deck là thẻ King đã úp
                    if (i == 0 && _listPiles[j].GetCountCard() == 0 && dragCard.CardRank == CardModel.Rank.King && nLengthPileStart == listDrag.Count)
                    {
                        continue;
                    }

                    nIndexCard = i;

                    nDesPile = j;
                    return true;
                }
            }
        }

        return false;
    }

    public CardModel FaceUpCardInPile(int nColumn)
    {
        return _listPiles[nColumn].FaceUpLastCard();
    }

    /// <summary>
    /// Refills an emptied waste from the remind stack's last cards, so the earlier turned cards
    /// show again after the visible ones are played.
    /// </summary>
    public void CheckWasteCard()
    {
        if (_listWaste.Count == 0)
        {
            _listWaste.AddRange(_remindStack.GetLastListCard());
        }
    }

    /// <summary>
    /// Restores the scores saved in the newest entry, reverses the move according to its start
    /// position, then drops the entry; returns null when the history is empty.
    /// </summary>
    public UndoModel Undo()
    {
        if (_listUndo.Count == 0)
        {
            return null;
        }

        int nIndex = _listUndo.Count - 1;

        UndoModel undo = _listUndo[nIndex];

        _nScoreVegas = undo.ScoreVegas;
        _nScoreStandard = undo.ScoreStandard;

        switch (undo.StartPosition)
        {
            case UndoModel.Position.Pile:
                UndoFromPile(undo);
                break;
            case UndoModel.Position.Foundation:
                UndoFromFoundation(undo);
                break;
            case UndoModel.Position.Waste:
                UndoFromWaste(undo);
                break;
            case UndoModel.Position.Stock:
                UndoFromStock(undo);
                break;
            default:
                break;
        }

        _listUndo.RemoveAt(nIndex);
        return undo;
    }

    /// <summary>
    /// The face-down step runs first because once the moved cards are added back, the start pile's
    /// last card is no longer the one that was turned up. LengthEndPile serves as the index where
    /// the moved cards begin in the end pile.
    /// </summary>
    void UndoFromPile(UndoModel model)
    {
        int nRealIndex = 0;
        //If the move turned up a card in startPile, turn it face down again
        if (_listPiles[model.StartIndex].GetCountCard() != 0 && model.DoFaceUp)
        {
            _listPiles[model.StartIndex].GetLastCard().IsFaceUp = false;
        }

        switch (model.EndPosition)
        {
            case UndoModel.Position.Pile:
                List<CardModel> list = _listPiles[model.EndIndex].GetListGragCard(model.LengthEndPile, ref nRealIndex);
                _listPiles[model.EndIndex].RemoveListCard(model.LengthEndPile);
                _listPiles[model.StartIndex].AddListCard(list);
                break;
            case UndoModel.Position.Foundation:
                CardModel card = _listFoundation[model.EndIndex].GetLastCard();
                _listFoundation[model.EndIndex].RemoveLastCard();
                _listPiles[model.StartIndex].AddCard(card);
                break;
        }
    }

    /// <summary>
    /// Returns a card taken from a foundation, whether it went to a pile or another foundation, to
    /// its start foundation.
    /// </summary>
    void UndoFromFoundation(UndoModel model)
    {
        CardModel card = null;
        switch (model.EndPosition)
        {
            case UndoModel.Position.Pile:
                card = _listPiles[model.EndIndex].GetLastCard();
                _listPiles[model.EndIndex].RemoveLastCard();
                break;
            case UndoModel.Position.Foundation:
                card = _listFoundation[model.EndIndex].GetLastCard();
                _listFoundation[model.EndIndex].RemoveLastCard();
                break;
        }
        _listFoundation[model.StartIndex].AddCard(card);
    }

    /// <summary>
    /// Puts the card back on the waste. If the waste already holds the draw type's value in cards,
    /// they first move to the remind stack's tail so the card shows on its own.
    /// </summary>
    void UndoFromWaste(UndoModel model)
    {
        CardModel card = null;
        switch (model.EndPosition)
        {
            case UndoModel.Position.Foundation:
                card = _listFoundation[model.EndIndex].GetLastCard();
                _listFoundation[model.EndIndex].RemoveLastCard();
                break;
            case UndoModel.Position.Pile:
                card = _listPiles[model.EndIndex].GetLastCard();
                _listPiles[model.EndIndex].RemoveLastCard();
                break;
        }

        if (_listWaste.Count < (int)_stack.TypeDraw)
        {
            _listWaste.Add(card);
        }
        else
        {
            _remindStack.AddListCardToTail(_listWaste);
            _listWaste.Clear();
            _listWaste.Add(card);
        }
    }

    /// <summary>
    /// Reverses a stock click. The drawn waste cards go back to the stock's head. An empty waste
    /// means that click recycled the remind stack into the stock, so the stock is moved back there
    /// instead. The earlier waste, NumberCardWaste cards, is then taken from the remind stack's
    /// tail.
    /// </summary>
    void UndoFromStock(UndoModel model)
    {
        switch (model.EndPosition)
        {
            case UndoModel.Position.Waste:
                _stack.AddListCardToHead(_listWaste);
                if (_listWaste.Count == 0)
                {
                    _remindStack.AddListCardToTail(_stack.ListCard);
                    _stack.Clear();
                }
                _listWaste.Clear();
                _listWaste.AddRange(_remindStack.GetWasteCardsFromTail(model.NumberCardWaste));
                break;
        }
    }

    //Score System
    public void CalculateScoreFromWasteToPile()
    {
        _nScoreStandard += 5;
    }

    public void CalculateScoreFromWasteToFoundation()
    {
        // Only moves onto a foundation earn Vegas points, 5 per card.
        _nScoreStandard += 10;
        _nScoreVegas += 5;
    }

    public void CalculateScoreFromPileToFoundation()
    {
        _nScoreStandard += 10;
        _nScoreVegas += 5;
    }

    public void CalculateScoreFaceUpCard()
    {
        _nScoreStandard += 5;
    }

    public void CalculateScoreFromFoundationToPile()
    {
        // Moving a card from a foundation to a pile costs 15 points, but the score never goes
        // below zero: 10 becomes 0.
        _nScoreStandard -= 15;
        _nScoreStandard = _nScoreStandard < 0 ? 0 : _nScoreStandard;
    }

    /// <summary>
    /// Loads a saved game. The deck's cards are copied into the existing deck list, while piles,
    /// foundations, waste, undo list and both stacks are taken from the saved model. Score type,
    /// cumulative flag and draw type are left as they are.
    /// </summary>
    public void UpdateSaveModel(SaveModel saveModel)
    {
        _nScoreStandard = saveModel.ScoreStandard;
        _nScoreVegas = saveModel.ScoreVegas;
        _deck._listCard.Clear();
        _deck._listCard.AddRange(saveModel.Deck._listCard);
        _listPiles = saveModel.ListPileModel;
        _listFoundation = saveModel.ListFoundation;
        _listWaste = saveModel.ListWaste;
        _listUndo = saveModel.ListUndo;
        _stack = saveModel.Stack;
        _remindStack = saveModel.RemindStack;
        _nCountVegasClickDeck = saveModel.CountVegasClickDeck;
    }
}
