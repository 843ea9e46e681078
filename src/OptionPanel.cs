/*
 * Options panel that loads saved player settings into its checkboxes and score-mode buttons, and
 * writes every change back to PlayerPrefs. Awake subscribes the checkbox handlers, then calls
 * UpdateData, so the controls show stored values before the player sees them. OnDestroy removes
 * the same handlers. Each change is stored first and then broadcast through Messenger, so other
 * screens such as UIController can react. Some changes are also logged to analytics. The
 * Vegas-only controls are shown or hidden whenever the score mode is read or changed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OptionPanel : PanelScript
{
    public CheckBoxScript _soundCheckbox;
    public CheckBoxScript _leftHandCheckbox;
    public CheckBoxScript _timeMoveCheckbox;
    public CheckBoxScript _draw3Checkbox;
    public CheckBoxScript _cumulativeCheckBox;

    public Transform _noneButton;
    public Transform _standardButton;
    public Transform _vegasButton;
    public Transform _highlight;

    #region Score ui
    public GameObject _titleCumulative;
    public GameObject _titleResetVegas;
    public GameObject _resetVegasButton;
    #endregion

    /// <summary>
    /// Switches the cumulative checkbox, its title, the reset title and the reset button together,
    /// so these Vegas-only controls always appear or vanish as one group.
    /// </summary>
    private void SetVegasObjectVisible(bool bIsVisible)
    {
        _cumulativeCheckBox.gameObject.SetActive(bIsVisible);
        _titleCumulative.SetActive(bIsVisible);
        _titleResetVegas.SetActive(bIsVisible);
        _resetVegasButton.SetActive(bIsVisible);
    }

    private void Awake()
    {
        _soundCheckbox.AfterCheck += AfterCheckSound;
        _leftHandCheckbox.AfterCheck += AfterCheckLeftHand;
        _timeMoveCheckbox.AfterCheck += AfterCheckTimeMove;
        _draw3Checkbox.AfterCheck += AfterCheckDraw3;
        _cumulativeCheckBox.AfterCheck += AfterCheckCumulative;

        UpdateData();
    }

    private void OnDestroy()
    {
        _soundCheckbox.AfterCheck -= AfterCheckSound;
        _leftHandCheckbox.AfterCheck -= AfterCheckLeftHand;
        _timeMoveCheckbox.AfterCheck -= AfterCheckTimeMove;
        _draw3Checkbox.AfterCheck -= AfterCheckDraw3;
        _cumulativeCheckBox.AfterCheck -= AfterCheckCumulative;
    }

    /// <summary>
    /// Reads every option from PlayerPrefs, where a missing key reads as 0, the same value the
    /// Standard button stores for the score type. Sound is kept as an "off" flag, so its checkbox
    /// shows the negation. The Vegas controls are visible only when the stored type is 1, which is
    /// the value OnScoreVegasClick writes.
    /// </summary>
    private void UpdateData()
    {
        int nIsSoundOff = PlayerPrefs.GetInt(Constant.Option.IsSoundOff);
        int nIsLeftHand = PlayerPrefs.GetInt(Constant.Option.IsLeftHand);
        int nIsDisplayTimeMove = PlayerPrefs.GetInt(Constant.Option.IsDisplayTimeMove);
        int nIsDraw3 = PlayerPrefs.GetInt(Constant.Option.IsDraw3);
        int nIsCumulative = PlayerPrefs.GetInt(Constant.Option.IsCumulative);
        int nType = PlayerPrefs.GetInt(Constant.Option.TypeScore);

        _soundCheckbox.SetActive(!Util.ConvetIntToBool(nIsSoundOff));
        _leftHandCheckbox.SetActive(Util.ConvetIntToBool(nIsLeftHand));
        _timeMoveCheckbox.SetActive(Util.ConvetIntToBool(nIsDisplayTimeMove));
        _draw3Checkbox.SetActive(Util.ConvetIntToBool(nIsDraw3));
        _cumulativeCheckBox.SetActive(Util.ConvetIntToBool(nIsCumulative));
        SetVegasObjectVisible(nType == (int)Constant.TypeScore.Vegas);
        SetHighlightButton((Constant.TypeScore)nType);
    }

    /// <summary>
    /// Moves the highlight to the world position of the chosen mode's button. A value matching none
    /// of the cases leaves vPos at zero, which puts the highlight at the world origin.
    /// </summary>
    private void SetHighlightButton(Constant.TypeScore eType)
    {
        Vector3 vPos = Vector3.zero;
        switch (eType)
        {
            case Constant.TypeScore.None:
                vPos = _noneButton.position;
                break;

            case Constant.TypeScore.Standard:
                vPos = _standardButton.position;
                break;

            case Constant.TypeScore.Vegas:
                vPos = _vegasButton.position;
                break;
        }

        _highlight.position = vPos;
    }

    #region Option Event 
    /// <summary>
    /// The checkbox means "sound on", so both the SoundManager flag and the stored value are the
    /// negation of bIsActive, which matches how UpdateData reads it back.
    /// </summary>
    private void AfterCheckSound(bool bIsActive)
    {
        SoundManager.GetInstance().SoundOff = !bIsActive;
        PlayerPrefs.SetInt(Constant.Option.IsSoundOff, Util.ConvertBoolToInt(!bIsActive));
    }

    /// <summary>
    /// UIController listens for this message and rearranges the deck, waste and foundation in its
    /// CheckLeftHand.
    /// </summary>
    private void AfterCheckLeftHand(bool bIsActive)
    {
        PlayerPrefs.SetInt(Constant.Option.IsLeftHand, Util.ConvertBoolToInt(bIsActive));
        Messenger.Broadcast<bool>(Constant.Message.Msg_OptionCheckLeftHand, bIsActive);

        GoogleAnalyticsV4.getInstance().LogEvent("Checkbox", "Left Hand - " + bIsActive, string.Empty, 0);
    }

    /// <summary>
    /// UIController listens for this message to show or hide its move and time texts together.
    /// </summary>
    private void AfterCheckTimeMove(bool bIsActive)
    {
        PlayerPrefs.SetInt(Constant.Option.IsDisplayTimeMove, Util.ConvertBoolToInt(bIsActive));
        Messenger.Broadcast<bool>(Constant.Message.Msg_OptionCheckTimeMove, bIsActive);
    }

    private void AfterCheckDraw3(bool bIsActive)
    {
        PlayerPrefs.SetInt(Constant.Option.IsDraw3, Util.ConvertBoolToInt(bIsActive));
        Messenger.Broadcast<bool>(Constant.Message.Msg_OptionCheckDraw3, bIsActive);

        GoogleAnalyticsV4.getInstance().LogEvent("Checkbox", "Draw 3 - " + bIsActive, string.Empty, 0);
    }

    private void AfterCheckCumulative(bool bIsActive)
    {
        PlayerPrefs.SetInt(Constant.Option.IsCumulative, Util.ConvertBoolToInt(bIsActive));
        Messenger.Broadcast<bool>(Constant.Message.Msg_OptionCheckCumulative, bIsActive);

        GoogleAnalyticsV4.getInstance().LogEvent("Checkbox", "Cumulative - " + bIsActive, string.Empty, 0);
    }

    /// <summary>
    /// All three score buttons follow one pattern: move the highlight, store the mode code (-1
    /// None, 0 Standard, 1 Vegas), broadcast the mode, then set the Vegas controls' visibility.
    /// UIController hides its score text for None, and its Start treats a stored -1 the same way.
    /// </summary>
    public void OnScoreNoneClick()
    {
        SetHighlightButton(Constant.TypeScore.None);
        PlayerPrefs.SetInt(Constant.Option.TypeScore, (int)Constant.TypeScore.None);
        Messenger.Broadcast<Constant.TypeScore>(Constant.Message.Msg_OptionButtonScore, Constant.TypeScore.None);

        SetVegasObjectVisible(false);
        SoundManager.GetInstance().PlayButtonClick();

        GoogleAnalyticsV4.getInstance().LogEvent("Button", "None Score", string.Empty, 0);
    }

    public void OnScoreStandardClick()
    {
        SetHighlightButton(Constant.TypeScore.Standard);
        PlayerPrefs.SetInt(Constant.Option.TypeScore, (int)Constant.TypeScore.Standard);
        Messenger.Broadcast<Constant.TypeScore>(Constant.Message.Msg_OptionButtonScore, Constant.TypeScore.Standard);

        SetVegasObjectVisible(false);
        SoundManager.GetInstance().PlayButtonClick();

        GoogleAnalyticsV4.getInstance().LogEvent("Button", "Standard Score", string.Empty, 0);
    }

    public void OnScoreVegasClick()
    {
        SetHighlightButton(Constant.TypeScore.Vegas);
        PlayerPrefs.SetInt(Constant.Option.TypeScore, (int)Constant.TypeScore.Vegas);
        Messenger.Broadcast<Constant.TypeScore>(Constant.Message.Msg_OptionButtonScore, Constant.TypeScore.Vegas); ;

        SetVegasObjectVisible(true);
        SoundManager.GetInstance().PlayButtonClick();

        GoogleAnalyticsV4.getInstance().LogEvent("Button", "Vegas Score", string.Empty, 0);
    }

    /// <summary>
    /// Only broadcasts the reset request; this panel holds no Vegas score itself and changes no
    /// stored option.
    /// </summary>
    public void OnResetVegasClick()
    {
        Messenger.Broadcast(Constant.Message.Msg_OptionResetVegas);

        SoundManager.GetInstance().PlayButtonClick();
        GoogleAnalyticsV4.getInstance().LogEvent("Button", "Reset Vegas Score", string.Empty, 0);
    }
    #endregion
}
