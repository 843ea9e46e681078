/*
 * Runs a solitaire table with seven piles, four foundations, a stock and a waste. The rules and
 * card data live in SolitaireController, and pooled card GameObjects mirror them on screen. Input
 * arrives as Messenger broadcasts. GetDragableList records what was touched, ProcessBeginDragCard
 * takes those cards out of the model and the holder onto _dragPanel, ProcessDragCard moves the
 * panel with the pointer, and ProcessEndDragCard either places the cards or sends them back. Every
 * accepted move updates the model, then the UI, then records an undo entry, the score and the move
 * count. The game and statistics are written with BinaryFormatter on destroy, quit and pause, and
 * read back 0.2 s after Start.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
	#region Define
	#region Constant
	/// <summary>
	/// File names joined to Application.persistentDataPath when saving and loading; the game file's
	/// existence decides between resuming and dealing a new game.
	/// </summary>
	private const string SAVE_GAME_NAME = "SaveGame.abc";
	private const string SAVE_STATISTIC_NAME = "Statistic.abc";
	/// <summary>
	/// Used as the input-block length after a deck click and also as a tween duration for hint
	/// moves and foundation undo.
	/// </summary>
	private const float TIME_BLOCK_DECK = 0.3f;
	private const float TIME_BLOCK_UNDO = 0.32f;
	/// <summary>
	/// Duration handed to AddCardWithAction when a dropped card settles into its holder.
	/// </summary>
	private const float TIME_MOVE_END_DRAG = 0.05f;
	/// <summary>
	/// AutoMoveCard blocks input for exactly this long, so no new touch can start before the moving
	/// cards land.
	/// </summary>
	private const float TIME_MOVE_CARD = 0.25f;
	/// <summary>
	/// Also the offset where foundations begin in _listPileUI: foundation n sits at
	/// _listPileUI[MAX_PILE + n].
	/// </summary>
	private const int MAX_PILE = 7;
	private const int MAX_FOUNDATION = 4;
	private const string PATH_CARD_PREFAB = "Prefab/Card";
	#endregion

	#region Enum
	/// <summary>
	/// Set when a card is touched and read by the later begin-drag, end-drag, double-click and
	/// recover steps, so it always describes the most recently touched source.
	/// </summary>
	public enum DragCardType
	{
		Pile = 0,
		Waste = 1,
		Foundation = 2
	}
	#endregion

	#region Delegate
	public delegate void CountMove();
	public delegate void CountTime();
	public delegate void WinGame();
	/// <summary>
	/// All three events are raised only after a null check, so having no subscribers is allowed.
	/// </summary>
	public event CountMove OnCountMove;
	public event CountTime OnCountTime;
	public event WinGame OnWinGame;
	#endregion
	#endregion

	#region Field

	#region private field
	private SolitaireController _solitaireController;
	/// <summary>
	/// PrepareToPlay sets this to -1 and then calls IncreaseMove, so a fresh game starts at 0; undo
	/// lowers it again.
	/// </summary>
	private int _nMove;
	/// <summary>
	/// Seconds of play, raised once per second by the CounTime coroutine and saved with the game.
	/// </summary>
	private int _nTime;
	private DragCardType _eDragCardType;
	/// <summary>
	/// _listDragUI and _listDragModel are parallel: entry i of the UI list shows entry i of the
	/// model list. Both are filled on touch and cleared at the end of every drag.
	/// </summary>
	private List<GameObject> _listDragUI = new List<GameObject>();
	private List<CardModel> _listDragModel = new List<CardModel>();
	/// <summary>
	/// Container the drag began in; the recover methods read its PileUIScript or WasteUI component
	/// to put the cards back.
	/// </summary>
	private GameObject _parentCardDrag;
	/// <summary>
	/// 1 for right-hand play and -1 for left-hand; it flips the horizontal direction of the deck
	/// hint and of the waste animation on stock undo.
	/// </summary>
	private int _nLeftNumber;
	/// <summary>
	/// Stack of idle card objects. GetCardUI pops from the end, and every path that frees a card
	/// reparents it to _deckContainer and appends it here.
	/// </summary>
	private List<CardScript> _listCardPool = new List<CardScript>(52);
	/// <summary>
	/// Stays true until the delayed load in Wait finishes, so the automatic first deal shows no ad
	/// and logs no session event.
	/// </summary>
	private bool _bFirstStart = true;
	/// <summary>
	/// Reset to -1 at drag start, then set to the source holder's _index; AddCardPileToFoudation
	/// uses it to flip the card exposed in the source pile.
	/// </summary>
	private int _nNewColumndEndDrag = -1;
	/// <summary>
	/// Holder _index of the touched pile or foundation (for foundations this is the 0-based
	/// foundation number), or -1 when the touch was on the waste or on nothing usable.
	/// </summary>
	private int _nNewColumnStartDrag = -1;
	/// <summary>
	/// Filled by the model through ref in the GetListDrag calls, then used as the cut index when
	/// the dragged run is removed from model and holder.
	/// </summary>
	private int _nIndexCardChose = -1;
	#endregion

	#region public field
	public DragPanel _dragPanel;
	public GameObject _blockUI;
	public AdsManager _adsManager;
	public ParticleSystem _heartParticle;
	public ParticleSystem _diamondParticle;
	public ParticleSystem _spadeParticle;
	public ParticleSystem _clubParticle;

	/// <summary>
	/// Piles occupy indices 0 to MAX_PILE-1 and the four foundations follow, so code reaching a
	/// foundation through this list always adds MAX_PILE.
	/// </summary>
	public List<PileUIScript> _listPileUI;
	public WasteUI _wasteUI;
	public GameObject _deckContainer;
	public Transform _deckPosition;
	public GameObject _emptyDeck;
	public GameObject _blackLayer;
	public GamePanel _gamePanel;
	public WinPanel _winPanel;
	public UIController _UIController;
	public Image _slashScene;
	public Image _icon;

	/// <summary>Seconds of play in the game on the table.</summary>
	public int GameTime
	{
		get { return _nTime; }
	}
	#endregion
	#endregion

	#region Init
	/// <summary>
	/// The pool is filled here, before Start schedules the delayed load, so that loading and
	/// dealing can draw cards from it.
	/// </summary>
	private void Awake()
	{
		Application.targetFrameRate = 60;
		_solitaireController = new SolitaireController();
		_solitaireController.Init();

		ResourceManager.LoadResource();
		CreateAllCardDeck();
		DOTween.Init();
		// Only LogType.Exception messages are forwarded to analytics; logs and warnings are
		// ignored.
		Application.logMessageReceived += HandleException;
		// A single pointer drives the shared drag state, so a second touch cannot start a
		// competing drag.
		Input.multiTouchEnabled = false;
	}
	/// <summary>
	/// Create card deck
	/// </summary>
	private void CreateAllCardDeck()
	{
		// 58 card objects are created up front; the pool grows past this only when GetCardUI finds
		// it empty.
		int nDeckNumber = 58;
		for (int i = 0; i < nDeckNumber; i++)
		{
			GameObject go = Instantiate(Resources.Load<GameObject>(PATH_CARD_PREFAB));
			go.transform.SetParent(_deckContainer.transform);
			go.transform.position = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.name = "Card " + i;
			_listCardPool.Add(go.GetComponent<CardScript>());
		}
	}

	/// <summary>
	/// Get card
	/// </summary>
	/// <returns></returns>
	private CardScript GetCardUI()
	{
		if (_listCardPool.Count == 0)
		{
			//1. Create card
			GameObject go = Instantiate(Resources.Load<GameObject>(PATH_CARD_PREFAB));
			go.SetActive(true);
			go.transform.SetParent(_deckContainer.transform);
			go.transform.position = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.GetComponent<CardScript>().CallbackFaceUp();
			_listCardPool.Add(go.GetComponent<CardScript>());
		}
		int nLastIndex = _listCardPool.Count - 1;
		CardScript cardScript = _listCardPool[nLastIndex];
		_listCardPool.RemoveAt(nLastIndex);
		return cardScript;
	}
	/// <summary>
	/// Subscribes every handler that OnDestroy later removes, then applies the saved options. The
	/// score type and cumulative flag go straight to the model instead of through CheckScore,
	/// because no game has been loaded yet to notify.
	/// </summary>
	private void Start()
	{
		Messenger.AddListener<GameObject>(Constant.Message.Msg_OnBeginDragCard, ProcessBeginDragCard);
		Messenger.AddListener(Constant.Message.Msg_OnEndDragCard, ProcessEndDragCard);
		Messenger.AddListener<Vector2>(Constant.Message.Msg_OnDrag, ProcessDragCard);
		Messenger.AddListener<GameObject>(Constant.Message.Msg_GetDragableList, GetDragableList);

		Messenger.AddListener<GameObject>(Constant.Message.Msg_OnDoubleClickCard, OnDoubleClickCard);
		Messenger.AddListener(Constant.Message.Msg_OnNewGameClick, OnNewGameClick);
		Messenger.AddListener(Constant.Message.Msg_OnReplayClick, OnReplayClick);
		Messenger.AddListener(Constant.Message.Msg_OnHintClick, OnHintClick);
		Messenger.AddListener(Constant.Message.Msg_OnUndoClick, OnUndoClick);
		Messenger.AddListener<bool>(Constant.Message.Msg_OptionCheckDraw3, CheckDraw3);
		Messenger.AddListener<bool>(Constant.Message.Msg_OptionCheckLeftHand, CheckLeftHand);
		Messenger.AddListener<bool>(Constant.Message.Msg_OptionCheckCumulative, CheckCumulative);
		Messenger.AddListener(Constant.Message.Msg_OptionResetVegas, OnResetVegas);
		Messenger.AddListener<Constant.TypeScore>(Constant.Message.Msg_OptionButtonScore, CheckScore);

		AchievementManager.GetInstance().Init();
		LeaderboardManager.LoginNative();

		// PlayerPrefs.GetInt returns 0 for a missing key, so on a first run every option reads as
		// off and the score type is whatever enum value 0 is.
		bool bIsSoundOff = Util.ConvetIntToBool(PlayerPrefs.GetInt(Constant.Option.IsSoundOff));
		SoundManager.GetInstance().SoundOff = bIsSoundOff;
		CheckLeftHand(Util.ConvetIntToBool(PlayerPrefs.GetInt(Constant.Option.IsLeftHand)));
		int nDraw = PlayerPrefs.GetInt(Constant.Option.IsDraw3);
		CheckDraw3(Util.ConvetIntToBool(nDraw));
		Constant.TypeScore eTypeScore = (Constant.TypeScore)(PlayerPrefs.GetInt(Constant.Option.TypeScore));
		bool bCumulative = Util.ConvetIntToBool(PlayerPrefs.GetInt(Constant.Option.IsCumulative));


		_solitaireController.TypeScore = eTypeScore == Constant.TypeScore.Vegas ? SolitaireController.Score.Vegas : SolitaireController.Score.Standard;
		_solitaireController.IsCumulative = bCumulative;

		StatisticManager.GetInstance().SetGameController(this, _gamePanel, _winPanel);

		_adsManager.InitFullAds();
		// The coroutines are started by name because other code stops them by name, and
		// StopCoroutine(string) only stops coroutines that were started with a string.
		StartCoroutine("Wait");
		StartCoroutine("FadeSlashScene");
	}

	/// <summary>
	/// After 4.5 s the splash image and icon fade out over 1.5 s. When the icon's fade completes,
	/// both are hidden and a banner is requested.
	/// </summary>
	private IEnumerator FadeSlashScene()
	{
		yield return new WaitForSeconds(4.5f);
		float nTimeFade = 1.5f;
		_slashScene.DOFade(0, nTimeFade);
		_icon.DOFade(0, nTimeFade).OnComplete(
			() =>
			{
				_slashScene.gameObject.SetActive(false);
				_icon.gameObject.SetActive(false);

				_adsManager.RequestBanner();
			}
			);
	}
	private void HandleException(string condition, string stackTrace, LogType type)
	{
		if (type == LogType.Exception)
		{
			GoogleAnalyticsV4.getInstance().LogEvent("Bug", stackTrace, string.Empty, 0);
		}
	}

	/// <summary>
	/// Waits 0.2 s, then resumes the saved game if the save file exists or deals a new one.
	/// Statistics are loaded after that, and only then is _bFirstStart cleared, so the deal inside
	/// this method is still treated as the first start.
	/// </summary>
	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(0.2f);
		string strFileURL = PlayerPrefs.GetString(Constant.Option.SaveBeforeDestroy);
		if (File.Exists(Application.persistentDataPath + "/" + SAVE_GAME_NAME) == false)
		{
			OnNewGameClick();
		}
		else
		{
			LoadLastSave(strFileURL);
		}
		_adsManager.RequestBanner();
		LoadLastStatistic();
		_bFirstStart = false;
	}

	/// <summary>
	/// Returns without touching StatisticManager when no statistics file exists; otherwise it
	/// deserializes the whole StatisticModel and hands it over.
	/// </summary>
	private void LoadLastStatistic()
	{
		if (File.Exists(Application.persistentDataPath + "/" + SAVE_STATISTIC_NAME) == false)
		{
			return;
		}
		BinaryFormatter bf = new BinaryFormatter();
		using FileStream file = File.Open(Application.persistentDataPath + "/" + SAVE_STATISTIC_NAME, FileMode.Open);
		StatisticModel model = (StatisticModel)bf.Deserialize(file);
		file.Close();

		StatisticManager.GetInstance().LoadStatistic(model);
	}
	/// <summary>
	/// Restores the counters, hands the deserialized model to the controller, and rebuilds the
	/// table from the pool: piles first, then foundations, then the waste with its top card face
	/// up.
	/// </summary>
	private void LoadLastSave(string strFileURL)
	{
		BinaryFormatter bf = new BinaryFormatter();
		using FileStream file = File.Open(Application.persistentDataPath + "/" + SAVE_GAME_NAME, FileMode.Open);
		SaveModel model = (SaveModel)bf.Deserialize(file);
		file.Close();

		_nMove = model.Move;
		_nTime = model.Time;
		_solitaireController.UpdateSaveModel(model);

		// The timer resumes from the restored _nTime, because IncreaseTime adds to whatever value
		// is already there.
		StartCoroutine("CounTime");

		LoadCardData();
		UpdateFoundation();

		NotifyScore();
		Messenger.Broadcast(Constant.Message.Msg_IncreaseMove, _nMove);

		// When no move has been made the deck is shown as non-empty whatever the stack count. For
		// example, _nMove 0 with a stack count of 0 still passes 1, so the deck stays visible.
		int nNumberCardOfDeck = _nMove == 0 ? 1 : _solitaireController.Stack.GetCount();
		CheckDeckVisible(nNumberCardOfDeck);
		CreateCardWaste();

		SetDataListWaste();
		_wasteUI.DisableLastCard();
		_wasteUI.UpdateDataLastCard(_solitaireController.RemindStack.GetLastCard(), isFaceUp: true);
		_wasteUI.SetDefaultPosCard();
	}

	/// <summary>
	/// Unsubscribes the same handler set Start added, then saves, so a scene teardown also writes
	/// the game and statistics.
	/// </summary>
	private void OnDestroy()
	{
		Debug.Log("Game Controller destroy");
		Messenger.RemoveListener<GameObject>(Constant.Message.Msg_OnBeginDragCard, ProcessBeginDragCard);
		Messenger.RemoveListener(Constant.Message.Msg_OnEndDragCard, ProcessEndDragCard);
		Messenger.RemoveListener<Vector2>(Constant.Message.Msg_OnDrag, ProcessDragCard);
		Messenger.RemoveListener<GameObject>(Constant.Message.Msg_GetDragableList, GetDragableList);

		Messenger.RemoveListener<GameObject>(Constant.Message.Msg_OnDoubleClickCard, OnDoubleClickCard);
		Messenger.RemoveListener(Constant.Message.Msg_OnNewGameClick, OnNewGameClick);
		Messenger.RemoveListener(Constant.Message.Msg_OnReplayClick, OnReplayClick);
		Messenger.RemoveListener(Constant.Message.Msg_OnHintClick, OnHintClick);
		Messenger.RemoveListener(Constant.Message.Msg_OnUndoClick, OnUndoClick);
		Messenger.RemoveListener<bool>(Constant.Message.Msg_OptionCheckDraw3, CheckDraw3);
		Messenger.RemoveListener<bool>(Constant.Message.Msg_OptionCheckLeftHand, CheckLeftHand);
		Messenger.RemoveListener<bool>(Constant.Message.Msg_OptionCheckCumulative, CheckCumulative);
		Messenger.RemoveListener(Constant.Message.Msg_OptionResetVegas, OnResetVegas);
		Messenger.RemoveListener<Constant.TypeScore>(Constant.Message.Msg_OptionButtonScore, CheckScore);
		Application.logMessageReceived -= HandleException;

		SaveGameBeforeDestroy();
		SaveStatisticBeforeDestroy();
	}
	/// <summary>
	/// File.Create replaces any existing statistics file with the current snapshot.
	/// </summary>
	void SaveStatisticBeforeDestroy()
	{
		BinaryFormatter bf = new BinaryFormatter();
		using FileStream file = File.Create(Application.persistentDataPath + "/" + SAVE_STATISTIC_NAME);
		bf.Serialize(file, StatisticManager.GetInstance().SaveStatistic());
		file.Close();
	}

	/// <summary>
	/// Collects the counters, both scores, the deck, the piles, foundations and waste, the undo
	/// history, both stacks and the Vegas deck-click counter into one SaveModel, which LoadLastSave
	/// later reads back through UpdateSaveModel.
	/// </summary>
	void SaveGameBeforeDestroy()
	{
		SaveModel model = new SaveModel();
		//Save game is playing
		model.Move = _nMove;
		model.Time = _nTime;

		model.ScoreStandard = _solitaireController.ScoreStandard;
		model.ScoreVegas = _solitaireController.ScoreVegas;

		model.Deck = _solitaireController.Deck;
		model.ListPileModel.AddRange(_solitaireController.ListPiles);
		model.ListFoundation.AddRange(_solitaireController.ListFoundation);
		model.ListWaste.AddRange(_solitaireController.ListWaste);

		model.ListUndo.AddRange(_solitaireController.ListUndo);
		model.Stack = _solitaireController.Stack;
		model.RemindStack = _solitaireController.RemindStack;
		model.CountVegasClickDeck = _solitaireController._nCountVegasClickDeck;

		BinaryFormatter bf = new BinaryFormatter();
		using FileStream file = File.Create(Application.persistentDataPath + "/" + SAVE_GAME_NAME);
		bf.Serialize(file, model);
		file.Close();
	}

	/// <summary>
	/// The model switches its draw mode, and the waste UI receives the inverse flag for its
	/// horizontal spread.
	/// </summary>
	private void CheckDraw3(bool bIsActive)
	{
		_solitaireController.ChangeTypeDraw(bIsActive);

		//update ui
		_wasteUI.UpdateRangeX(!bIsActive);
	}
	private void CheckLeftHand(bool bIsActive)
	{
		_nLeftNumber = bIsActive ? -1 : 1;
	}
	#endregion

	#region Card Module
	/// <summary>
	/// Dispatches on the type set by the touch before the double click, so a double click on a
	/// foundation card does nothing. For the waste, the acted-on object is the waste's last active
	/// card, not the one passed in.
	/// </summary>
	private void OnDoubleClickCard(GameObject card)
	{
		switch (_eDragCardType)
		{
			case DragCardType.Pile:
				CheckDoubleClickCardPile(card);
				break;
			case DragCardType.Waste:
				CheckDoubleClickCardWaste(_wasteUI.GetLastCardActive());
				break;
		}
	}
	/// <summary>
	/// Negative scores are not reported to the leaderboard.
	/// </summary>
	private void PostScore(int nScore)
	{
        if (nScore < 0)
        {
			return;
        }
        LeaderboardManager.ReportScore(nScore);
	}
	#region Double Click Card
	/// <summary>
	/// Face-down cards are ignored. Only a pile's last card tries the foundations, and it tries
	/// them first; any face-up card then tries to move with the run below it onto another pile. If
	/// neither move is possible, the card shakes.
	/// </summary>
	private void CheckDoubleClickCardPile(GameObject card)
	{
		if (card.GetComponent<CardScript>().IsFaceUp() == false)
		{
			return;
		}
		PileUIScript pileUI = card.transform.parent.gameObject.GetComponent<PileUIScript>();
		if (pileUI == null)
		{
			return;
		}
		int nIndexPileUI = pileUI._index;
		int nIndexCardInPile = pileUI._holder.GetIndexCardDragInPile(card);
		if (nIndexCardInPile == pileUI._holder.GetCount() - 1)
		{
			if (CheckClickFromPileToFoundation(card, pileUI, nIndexPileUI, nIndexCardInPile))
			{
				return;
			}
		}
		if (CheckClickFromPileToPile(card, pileUI, nIndexPileUI, nIndexCardInPile))
		{
			return;
		}
		card.GetComponent<CardScript>().Shake();
	}
	/// <summary>
	/// Tries foundations 0 to 3 in order and performs the move on the first that accepts the card.
	/// The model is updated first, then the card view, then the animation, and only then are the
	/// exposed pile card, the undo entry and the score handled.
	/// </summary>
	private bool CheckClickFromPileToFoundation(GameObject cardUI, PileUIScript pileUI, int nIndexPile, int nIndexCard)
	{
		List<CardModel> listModel = _solitaireController.GetListDragCardPile(nIndexPile, nIndexCard, ref _nIndexCardChose);

		bool bDoFaceUp = false;
		int nPileFoundationIndex = 0;
		for (int i = 0; i < MAX_FOUNDATION; i++)
		{
			if (_solitaireController.AllowAddDragCardInFoundation(i, listModel[0]))
			{
				SoundManager.GetInstance().PlayCardPlace();
				EffectCardToFoundation(listModel[0].CardSuit, _listPileUI[MAX_PILE + i].transform.position);

				// The foundation's count before adding is the index the card will take; undo later
				// cuts the destination holder at this index.
				nPileFoundationIndex = _listPileUI[MAX_PILE + i]._holder.GetCount();
				_solitaireController.RemoveListDragFromPile(nIndexPile, nIndexCard);
				_solitaireController.AddCardsInFoundation(i, listModel[0]);

				cardUI.GetComponent<CardScript>().UpdateData(listModel[0], true);
				_listPileUI[nIndexPile]._holder.RemoveDragCardWithIndex(nIndexCard);

				List<GameObject> lIstCard = new List<GameObject>();
				lIstCard.Add(cardUI);

				AutoMoveCard(_listPileUI[MAX_PILE + i]._holder.GetPosLastObject(), _listPileUI[MAX_PILE + i], lIstCard);
				AddScoreFaceUpCard(nIndexPile, ref bDoFaceUp);
				_solitaireController.AddUndo(UndoModel.Position.Pile, UndoModel.Position.Foundation, nIndexPile, i, nPileFoundationIndex, bDoFaceUp, 0);
				_solitaireController.CalculateScoreFromPileToFoundation();

				if (bDoFaceUp)
				{
					_solitaireController.CalculateScoreFaceUpCard();
				}

				NotifyScore();
				IncreaseMove();
				CheckWinUI();
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Scans piles in index order and moves the whole run from the clicked card onto the first pile
	/// that accepts the run's first card.
	/// </summary>
	private bool CheckClickFromPileToPile(GameObject cardUI, PileUIScript pileUI, int nIndexPile, int nIndexCard)
	{
		List<CardModel> listModel = _solitaireController.GetListDragCardPile(nIndexPile, nIndexCard, ref _nIndexCardChose);
		bool bDoFaceUp = false;
		int nCountCardInPileEnd = 0;
		for (int i = 0; i < MAX_PILE; i++)
		{
			if (_solitaireController.AllowAddDragCardInPile(i, listModel[0]))
			{
				SoundManager.GetInstance().PlayCardPlace();
				// Destination length before the move; it becomes LengthEndPile in the undo entry,
				// so undo knows where the moved run starts.
				nCountCardInPileEnd = _listPileUI[i]._holder.GetCount();
				_solitaireController.RemoveListDragFromPile(nIndexPile, nIndexCard);
				_solitaireController.AddCardsInPile(i, listModel);

				// The UI run is read from the holder before RemoveDragCardWithIndex cuts it, and
				// it is refreshed index by index from the parallel model list.
				List<GameObject> listDragUI = _listPileUI[nIndexPile]._holder.GetDragableList(cardUI);
				for (int nIndex = 0; nIndex < listDragUI.Count; nIndex++)
				{
					listDragUI[nIndex].GetComponent<CardScript>().UpdateData(listModel[nIndex], true);
				}
				_listPileUI[nIndexPile]._holder.RemoveDragCardWithIndex(nIndexCard);

				AutoMoveCard(_listPileUI[i]._holder.GetPosLastObject(), _listPileUI[i], listDragUI);

				AddScoreFaceUpCard(nIndexPile, ref bDoFaceUp);


				_solitaireController.AddUndo(UndoModel.Position.Pile, UndoModel.Position.Pile, nIndexPile, i, nCountCardInPileEnd, bDoFaceUp, 0);

				if (bDoFaceUp)
				{
					_solitaireController.CalculateScoreFaceUpCard();
				}

				NotifyScore();
				IncreaseMove();
				CheckWinUI();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Acts on the model's last waste card and returns quietly when the waste is empty or the card
	/// is not under a WasteUI.
	/// </summary>
	private void CheckDoubleClickCardWaste(GameObject card)
	{
		WasteUI wasteUI = card.transform.parent.GetComponent<WasteUI>();
		List<CardModel> listWaste = _solitaireController.ListWaste;
		if (wasteUI == null || listWaste.Count == 0)
		{
			return;
		}
		CardModel model = listWaste[listWaste.Count - 1];

		if (CheckClickFromWasteToFoundation(card, model))
		{
			return;
		}
		if (CheckClickFromWasteToPile(card, model))
		{
			return;
		}
		card.GetComponent<CardScript>().Shake();
	}

	/// <summary>
	/// Same flow as the pile version, except the model adds to the foundation before removing from
	/// the waste, and CheckListWasteUI then rebuilds the waste display around the new top card.
	/// </summary>
	private bool CheckClickFromWasteToFoundation(GameObject cardUI, CardModel cardModel)
	{
		int nPileFoundationIndex = 0;
		for (int i = 0; i < MAX_FOUNDATION; i++)
		{
			if (_solitaireController.AllowAddDragCardInFoundation(i, cardModel))
			{
				SoundManager.GetInstance().PlayCardPlace();
				nPileFoundationIndex = _listPileUI[MAX_PILE + i]._holder.GetCount();
				_solitaireController.AddCardsInFoundation(i, cardModel);
				_solitaireController.RemoveDragCardFromWaste();

				_wasteUI.RemoveLastCardActive();

				List<GameObject> lIstCard = new List<GameObject>();
				lIstCard.Add(cardUI);

				AutoMoveCard(_listPileUI[MAX_PILE + i]._holder.GetPosLastObject(), _listPileUI[MAX_PILE + i], lIstCard);

				// Waste sources are recorded with start index 0 and no face-up flip, since taking
				// from the waste exposes no pile card.
				_solitaireController.AddUndo(UndoModel.Position.Waste, UndoModel.Position.Foundation, 0, i, nPileFoundationIndex, false, 0);
				_solitaireController.CalculateScoreFromWasteToFoundation();
				NotifyScore();

				CheckListWasteUI();

				IncreaseMove();
				CheckWinUI();
				return true;
			}
		}

		return false;
	}
	/// <summary>
	/// Moves the top waste card onto the first pile in index order that accepts it, as a one-card
	/// list because AddCardsInPile takes a run.
	/// </summary>
	private bool CheckClickFromWasteToPile(GameObject cardUI, CardModel cardModel)
	{
		int nNumberCardInPile = 0;
		for (int i = 0; i < MAX_PILE; i++)
		{
			if (_solitaireController.AllowAddDragCardInPile(i, cardModel))
			{
				SoundManager.GetInstance().PlayCardPlace();
				nNumberCardInPile = _listPileUI[i]._holder.GetCount();
				List<CardModel> listModel = new List<CardModel>();
				listModel.Add(cardModel);
				_solitaireController.AddCardsInPile(i, listModel);
				_solitaireController.RemoveDragCardFromWaste();

				_wasteUI.RemoveLastCardActive();

				List<GameObject> lIstCard = new List<GameObject>();
				lIstCard.Add(cardUI);

				AutoMoveCard(_listPileUI[i]._holder.GetPosLastObject(), _listPileUI[i], lIstCard);
				_solitaireController.AddUndo(UndoModel.Position.Waste, UndoModel.Position.Pile, 0, i, nNumberCardInPile, false, 0);
				_solitaireController.CalculateScoreFromWasteToPile();
				NotifyScore();

				CheckListWasteUI();
				IncreaseMove();
				return true;
			}
		}
		return false;
	}

	#endregion

	#region Move Module
	/// <summary>
	/// Gathers the cards on the drag panel, tweens them to posEnd over TIME_BLOCK_DECK, waits
	/// another TIME_BLOCK_DECK, and returns them to posStart in 0.2 s, for 0.8 s in total. The
	/// black layer stays up until OnAutoMoveHintComplete puts the cards back.
	/// </summary>
	private void AutoMoveHint(Vector3 posStart, Vector3 posEnd, bool bIsWaste, GameObject parent, List<GameObject> listCard)
	{
		_blackLayer.SetActive(true);

		//Move To Deck
		_dragPanel.Clear();
		_dragPanel.transform.position = listCard[0].transform.position;

		foreach (GameObject go in listCard)
		{
			_dragPanel.AddCard(go, false);
		}

		Sequence mySequence = DOTween.Sequence();
		mySequence.Append(_dragPanel.transform.DOMove(posEnd, TIME_BLOCK_DECK));
		mySequence.Append(_dragPanel.transform.DOMove(posStart, 0.2f)
			.SetDelay(TIME_BLOCK_DECK)
			.OnComplete(() => OnAutoMoveHintComplete(bIsWaste, parent)));
	}

	/// <summary>
	/// For pile hints, parent is the source pile, so the cards go back into the same holder they
	/// were removed from. For waste hints, parent is ignored and only the first panel card is
	/// returned to the waste.
	/// </summary>
	private void OnAutoMoveHintComplete(bool bIsWaste, GameObject parent)
	{
		_blackLayer.SetActive(false);
		if (bIsWaste == false)
		{
			foreach (GameObject go in _dragPanel.ListCard)
			{
				parent.GetComponent<PileUIScript>()._holder.AddCard(go);
			}
		}
		else
		{
			_wasteUI.AddCard(_dragPanel.ListCard[0]);
		}
	}
	/// <summary>
	/// Callers update the model and cut the cards from their old holder first; this method only
	/// animates the objects to posEnd and hands them to pileUI when the tween completes.
	/// </summary>
	private void AutoMoveCard(Vector3 posEnd, PileUIScript pileUI, List<GameObject> listCard)
	{
		//Move To Deck
		_dragPanel.Clear();
		_dragPanel.transform.position = listCard[0].transform.position;

		foreach (GameObject go in listCard)
		{
			_dragPanel.AddCard(go, false);
		}
		_dragPanel.transform.DOMove(posEnd, TIME_MOVE_CARD).OnComplete(() => AfterMoveCard(pileUI));
		StartCoroutine("BlockUI", TIME_MOVE_CARD);
	}

	/// <summary>
	/// After the moved cards join the holder, a foundation is trimmed so that only its top two
	/// cards stay active; the drag panel is emptied last.
	/// </summary>
	private void AfterMoveCard(PileUIScript pileUI)
	{
		foreach (GameObject go in _dragPanel.ListCard)
		{
			pileUI._holder.AddCard(go);
		}

		if (pileUI._holder._typeHolder == HolderCard.Type.Foundation)
		{
			OptimizeDrawFoundation(pileUI._index);
		}

		_dragPanel.Clear();
	}

	#endregion


	#region Drag module
	private void ProcessBeginDragCard(GameObject dragCard)
	{
		switch (_eDragCardType)
		{
			case DragCardType.Pile:
			case DragCardType.Foundation:
				ProcessBeginDragCardFromPile(dragCard);
				break;
			case DragCardType.Waste:
				ProcessDragCardFromWaste(dragCard);
				break;
		}
	}
	/// <summary>
	/// _nNewColumnStartDrag is -1 when the preceding touch found no pile, so the drag is ignored in
	/// that case.
	/// </summary>
	private void ProcessBeginDragCardFromPile(GameObject dragCard)
	{
		_nNewColumndEndDrag = -1;
		if (_nNewColumnStartDrag == -1)
		{
			//Error because check touch before open 
			return;
		}


		_parentCardDrag = dragCard.transform.parent.gameObject;
		PileUIScript pileUI = _parentCardDrag.GetComponent<PileUIScript>();
		//Get ds
		switch (pileUI._holder._typeHolder)
		{
			case HolderCard.Type.Foundation:
				_solitaireController.RemoveDragFromFoundation(_nNewColumnStartDrag);
				break;
			case HolderCard.Type.Pile:
				_solitaireController.RemoveListDragFromPile(_nNewColumnStartDrag, _nIndexCardChose);
				break;
		}
		//Get ui
		if (pileUI != null)
		{
			_nNewColumndEndDrag = pileUI._index;
			pileUI._holder.RemoveDragCardWithIndex(_nIndexCardChose);

			// Each dragged object is refreshed from its parallel model entry and reparented onto
			// the drag panel in order, so the panel keeps the run's stacking.
			for (int i = 0; i < _listDragUI.Count; i++)
			{
				CardScript ui = _listDragUI[i].GetComponent<CardScript>();
				ui.UpdateData(_listDragModel[i], true);
				_dragPanel.AddCard(ui.gameObject, true);
			}
		}
	}
	/// <summary>
	/// Only the top waste card can be dragged; it is removed from the waste view and the model
	/// before it is placed on the panel.
	/// </summary>
	private void ProcessDragCardFromWaste(GameObject dragCard)
	{

		_parentCardDrag = dragCard.transform.parent.gameObject;
		WasteUI wasteUI = _parentCardDrag.GetComponent<WasteUI>();

		//Get ui
		if (wasteUI != null)
		{
			wasteUI.RemoveLastCardActive();
			_solitaireController.RemoveDragCardFromWaste();
			CardScript ui = _listDragUI[0].GetComponent<CardScript>();
			ui.UpdateData(_listDragModel[0], true);
			_dragPanel.AddCard(ui.gameObject, true);
		}
	}
	/// <summary>
	/// Finds the first holder in _listPileUI whose CheckCard accepts the drag panel; index equal to
	/// the list count means no holder did, so the cards are sent back. The drag lists are always
	/// cleared afterwards, so the next touch starts empty.
	/// </summary>
	private void ProcessEndDragCard()
	{
		int index = 0;
		//Check column that if area
		for (int i = 0; i < _listPileUI.Count; i++)
		{
			if (_listPileUI[i].CheckCard(_dragPanel.gameObject) == true)
			{
				break;
			}
			index++;
		}
		if (index == _listPileUI.Count)
		{
			RecoverDragCard();
		}
		else
		{
			//Check valid card
			switch (_listPileUI[index]._holder._typeHolder)
			{
				case HolderCard.Type.Pile:
					EndDragToPile(index);
					break;
				case HolderCard.Type.Foundation:
					EndDragToFoundation(index);
					break;
			}
		}

		_dragPanel.Clear();
		_listDragUI.Clear();
		_listDragModel.Clear();
	}

	/// <summary>
	/// On a win the event fires, the win panel shows, the standard score is reported and the timer
	/// stops. The achievement broadcasts read _nMove before the model and counters are reset for
	/// the next game, so that order must stay.
	/// </summary>
	private void CheckWinUI()
	{
		if (_solitaireController.CheckWin())
		{
			if (OnWinGame != null)
			{
				OnWinGame();
			}
			_winPanel.Show();
			PostScore(_solitaireController.ScoreStandard);
			_UIController.HideBotUI();
			StopCoroutine("CounTime");
			// DelayToWin animates the foundation cards still on screen, so the model's NewGame
			// below changes data only, not the cards shown.
			StartCoroutine("DelayToWin");
			Messenger.Broadcast(Constant.Message.Msg_AchivementFastWin, _nMove);
			Messenger.Broadcast(Constant.Message.Msg_AchivementWinStreak, StatisticManager.GetInstance().CurrentStreak);

			_solitaireController.NewGame();
			_nMove = 0;
			_nTime = 0;
		}
	}

	/// <summary>
	/// The model settles its waste first; then the waste view is topped up from the pool,
	/// refreshed, and shows the RemindStack's last card face up.
	/// </summary>
	private void CheckListWasteUI()
	{
		_solitaireController.CheckWasteCard();
		CreateCardWaste();

		SetDataListWaste();
		_wasteUI.DisableLastCard();
		_wasteUI.UpdateDataLastCard(_solitaireController.RemindStack.GetLastCard(), isFaceUp: true);
		_wasteUI.SetDefaultPosCard();
	}
	/// <summary>
	/// Legality is checked on the first dragged card only. The destination's length before adding
	/// is recorded for undo, and the score is sent in both the accept and the reject branch.
	/// </summary>
	private void EndDragToPile(int nColumnPile)
	{
		if (_solitaireController.AllowAddDragCardInPile(nColumnPile, _listDragModel[0]))
		{
			SoundManager.GetInstance().PlayCardPlace();
			bool bFaceUp = false;
			int nNumberCardInPileEnd = _listPileUI[nColumnPile]._holder.GetCount();
			//Add model
			_solitaireController.AddCardsInPile(nColumnPile, _listDragModel);

			//Add UI
			for (int i = 0; i < _listDragUI.Count; i++)
			{
				_listDragUI[i].GetComponent<CardScript>().UpdateData(_listDragModel[i], bUpdateCardBack: true);
				_listPileUI[nColumnPile]._holder.AddCardWithAction(_listDragUI[i], TIME_MOVE_END_DRAG, 0);
			}

			//Check add score for face up card
			AddScoreFaceUpCard(_nNewColumnStartDrag, ref bFaceUp);

			switch (_eDragCardType)
			{
				case DragCardType.Foundation:
					// A foundation source is recorded with length 0 and no face-up flip.
					_solitaireController.AddUndo(UndoModel.Position.Foundation, UndoModel.Position.Pile, _nNewColumnStartDrag, nColumnPile, 0, false, 0);
					_solitaireController.CalculateScoreFromFoundationToPile();
					break;
				case DragCardType.Pile:
					_solitaireController.AddUndo(UndoModel.Position.Pile, UndoModel.Position.Pile, _nNewColumnStartDrag, nColumnPile, nNumberCardInPileEnd, bFaceUp, 0);
					break;
				case DragCardType.Waste:
					_solitaireController.AddUndo(UndoModel.Position.Waste, UndoModel.Position.Pile, 0, nColumnPile, 0, false, 0);
					_solitaireController.CalculateScoreFromWasteToPile();
					CheckListWasteUI();
					break;
			}

			if (bFaceUp)
			{
				_solitaireController.CalculateScoreFaceUpCard();
			}
			IncreaseMove();
		}
		else
		{
			RecoverDragCard();
		}
		NotifyScore();
	}

	/// <summary>
	/// Only pile drags can expose a card. When the model flips the new last card of the source
	/// column, the holder shows it and bDoFaceUp becomes true; the flag is never set back to false
	/// here.
	/// </summary>
	private void AddScoreFaceUpCard(int nColumnStartDrag, ref bool bDoFaceUp)
	{
		if (_eDragCardType == DragCardType.Pile)
		{
			CardModel faceUpCard = _solitaireController.FaceUpCardInPile(nColumnStartDrag);
			if (faceUpCard != null)
			{
				//UI
				_listPileUI[nColumnStartDrag]._holder.FaceUpLastCard(faceUpCard);
				bDoFaceUp = true;
			}
		}
	}
	/// <summary>
	/// nColumnFoundation is a _listPileUI index, so MAX_PILE is subtracted: index 9 becomes
	/// foundation 2. Runs of more than one card are always refused.
	/// </summary>
	private void EndDragToFoundation(int nColumnFoundation)
	{
		int nFoundationIndex = nColumnFoundation - MAX_PILE;
		if (_listDragModel.Count != 1)
		{
			RecoverDragCard();
		}
		else if (_solitaireController.AllowAddDragCardInFoundation(nFoundationIndex, _listDragModel[0]))
		{
			// _nMove is 0 only before the first counted move of a game, which is when this
			// achievement is sent.
			if (_nMove == 0)
			{
				Messenger.Broadcast(Constant.Message.Msg_AchivementFirstDragAce);
			}
			OptimizeDrawFoundation(nFoundationIndex);
			AddCardPileToFoudation(nFoundationIndex);
			SoundManager.GetInstance().PlayCardPlace();
			EffectCardToFoundation(_listDragModel[0].CardSuit, _listPileUI[nColumnFoundation].transform.position);
		}
		else
		{
			RecoverDragCard();
		}
	}
	/// <summary>
	/// The foundation's length is taken before adding, for undo. The source column for the face-up
	/// check is _nNewColumndEndDrag, which begin-drag set to the same pile the drag started from.
	/// </summary>
	private void AddCardPileToFoudation(int nFoundationIndex)
	{
		bool bFaceUp = false;
		int nPileFoundationIndex = _listPileUI[MAX_PILE + nFoundationIndex]._holder.GetCount();
		//Add model
		_solitaireController.AddCardsInFoundation(nFoundationIndex, _listDragModel[0]);
		//Add UI
		_listDragUI[0].GetComponent<CardScript>().UpdateData(_listDragModel[0], true);
		_listPileUI[MAX_PILE + nFoundationIndex]._holder.AddCardWithAction(_listDragUI[0], TIME_MOVE_END_DRAG, 0);

		AddScoreFaceUpCard(_nNewColumndEndDrag, ref bFaceUp);

		switch (_eDragCardType)
		{
			case DragCardType.Foundation:
				_solitaireController.AddUndo(UndoModel.Position.Foundation, UndoModel.Position.Foundation, _nNewColumnStartDrag, nFoundationIndex, nPileFoundationIndex, false, 0);
				break;
			case DragCardType.Pile:
				_solitaireController.AddUndo(UndoModel.Position.Pile, UndoModel.Position.Foundation, _nNewColumnStartDrag, nFoundationIndex, nPileFoundationIndex, bFaceUp, 0);
				_solitaireController.CalculateScoreFromPileToFoundation();
				break;
			case DragCardType.Waste:
				_solitaireController.AddUndo(UndoModel.Position.Waste, UndoModel.Position.Foundation, 0, nFoundationIndex, nPileFoundationIndex, false, 0);
				_solitaireController.CalculateScoreFromWasteToFoundation();
				CheckListWasteUI();
				break;
		}

		if (bFaceUp)
		{
			_solitaireController.CalculateScoreFaceUpCard();
		}
		IncreaseMove();
		CheckWinUI();

		NotifyScore();
	}

	/// <summary>
	/// Only the active scoring mode is broadcast; the other score is still kept by the model.
	/// </summary>
	private void NotifyScore()
	{
		switch (_solitaireController.TypeScore)
		{
			case SolitaireController.Score.Standard:
				NotifyScoreStandard();
				break;
			case SolitaireController.Score.Vegas:
				NotifyScoreVegas();
				break;
		}
	}
	private void RecoverDragCard()
	{


		switch (_eDragCardType)
		{
			case DragCardType.Pile:
			case DragCardType.Foundation:
				ReceoverDragCardToPile();
				break;
			case DragCardType.Waste:
				RecoverDragCardToWaste();
				break;
		}
	}

	/// <summary>
	/// Dragged objects tween back into their original holder, and the model restores the matching
	/// foundation or pile, using the column recorded at touch.
	/// </summary>
	private void ReceoverDragCardToPile()
	{
		PileUIScript pileUI = _parentCardDrag.GetComponent<PileUIScript>();
		if (pileUI != null)
		{
			foreach (GameObject go in _listDragUI)
			{
				pileUI._holder.AddCardWithAction(go, TIME_MOVE_CARD, 0f);
			}
			switch (pileUI._holder._typeHolder)
			{
				case HolderCard.Type.Foundation:
					_solitaireController.RecoverFoundation(_nNewColumnStartDrag);
					break;
				case HolderCard.Type.Pile:
					_solitaireController.RecoverPile(_nNewColumnStartDrag);
					break;
			}
		}
	}
	/// <summary>
	/// The single waste card is added back to the waste view and the model's waste is restored.
	/// </summary>
	private void RecoverDragCardToWaste()
	{

		WasteUI wasteUI = _parentCardDrag.GetComponent<WasteUI>();
		if (wasteUI != null)
		{
			wasteUI.AddCard(_listDragUI[0]);
			wasteUI.RecoverDragCard();
			_solitaireController.RecoverWaste();
		}
	}
	/// <summary>
	/// The pointer position is used directly as the panel's world position, with z fixed at 0.
	/// </summary>
	private void ProcessDragCard(Vector2 pos)
	{
		_dragPanel.transform.position = new Vector3(pos.x, pos.y, 0);
	}

	/// <summary>
	/// Clears the previous drag state, then classifies the touch by the card's parent component. If
	/// the parent has neither a PileUIScript nor a WasteUI, the lists stay empty and _eDragCardType
	/// keeps its old value.
	/// </summary>
	private void GetDragableList(GameObject card)
	{
		_nNewColumnStartDrag = -1;
		_nIndexCardChose = -1;
		_listDragUI.Clear();
		_listDragModel.Clear();

		PileUIScript pile = card.transform.parent.GetComponent<PileUIScript>();
		if (pile != null)
		{
			ProcessTouchCardFromPile(pile, card);
		}
		else
		{
			WasteUI waste = card.transform.parent.GetComponent<WasteUI>();

			if (waste != null)
			{
				ProcessTouchCardFromWaste();
			}
		}
	}


	/// <summary>
	/// The model decides how many cards form the draggable run, and the UI list takes that many
	/// cards from the holder, so the two lists line up index by index.
	/// </summary>
	private void ProcessTouchCardFromPile(PileUIScript pile, GameObject card)
	{
		// Set before the null check, so even a holder-less pile marks the touch as a pile touch.
		_eDragCardType = DragCardType.Pile;
		if (pile._holder == null)
		{
			return;
		}
		int nCardIndex = pile._holder.GetIndexCardDragInPile(card);
		_nNewColumnStartDrag = pile._index;

		switch (pile._holder._typeHolder)
		{
			case HolderCard.Type.Foundation:
				_eDragCardType = DragCardType.Foundation;
				_listDragModel = _solitaireController.GetListDragCardFoundation(_nNewColumnStartDrag, ref _nIndexCardChose);
				break;
			case HolderCard.Type.Pile:
				_eDragCardType = DragCardType.Pile;
				_listDragModel = _solitaireController.GetListDragCardPile(_nNewColumnStartDrag, nCardIndex, ref _nIndexCardChose);
				break;
		}
		_listDragUI = pile._holder.GeListCardWithLength(_listDragModel.Count);
	}

	/// <summary>
	/// The model returns the waste's draggable card, and the view's last active card is paired with
	/// it as the only drag entry.
	/// </summary>
	private void ProcessTouchCardFromWaste()
	{
		_eDragCardType = DragCardType.Waste;
		_listDragModel = _solitaireController.GetDragCardFormWaste();
		_listDragUI.Add(_wasteUI.GetLastCardActive());
	}

	#endregion
	#endregion

	#region Deck Module
	/// <summary>
	/// Nothing happens when the model refuses the waste step. When the model reports that it is out
	/// of cards, the move is not counted; otherwise the deck visibility, the waste cards and the
	/// draw effect are refreshed, and input is blocked for TIME_BLOCK_DECK.
	/// </summary>
	public void OnDeckClick()
	{
		if (_solitaireController.ProcessWaste() == false)
		{
			return;
		}

		_wasteUI.DisableLastCard();
		if (_solitaireController.CheckOutOfCard() == true)
		{
			return;
		}
		else
		{
			IncreaseMove();
		}
		CheckDeckVisible(_solitaireController.Stack.GetCount());

		//Process UI
		int nCount = _solitaireController.ListWaste.Count;
		// An empty waste after the click hides all waste cards and skips the slide sound.
		if (nCount == 0)
		{
			_wasteUI.InviAllCard();
			return;
		}
		else
		{
			CardModel model = _solitaireController.RemindStack.GetLastCard();
			_wasteUI.UpdateDataLastCard(model, false);
			CreateCardWaste();
			SetDataListWaste();
			_wasteUI.ShowCardWasteEffect();
			StartCoroutine("BlockUI", TIME_BLOCK_DECK);
		}
		SoundManager.GetInstance().PlayCardSlide();
	}
	/// <summary>
	/// Exactly one of the deck image and the empty-deck image is active: the deck when nCount is
	/// non-zero, the empty marker when it is 0.
	/// </summary>
	private void CheckDeckVisible(int nCount)
	{
		//Process Active
		_deckPosition.gameObject.SetActive(nCount != 0);
		_emptyDeck.SetActive(nCount == 0);
	}
	/// <summary>
	/// Only grows the waste view up to the model's size; for example, with 1 view card and 3 waste
	/// models, two cards are popped from the pool.
	/// </summary>
	private void CreateCardWaste()
	{
		int nCount = _solitaireController.ListWaste.Count;
		int nLengthWastePool = _wasteUI.Count();
		for (int i = nLengthWastePool; i < nCount; i++)
		{
			//1. Create card
			CardScript cardScript = GetCardUI();
			_wasteUI.AddCard(cardScript.gameObject);
		}
	}
	/// <summary>
	/// View cards below the model count are moved to the deck position, activated and refreshed.
	/// The rest are reparented and pooled, and RemoveCard then receives the model count. For
	/// example, 5 view cards and 3 models refresh indices 0 to 2 and pool 3 and 4.
	/// </summary>
	private void SetDataListWaste()
	{
		List<CardModel> listWasteModel = _solitaireController.ListWaste;
		int nWasteCount = listWasteModel.Count;
		//Update value, Insert card at Deck
		for (int i = 0; i < _wasteUI.Count(); i++)
		{
			GameObject cardUI = _wasteUI.GetCardAtIndex(i);
			if (i < nWasteCount)
			{

				//2. Add in to waste list
				cardUI.transform.position = _deckPosition.position;
				cardUI.SetActive(true);
				cardUI.GetComponent<CardScript>().UpdateData(listWasteModel[i], true);
			}
			else
			{
				//3. Remove in waste list
				cardUI.transform.SetParent(_deckContainer.transform);
				_listCardPool.Add(cardUI.GetComponent<CardScript>());
			}
		}
		_wasteUI.RemoveCard(nWasteCount);
	}


	#endregion

	#region Menu game

	/// <summary>
	/// No ad is shown for the automatic first deal. The finished game's standard score is reported
	/// before the model deals anew.
	/// </summary>
	private void OnNewGameClick()
	{
		if (_bFirstStart == false)
			_adsManager.ShowAds(_nTime);
		PostScore(_solitaireController.ScoreStandard);
		_solitaireController.NewGame();
		PrepareToPlay();

		Messenger.Broadcast(Constant.Message.Msg_AchivementNewGame);
	}
	/// <summary>
	/// Unlike a new game, a replay always requests an ad, and the model's Replay is used in place
	/// of NewGame.
	/// </summary>
	private void OnReplayClick()
	{
		_adsManager.ShowAds(_nTime);
		PostScore(_solitaireController.ScoreStandard);
		_solitaireController.Replay();
		PrepareToPlay();

		Messenger.Broadcast(Constant.Message.Msg_AchivementReplay);
	}
	/// <summary>
	/// First returns anything still parented to the drag panel (cards from a win animation or an
	/// unfinished move) to the deck container, killing their tweens and resetting rotation. Then it
	/// restarts the timer, clears and re-deals the table, and resets the move count to 0.
	/// </summary>
	private void PrepareToPlay()
	{
		while (_dragPanel.transform.childCount != 0)
		{
			Transform child = _dragPanel.transform.GetChild(0);
			DOTween.Kill(child);
			child.GetComponent<RectTransform>().eulerAngles = Vector3.zero;
			child.SetParent(_deckContainer.transform);
		}

		if (_bFirstStart == false)
		{
			// Logs the length of the game being left, bucketed by ConvertTimeToLog.
			GoogleAnalyticsV4.getInstance().LogEvent("Solitaire", " Session game : " + ConvertTimeToLog(_nTime), string.Empty, 0);
		}

		_deckPosition.gameObject.SetActive(true);
		_emptyDeck.gameObject.SetActive(false);
		StopCoroutine("CounTime");
		StopCoroutine("DelayToWin");
		_nTime = 0;
		// CounTime increments before its first wait, so the timer shows 1 immediately after a new
		// deal.
		StartCoroutine("CounTime");
		RemoveAlllCardInTable();
		SubCard();
		NotifyScore();
		_nMove = -1;
		IncreaseMove();

		_UIController.ShowBotUI();
	}
	/// <summary>
	/// Every pile, foundation and waste card is reparented to the deck container and pushed back to
	/// the pool before the holders and the waste view are cleared; the objects are not deactivated
	/// here.
	/// </summary>
	private void RemoveAlllCardInTable()
	{
		for (int i = 0; i < _listPileUI.Count; i++)
		{
			HolderCard pileHolder = _listPileUI[i]._holder;
			for (int j = 0; j < pileHolder.GetCount(); j++)
			{
				CardScript cardScript = pileHolder.GetCardWithIndex(j).GetComponent<CardScript>();
				cardScript.transform.SetParent(_deckContainer.transform);
				_listCardPool.Add(cardScript);
			}
			pileHolder.Clear();
		}
		//Remove list waste
		for (int i = 0; i < _wasteUI.Count(); i++)
		{
			GameObject cardUI = _wasteUI.GetCardAtIndex(i);
			cardUI.transform.SetParent(_deckContainer.transform);
			_listCardPool.Add(cardUI.GetComponent<CardScript>());
		}
		_wasteUI.Clear();
	}
	#endregion

	#region Hint
	/// <summary>
	/// Hints are tried in a fixed priority: waste to foundation, pile to foundation, waste to pile,
	/// pile to pile. The || stops at the first that succeeds, so at most one hint plays; the deck
	/// is pointed at only when none apply.
	/// </summary>
	private void OnHintClick()
	{
		bool bDonHint = false;
		if (DisplayHintFoundationWithWaste() || DisplayHintFoundationWithPile() ||
				DisplayHintPileWithWaste() || DisplayHintPileWithPile())
		{
			bDonHint = true;
		}

		if (bDonHint == false)
		{
			DisplayHintDeck();
		}
	}

	/// <summary>
	/// The card leaves the waste view before the hint animation, because OnAutoMoveHintComplete
	/// adds it back.
	/// </summary>
	private bool DisplayHintFoundationWithWaste()
	{
		int nFoundationIndex = -1;
		bool bCanHintFromWasteToFoundation = _solitaireController.CheckHintFoundationWithWaste(ref nFoundationIndex);
		if (bCanHintFromWasteToFoundation)
		{

			Vector2 posStart = _wasteUI.GetLastCardActive().transform.position;

			Vector2 posEnd = _listPileUI[MAX_PILE + nFoundationIndex]._holder.GetPosLastObject();
			List<GameObject> lIstCard = new List<GameObject>();
			lIstCard.Add(_wasteUI.GetLastCardActive());
			_wasteUI.RemoveLastCardActive();
			AutoMoveHint(posStart, posEnd, true, _listPileUI[MAX_PILE + nFoundationIndex].gameObject, lIstCard);
		}
		return bCanHintFromWasteToFoundation;
	}

	/// <summary>
	/// The pile's last card is cut from its holder and returned to the same pile when the hint
	/// ends.
	/// </summary>
	private bool DisplayHintFoundationWithPile()
	{
		int nFoundationIndex = -1;
		int nPileIndex = -1;
		bool bCanHintFromPileToFoundation = _solitaireController.CheckHintFoundationWithPiles(ref nPileIndex, ref nFoundationIndex);
		if (bCanHintFromPileToFoundation)
		{

			Vector2 posStart = _listPileUI[nPileIndex]._holder.GetPostionLastCard();

			Vector2 posEnd = _listPileUI[MAX_PILE + nFoundationIndex]._holder.GetPosLastObject();
			List<GameObject> lIstCard = new List<GameObject>();
			lIstCard.Add(_listPileUI[nPileIndex]._holder.GetLastCard());
			_listPileUI[nPileIndex]._holder.RemoveLastCard();
			AutoMoveHint(posStart, posEnd, false, _listPileUI[nPileIndex].gameObject, lIstCard);
		}
		return bCanHintFromPileToFoundation;
	}

	private bool DisplayHintPileWithWaste()
	{
		int nPileIndex = -1;
		bool bCanHintFromWasteToPile = _solitaireController.CheckHintPileWithWaste(ref nPileIndex);
		if (bCanHintFromWasteToPile)
		{
			Vector2 posStart = _wasteUI.GetLastCardActive().transform.position;

			Vector2 posEnd = _listPileUI[nPileIndex]._holder.GetPosLastObject();
			List<GameObject> lIstCard = new List<GameObject>();
			lIstCard.Add(_wasteUI.GetLastCardActive());
			_wasteUI.RemoveLastCardActive();
			AutoMoveHint(posStart, posEnd, true, _listPileUI[nPileIndex].gameObject, lIstCard);
		}
		return bCanHintFromWasteToPile;
	}
	/// <summary>
	/// The model supplies the source pile, the target pile and the run's start index; the whole run
	/// from that index is lifted and later returned to the source pile.
	/// </summary>
	private bool DisplayHintPileWithPile()
	{
		int nStartPileIndex = -1;
		int nEndPileIndex = -1;
		int nPosStart = -1;
		bool bCanHintFromPileToPile = _solitaireController.CheckHintPileWithPile(ref nStartPileIndex, ref nEndPileIndex, ref nPosStart);
		if (bCanHintFromPileToPile)
		{
			Vector2 posStart = _listPileUI[nStartPileIndex]._holder.GetCardWithIndex(nPosStart).transform.position;

			Vector2 posEnd = _listPileUI[nEndPileIndex]._holder.GetPosLastObject();
			List<GameObject> lIstCard = new List<GameObject>();
			lIstCard.AddRange(_listPileUI[nStartPileIndex]._holder.GetDragableList(nPosStart));
			_listPileUI[nStartPileIndex]._holder.RemoveDragCardWithIndex(nPosStart);
			AutoMoveHint(posStart, posEnd, false, _listPileUI[nStartPileIndex].gameObject, lIstCard);
		}
		return bCanHintFromPileToPile;
	}

	/// <summary>
	/// Borrows a pooled card face down, slides it along local x by 10 - _nLeftNumber * 150 (-140
	/// for right-hand play, +160 for left-hand), then back to the deck's x, and returns it to the
	/// pool afterwards.
	/// </summary>
	private void DisplayHintDeck()
	{
		GameObject card = GetCardUI().gameObject;
		card.GetComponent<CardScript>().CallbackFaceDown();
		card.SetActive(true);
		card.transform.SetParent(_dragPanel.transform);
		card.transform.position = _deckPosition.transform.position;
		card.transform.localScale = Vector3.one;
		Sequence mySequence = DOTween.Sequence();
		mySequence.Append(card.transform.DOLocalMoveX(card.transform.localPosition.x + 10 - _nLeftNumber * 150, TIME_BLOCK_DECK).SetEase(Ease.Flash));
		mySequence.Append(card.transform.DOMoveX(_deckPosition.transform.position.x, 0.2f)
			.SetDelay(0.2f).SetEase(Ease.Flash)
			.OnComplete(() => AfterMoveHintDeck(card)));
		_blackLayer.SetActive(true);
	}

	private void EffectCardToFoundation(CardModel.Suit eSuit, Vector3 posStart)
	{
	}
	/// <summary>
	/// Hides the borrowed hint card and returns it to the pool, along with dropping the black
	/// layer.
	/// </summary>
	private void AfterMoveHintDeck(GameObject card)
	{
		card.SetActive(false);
		_blackLayer.SetActive(false);
		card.transform.SetParent(_deckContainer.transform);
		_listCardPool.Add(card.GetComponent<CardScript>());
	}
	#endregion

	#region Load Card
	/// <summary>
	/// Deal animation: each pile card is drawn from the pool, placed at the deck, and handed to
	/// AddCardSub with a last argument that grows with its row (0, 2.5, 5, ...). Input is blocked
	/// for 1.2 s.
	/// </summary>
	private void SubCard()
	{
		List<PilesModel> list = _solitaireController.ListPiles;
		int nCountPile = list.Count;
		int nCountCard = 0;
		for (int i = 0; i < nCountPile; i++)
		{
			List<CardModel> lListPile = list[i].ListCard;
			nCountCard = lListPile.Count;
			for (int j = 0; j < nCountCard; j++)
			{
				CardScript cardScript = GetCardUI();
				cardScript.gameObject.SetActive(true);
				cardScript.UpdateData(lListPile[j], true);
				cardScript.transform.position = _deckPosition.position;
				_listPileUI[i]._holder.AddCardSub(cardScript.gameObject, 0.2f, j * 2.5f);
			}
		}
		StartCoroutine("BlockUI", 1.2f);
		SoundManager.GetInstance().PlayCardShuffle();
	}
	/// <summary>
	/// Same placement as SubCard, but without animation or input blocking, for restoring a saved
	/// game.
	/// </summary>
	private void LoadCardData()
	{
		List<PilesModel> list = _solitaireController.ListPiles;
		int nCountPile = list.Count;
		int nCountCard = 0;
		for (int i = 0; i < nCountPile; i++)
		{
			List<CardModel> lListPile = list[i].ListCard;
			nCountCard = lListPile.Count;
			for (int j = 0; j < nCountCard; j++)
			{
				CardScript cardScript = GetCardUI();
				cardScript.gameObject.SetActive(true);
				cardScript.UpdateData(lListPile[j], true);
				_listPileUI[i]._holder.AddCard(cardScript.gameObject);
			}
		}
	}
	/// <summary>
	/// Foundation cards are placed at _listPileUI[MAX_PILE + n], and each foundation is then
	/// trimmed to its top two visible cards.
	/// </summary>
	private void UpdateFoundation()
	{
		List<FoundationModel> lFoundation = _solitaireController.ListFoundation;
		for (int nIndexFoundation = 0; nIndexFoundation < lFoundation.Count; nIndexFoundation++)
		{
			List<CardModel> list = lFoundation[nIndexFoundation]._listCard;
			for (int i = 0; i < list.Count; i++)
			{
				CardScript cardScript = GetCardUI();
				cardScript.UpdateData(list[i], true);
				_listPileUI[MAX_PILE + nIndexFoundation]._holder.AddCard(cardScript.gameObject);
			}
			OptimizeDrawFoundation(nIndexFoundation);
		}
	}
	#endregion

	#region Update View
	private void IncreaseMove()
	{
		_nMove++;
		Messenger.Broadcast(Constant.Message.Msg_IncreaseMove, _nMove);

		if (OnCountMove != null)
		{
			OnCountMove();
		}
		GoogleAnalyticsV4.getInstance().LogEvent("Solitaire", "Move", string.Empty, 0);
	}
	/// <summary>
	/// Broadcasts the lowered count through the same Msg_IncreaseMove message that IncreaseMove
	/// uses.
	/// </summary>
	private void DecreaseMove()
	{
		_nMove--;
		Messenger.Broadcast(Constant.Message.Msg_IncreaseMove, _nMove);
		if (OnCountMove != null)
		{
			OnCountMove();
		}
	}

	private void IncreaseTime()
	{
		_nTime++;
		Messenger.Broadcast(Constant.Message.Msg_IncreaseTime, _nTime);
		if (OnCountTime != null)
		{
			OnCountTime();
		}
	}

	private void NotifyScoreStandard()
	{
		Messenger.Broadcast(Constant.Message.Msg_NotifyScoreStandard, _solitaireController.ScoreStandard);
	}

	private void NotifyScoreVegas()
	{
		Messenger.Broadcast(Constant.Message.Msg_NotifyScoreVegas, _solitaireController.ScoreVegas);
	}
	/// <summary>
	/// Runs until stopped by name; each pass adds one second before waiting, so the count leads the
	/// real time by one tick.
	/// </summary>
	private IEnumerator CounTime()
	{
		while (true)
		{
			IncreaseTime();
			yield return new WaitForSeconds(1f);
		}
	}

	#region Option
	private void CheckCumulative(bool bIsActice)
	{
		_solitaireController.IsCumulative = bIsActice;
	}

	/// <summary>
	/// The Vegas score is reset in the model, then the active score is re-broadcast.
	/// </summary>
	private void OnResetVegas()
	{
		_solitaireController.ResetVegasScore();
		NotifyScore();
	}

	private void CheckScore(Constant.TypeScore eType)
	{
		//Vegas Or Standard
		_solitaireController.TypeScore = eType == Constant.TypeScore.Vegas ? SolitaireController.Score.Vegas : SolitaireController.Score.Standard;
		NotifyScore();
	}

	#endregion
	#endregion

	#region Undo module

	/// <summary>
	/// The model pops the last undo entry and restores its own data first; a null entry means there
	/// is nothing to undo. The score and move count update before the UI replays the move in
	/// reverse, and input is blocked while it animates.
	/// </summary>
	private void OnUndoClick()
	{
		UndoModel model = _solitaireController.Undo();
		if (model == null)
		{
			return;
		}

		NotifyScore();
		DecreaseMove();

		switch (model.StartPosition)
		{
			case UndoModel.Position.Pile:
				UndoFromPileUI(model);
				break;
			case UndoModel.Position.Foundation:
				UndoFromFoundationUI(model);
				break;
			case UndoModel.Position.Waste:
				UndoFromWasteUI(model);
				break;
			case UndoModel.Position.Stock:
				UndoFromStock(model);
				break;
		}

		//Block Input
		StartCoroutine("BlockUI", TIME_BLOCK_UNDO);
	}
	/// <summary>
	/// LengthEndPile is the destination's length before the move, so the cards from that index on
	/// are the ones moved. For example, a 3-card run placed on a 4-card pile sends cards 4 to 6
	/// back. A card flipped by the move is turned face down first.
	/// </summary>
	private void UndoFromPileUI(UndoModel model)
	{
		int nEndIndex = 0;
		switch (model.EndPosition)
		{
			case UndoModel.Position.Pile:
				nEndIndex = model.EndIndex;
				break;
			case UndoModel.Position.Foundation:
				nEndIndex = MAX_PILE + model.EndIndex;
				break;
		}

		if (model.DoFaceUp == true)
		{
			_listPileUI[model.StartIndex]._holder.FaceDownLastCard();
		}

		List<GameObject> listCard = _listPileUI[nEndIndex]._holder.GetDragableList(model.LengthEndPile);
		_listPileUI[nEndIndex]._holder.RemoveDragCardWithIndex(model.LengthEndPile);
		foreach (GameObject cardUI in listCard)
		{
			_listPileUI[model.StartIndex]._holder.AddCardWithAction(cardUI, TIME_MOVE_CARD, 0f);
		}
		if (model.EndPosition == UndoModel.Position.Foundation)
		{
			OptimizeDrawFoundation(model.EndIndex);
		}
	}
	/// <summary>
	/// Only the destination's last card returns to the source foundation; the source foundation,
	/// and a foundation destination, are then trimmed to their top two visible cards.
	/// </summary>
	private void UndoFromFoundationUI(UndoModel model)
	{
		//Get data UI
		int nEndIndex = 0;
		switch (model.EndPosition)
		{
			case UndoModel.Position.Foundation:
				nEndIndex = MAX_PILE + model.EndIndex;
				break;
			case UndoModel.Position.Pile:
				nEndIndex = model.EndIndex;
				break;
		}
		GameObject cardUI = _listPileUI[nEndIndex]._holder.GetLastCard();
		_listPileUI[nEndIndex]._holder.RemoveLastCard();
		_listPileUI[MAX_PILE + model.StartIndex]._holder.AddCardWithAction(cardUI, TIME_BLOCK_DECK, 0);
		OptimizeDrawFoundation(model.StartIndex);
		if (model.EndPosition == UndoModel.Position.Foundation)
		{
			OptimizeDrawFoundation(model.EndIndex);
		}
	}

	/// <summary>
	/// The card on the destination goes back to the pool, the waste view is rebuilt from the model,
	/// and its new top card is animated back from where the pooled card stood.
	/// </summary>
	private void UndoFromWasteUI(UndoModel model)
	{
		int nEndIndex = 0;
		switch (model.EndPosition)
		{
			case UndoModel.Position.Foundation:
				nEndIndex = MAX_PILE + model.EndIndex;
				break;
			case UndoModel.Position.Pile:
				nEndIndex = model.EndIndex;
				break;
		}

		GameObject cardUI = _listPileUI[nEndIndex]._holder.GetLastCard();
		Vector3 curMovePos = cardUI.transform.position;
		cardUI.transform.SetParent(_deckContainer.transform);
		_listPileUI[nEndIndex]._holder.RemoveLastCard();
		_listCardPool.Add(cardUI.GetComponent<CardScript>());

		CreateCardWaste();
		SetDataListWaste();
		_wasteUI.SetDefaultPosCard();
		_wasteUI.DisableLastCard();
		_wasteUI.UpdateDataLastCard(_solitaireController.RemindStack.GetLastCard(), isFaceUp: true);
		_wasteUI.MoveBackCardFromPile(curMovePos);
		if (model.EndPosition == UndoModel.Position.Foundation)
		{
			OptimizeDrawFoundation(model.EndIndex);
		}

	}
	/// <summary>
	/// Each active waste card flies to the deck and returns to the pool when its tween completes;
	/// meanwhile the waste view is rebuilt from the model with its top card face down.
	/// </summary>
	private void UndoFromStock(UndoModel model)
	{
		//Move all card
		List<GameObject> listCard = _wasteUI.GetListCardActive();
		for (int i = 0; i < listCard.Count; i++)
		{
			Transform card = listCard[i].transform;
			card.SetParent(_dragPanel.transform);
			card.DOMove(_deckPosition.position, TIME_MOVE_CARD)
				.OnComplete(() => CallBackMoveUndoFromStock(card));
		}
		// Same deck-visibility rule as LoadLastSave: with no moves yet, the deck is shown
		// regardless of the stack count.
		int nNumberCardOfDeck = _nMove == 0 ? 1 : _solitaireController.Stack.GetCount();
		CheckDeckVisible(nNumberCardOfDeck);
		CreateCardWaste();
		SetDataListWaste();
		_wasteUI.DisableLastCard();
		_wasteUI.UpdateDataLastCard(_solitaireController.RemindStack.GetLastCard(), isFaceUp: false);
		_wasteUI.MoveBackPrevousWaste(_nLeftNumber);

	}

	private void CallBackMoveUndoFromStock(Transform card)
	{
		card.SetParent(_deckContainer.transform);
		_listCardPool.Add(card.GetComponent<CardScript>());
	}
	/// <summary>
	/// Shows the input-blocking overlay for nTimeBlock seconds; it is started by name with the
	/// duration as its argument.
	/// </summary>
	private IEnumerator BlockUI(float nTimeBlock)
	{
		_blockUI.SetActive(true);
		yield return new WaitForSeconds(nTimeBlock);
		_blockUI.SetActive(false);
	}
	#endregion

	#region Save data
	private void OnApplicationQuit()
	{
		SaveGameBeforeDestroy();
		SaveStatisticBeforeDestroy();
	}
	/// <summary>
	/// Pausing saves both files. Resuming requests a new banner.
	/// </summary>
	private void OnApplicationPause(bool bIsPause)
	{
		if (bIsPause == true)
		{
			SaveGameBeforeDestroy();
			SaveStatisticBeforeDestroy();
		}
		else
		{
			_adsManager.RequestBanner();
		}
	}
	#endregion

	#region Effect win game
	/// <summary>
	/// Waits until the winning move has landed, then runs 13 rounds from card index 12 down to 0,
	/// 3.2 s apart. In each round every foundation re-activates the card below (hidden earlier by
	/// OptimizeDrawFoundation) and throws its current top card, with foundation j delayed by j *
	/// 0.2 s.
	/// </summary>
	private IEnumerator DelayToWin()
	{
		yield return new WaitForSeconds(TIME_MOVE_CARD + 0.15f);
		int i = 12;

		while (i >= 0)
		{
			for (int j = 0; j < MAX_FOUNDATION; j++)
			{
				if (i > 0)
				{
					GameObject previousCard = _listPileUI[MAX_PILE + j]._holder.GetCardWithIndex(i - 1);
					previousCard.SetActive(true);
				}

				GameObject go = _listPileUI[MAX_PILE + j]._holder.GetCardWithIndex(i);
				Transform card = go.transform;
				JumpCardWin(card, j * 0.2f, j);
			}
			yield return new WaitForSeconds(3.2f);
			i--;
		}
	}

	/// <summary>
	/// Moves the card by a random x in [nIndex*60, 200+nIndex*20) and down by [250, 450), the upper
	/// bounds excluded by the integer Random.Range. For nIndex 3 the x shift lies between 180 and
	/// 259. The throw takes 1.0 to 1.4 s; the card then turns edge-on, shows its back, turns flat
	/// and flies to the deck.
	/// </summary>
	private void JumpCardWin(Transform card, float nTimeDelay, int nIndex)
	{
		card.SetParent(_dragPanel.transform);
		card.transform.localScale = Vector2.one;
		Vector2 posStart = card.localPosition;
		Vector2 posEnd = new Vector2(posStart.x + UnityEngine.Random.Range(nIndex * 60, 200 + nIndex * 20), posStart.y - UnityEngine.Random.Range(250, 450));
		card.DOLocalMove(posEnd, 0.5f + UnityEngine.Random.Range(5, 10) / 10f).SetDelay(nTimeDelay)
			.OnComplete(() =>
			{
				card.DORotate(new Vector3(0, 90, 0), TIME_MOVE_CARD).SetDelay(0.5f)
				.OnComplete(() =>
				{
					card.GetComponent<CardScript>().CallbackFaceDown();
					card.DORotate(new Vector3(0, 0, 0), TIME_MOVE_CARD)
						.OnComplete(() =>
						{
							card.DOMove(_deckPosition.position, 0.5f + UnityEngine.Random.Range(8, 20) / 10f);
						});
				});
			});
	}
	#endregion

	#region GA
	/// <summary>
	/// Buckets seconds into one-minute ranges: 125 gives " 2 - 3 min". Anything 300 or more, and
	/// any negative value, falls to " over 5 min".
	/// </summary>
	private string ConvertTimeToLog(int nTime)
	{
		string strLog = string.Empty;
		if (nTime >= 0 && nTime < 60)
		{
			strLog = " 0 - 1 min";
		}
		else if (nTime >= 60 && nTime < 120)
		{
			strLog = " 1 - 2 min";
		}
		else if (nTime >= 120 && nTime < 180)
		{
			strLog = " 2 - 3 min";
		}
		else if (nTime >= 180 && nTime < 240)
		{
			strLog = " 3 - 4 min";
		}
		else if (nTime >= 240 && nTime < 300)
		{
			strLog = " 4 - 5 min";
		}
		else
		{
			strLog = " over 5 min";
		}
		return strLog;
	}

	/// <summary>
	/// nIndex is the 0-based foundation number. Only the top two cards stay active: with 5 cards,
	/// indices 3 and 4 are shown and 0 to 2 hidden.
	/// </summary>
	private void OptimizeDrawFoundation(int nIndex)
	{
		HolderCard holderFound = _listPileUI[nIndex + MAX_PILE]._holder;

		int nCount = holderFound.GetCount();
		for (int i = 0; i < nCount; i++)
		{
			var go = holderFound.GetCardWithIndex(i);

			bool bIsView = (i >= nCount - 2);
			go.SetActive(bIsView);
		}
	}
	#endregion
}
