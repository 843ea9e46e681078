/*
 * Main game screen controller that keeps the move, time and score texts in step with game messages
 * and option changes. Start subscribes to Messenger, applies the saved time/move display, score
 * mode and left-hand layout, and records the bottom panel's starting position. Its buttons open
 * the option, theme and game panels or broadcast hint and undo requests, each playing a click
 * sound. It also lays out the deck, waste and foundation for left- or right-handed play and slides
 * the bottom panel up and down.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public Text _scoreText;
    public Text _moveText;
    public Text _timeText;

    public OptionPanel _optionPanel;
    public ThemePanel _themePanel;
    public GamePanel _gamePanel;

    public GameObject _leftAnchor;
    public GameObject _rightAnchor;

    public GameObject _deckButton;
    public GameObject _emptyDeckButton;
    public GameObject _panelFoundation;
    public GameObject _panelWaste;

    public Transform _upDownButton;

    public Transform _botPanel;

    public GameObject _ads;

    private bool _bIsUpBotPanel = true;
    private Vector3 _defaultPosBotPanel = Vector3.zero;

    #region Unity Event
    private void Start()
    {
        Messenger.AddListener<int>(Constant.Message.Msg_IncreaseMove, DisplayMove);
        Messenger.AddListener<int>(Constant.Message.Msg_IncreaseTime, DisplayTime);
        Messenger.AddListener<int>(Constant.Message.Msg_NotifyScoreStandard, DisplayScoreStandard);
        Messenger.AddListener<int>(Constant.Message.Msg_NotifyScoreVegas, DisplayScoreVegas);
        Messenger.AddListener<bool>(Constant.Message.Msg_OptionCheckTimeMove, CheckTimeMove);
        Messenger.AddListener<bool>(Constant.Message.Msg_OptionCheckLeftHand, CheckLeftHand);
        Messenger.AddListener<Constant.TypeScore>(Constant.Message.Msg_OptionButtonScore, CheckScore);
        Messenger.AddListener(Constant.Message.Msg_AdsLoaded, AdsLoaded);
        Messenger.AddListener(Constant.Message.Msg_AdsFailedToLoad, AdsFailedToLoad);

        // Move and time share one option, so both texts follow the same stored flag.
        int nIsDisplayTimeMove = PlayerPrefs.GetInt(Constant.Option.IsDisplayTimeMove);
        _moveText.gameObject.SetActive(Util.ConvetIntToBool(nIsDisplayTimeMove));
        _timeText.gameObject.SetActive(Util.ConvetIntToBool(nIsDisplayTimeMove));

        // -1 is what the None score button writes; any other value, including a missing key read
        // as 0, shows the score text.
        int nType = PlayerPrefs.GetInt(Constant.Option.TypeScore);
        _scoreText.gameObject.SetActive(nType != (int)Constant.TypeScore.None);

        // Captured before any toggle moves the panel, so OnUpDownClick can return to this height.
        _defaultPosBotPanel = _botPanel.GetComponent<RectTransform>().localPosition;

        // Applies the saved hand setting through the same handler the option message uses, so
        // start-up and live changes produce the same layout.
        CheckLeftHand(Util.ConvetIntToBool(PlayerPrefs.GetInt(Constant.Option.IsLeftHand)));
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener<int>(Constant.Message.Msg_IncreaseMove, DisplayMove);
        Messenger.RemoveListener<int>(Constant.Message.Msg_IncreaseTime, DisplayTime);
        Messenger.RemoveListener<int>(Constant.Message.Msg_NotifyScoreStandard, DisplayScoreStandard);
        Messenger.RemoveListener<int>(Constant.Message.Msg_NotifyScoreVegas, DisplayScoreVegas);
        Messenger.RemoveListener<bool>(Constant.Message.Msg_OptionCheckTimeMove, CheckTimeMove);
        Messenger.RemoveListener<bool>(Constant.Message.Msg_OptionCheckLeftHand, CheckLeftHand);
        Messenger.RemoveListener<Constant.TypeScore>(Constant.Message.Msg_OptionButtonScore, CheckScore);
        Messenger.RemoveListener(Constant.Message.Msg_AdsLoaded, AdsLoaded);
        Messenger.RemoveListener(Constant.Message.Msg_AdsFailedToLoad, AdsFailedToLoad);
    }
    #endregion


    #region Notify Event
    private void CheckTimeMove(bool bIsActive)
    {
        _moveText.gameObject.SetActive(bIsActive);
        _timeText.gameObject.SetActive(bIsActive);
    }

    /// <summary>
    /// Reparents the deck, waste and foundation to the left or right anchor and offsets each by
    /// half its width so that its edge meets the anchor. Sizes are read first, before any
    /// reparenting. Example, left-handed, with deck width 200 and waste width 300: the deck sits at
    /// x 100 and the waste at 200 + 150 + 20 = 370, leaving a 20 gap between them. The right-handed
    /// branch mirrors these positions with negative x.
    /// </summary>
    private void CheckLeftHand(bool bIsActive)
    {
        Vector2 vDeckSize = _deckButton.GetComponent<RectTransform>().sizeDelta;
        Vector2 vFoundationSize = _panelFoundation.GetComponent<RectTransform>().sizeDelta;
        Vector2 vWasteSize = _panelWaste.GetComponent<RectTransform>().sizeDelta;

        if (bIsActive)
        {
            _deckButton.transform.SetParent(_leftAnchor.transform);
            _deckButton.GetComponent<RectTransform>().localPosition = new Vector2(vDeckSize.x / 2, 0f);

            _panelFoundation.transform.SetParent(_rightAnchor.transform);
            _panelFoundation.GetComponent<RectTransform>().localPosition = new Vector2(-vFoundationSize.x / 2, 0f);

            _panelWaste.transform.SetParent(_leftAnchor.transform);
            _panelWaste.GetComponent<RectTransform>().localPosition = new Vector2(vDeckSize.x + vWasteSize.x / 2 + 20f, 0);
        }
        else
        {
            _deckButton.transform.SetParent(_rightAnchor.transform);
            _deckButton.GetComponent<RectTransform>().localPosition = new Vector2(-vDeckSize.x / 2, 0f);

            _panelFoundation.transform.SetParent(_leftAnchor.transform);
            _panelFoundation.GetComponent<RectTransform>().localPosition = new Vector2(vFoundationSize.x / 2, 0f);

            _panelWaste.transform.SetParent(_rightAnchor.transform);
            _panelWaste.GetComponent<RectTransform>().localPosition = new Vector2(-vDeckSize.x - vWasteSize.x / 2 - 20f, 0);
        }

        // Set after the deck's new local position, so the empty-deck button lands on the deck's
        // final world position.
        _emptyDeckButton.transform.position = _deckButton.transform.position;
    }

    /// <summary>
    /// Only changes visibility; the text itself comes from the score notify messages.
    /// </summary>
    private void CheckScore(Constant.TypeScore eType)
    {
        _scoreText.gameObject.SetActive(eType != Constant.TypeScore.None);
    }
    #endregion

    #region Button Touch

    public void OnOptionClick()
    {
        _optionPanel.Show();
        SoundManager.GetInstance().PlayButtonClick();

        GoogleAnalyticsV4.getInstance().LogEvent("Button", "Option Click", string.Empty, 0);
    }

    public void OnThemeClick()
    {
        _themePanel.Show();

        SoundManager.GetInstance().PlayButtonClick();
    }

    public void OnGameClick()
    {
        _gamePanel.Show();
        SoundManager.GetInstance().PlayButtonClick();
        GoogleAnalyticsV4.getInstance().LogEvent("Button", "Menu Click", string.Empty, 0);
    }

    public void OnHintClick()
    {
        Messenger.Broadcast(Constant.Message.Msg_OnHintClick);
        SoundManager.GetInstance().PlayButtonClick();
        GoogleAnalyticsV4.getInstance().LogEvent("Button", "Hint Click", string.Empty, 0);
    }

    public void OnUndoClick()
    {
        Messenger.Broadcast(Constant.Message.Msg_OnUndoClick);
        SoundManager.GetInstance().PlayButtonClick();
        GoogleAnalyticsV4.getInstance().LogEvent("Button", "Undo Click", string.Empty, 0);
    }
    #endregion

    #region Display 
    private void DisplayMove(int nMove)
    {
        _moveText.text = "Move: " + nMove.ToString();
    }

    private void DisplayTime(int nTime)
    {
        _timeText.text = "Time: " + Util.ConvertToTime(nTime);
    }

    /// <summary>
    /// Standard mode shows a labelled count, so 120 becomes "Score: 120".
    /// </summary>
    private void DisplayScoreStandard(int nScore)
    {
        _scoreText.text = "Score: " + nScore.ToString();
    }

    /// <summary>
    /// Vegas shows money, so -52 becomes "$-52". Both modes write the same text, so the last
    /// message received wins.
    /// </summary>
    private void DisplayScoreVegas(int nScore)
    {
        _scoreText.text = "$" + nScore.ToString();
    }
    #endregion

    #region Display Button
    /// <summary>
    /// Flips the flag, then tweens over 0.3 seconds. The flag starts true, so the first press turns
    /// the button 180 degrees and lowers the panel 140 below wherever it currently is. The next press
    /// rotates the button back and returns the panel to its recorded start height.
    /// </summary>
    public void OnUpDownClick()
    {
        _bIsUpBotPanel = !_bIsUpBotPanel;

        if (_bIsUpBotPanel)
        {
            _upDownButton.DORotate(Vector3.zero, 0.3f);
            _botPanel.DOLocalMoveY(_defaultPosBotPanel.y, 0.3f);
        }
        else
        {
            _upDownButton.DORotate(new Vector3(0, 0, 180), 0.3f);
            _botPanel.DOLocalMoveY(_botPanel.transform.localPosition.y - 140f, 0.3f);
        }
    }
    #endregion

    #region HideShow 
    public void HideBotUI()
    {
        _botPanel.gameObject.SetActive(false);
    }

    public void ShowBotUI()
    {
        _botPanel.gameObject.SetActive(true);
    }
    #endregion

    #region AdsEvent
    /// <summary>
    /// The _ads object is hidden when an ad loads and shown when loading fails.
    /// </summary>
    private void AdsLoaded()
    {
        _ads.SetActive(false);
    }

    private void AdsFailedToLoad()
    {
        _ads.SetActive(true);
    }
    #endregion
}
