/*
 * Toggles a check mark on click, tells AfterCheck subscribers the new state and plays the click
 * sound.
 */
using UnityEngine;

public class CheckBoxScript : MonoBehaviour
{
    public GameObject _checkImg;

    bool _bIsActive = false;

    public void OnClick()
    {
        _bIsActive = !_bIsActive;
        _checkImg.SetActive(_bIsActive);

        if (AfterCheck != null)
        {
            AfterCheck(_bIsActive);
        }
        SoundManager.GetInstance().PlayButtonClick();
    }

    /// <summary>
    /// Sets the state and image without raising AfterCheck or playing a sound.
    /// </summary>
    public void SetActive(bool bIsActive)
    {
        _bIsActive = bIsActive;
        _checkImg.SetActive(_bIsActive);
    }

    public delegate void Check(bool bIsActive);
    public event Check AfterCheck;
}
