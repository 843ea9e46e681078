/*
 * Win panel whose new-game button plays a click, broadcasts the new-game message, raises OnNewGame
 * if anything subscribed, then slides the panel closed.
 */
using UnityEngine;

public class WinPanel : PanelScript
{
    public delegate void NewGame();
    public event NewGame OnNewGame;

    public void OnNewGameClick()
    {
        SoundManager.GetInstance().PlayButtonClick();
        Messenger.Broadcast(Constant.Message.Msg_OnNewGameClick);

        if (OnNewGame != null)
        {
            OnNewGame();
        }

        OnClose();
    }
}
