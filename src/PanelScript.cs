/*
 * Base for sliding panels. Show enables the touch layer and slides the panel up from local y -1400
 * to its first-recorded resting height over half a second. OnClose slides it back down and
 * disables the touch layer only once that tween completes.
 */
using UnityEngine;
using DG.Tweening;

public class PanelScript : MonoBehaviour
{
    private const float TIME_MOVE = 0.5f;
    private const int HIDE_POSY = -1400;

    public GameObject _layerTouch;

    private Vector3 _defaultPos = Vector3.zero;
    private bool _bFirstShow = true;

    public void OnClose()
    {
        transform.DOLocalMoveY(HIDE_POSY, TIME_MOVE).OnComplete(CallbackClose);
    }

    public void OnButtonClose()
    {
        OnClose();

        SoundManager.GetInstance().PlayButtonClick();
    }

    private void CallbackClose()
    {
        _layerTouch.SetActive(false);
    }

    public virtual void Show()
    {
        // The resting position is captured once, before the first slide moves the panel
        // off-screen, and later calls reuse it.
        if (_bFirstShow)
        {
            _bFirstShow = false;
            _defaultPos = transform.position;
        }
        _layerTouch.SetActive(true);

        GetComponent<RectTransform>().localPosition = new Vector3(0, HIDE_POSY, 0);
        transform.DOMoveY(_defaultPos.y, TIME_MOVE);
    }
}
