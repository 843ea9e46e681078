/*
 * Plays the game's sound effects through one AudioSource. GetInstance finds the scene object named
 * SoundManager on first use and caches its component, so that object must exist. Awake loads four
 * clips from Resources. Each Play method does nothing while SoundOff is set; otherwise it swaps
 * the source's clip and plays it, which stops any sound already playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    bool _bSoundOff = false;
    public bool SoundOff
    {
        get { return _bSoundOff; }
        set { _bSoundOff = value; }
    }

    AudioSource _source;
    AudioClip _clipButtonClick;
    AudioClip _clipCardShiffle;
    AudioClip _clipCardPlace;
    AudioClip _clipCardSlide;

    #region Instance
    static SoundManager _instance = null;
    public static SoundManager GetInstance()
    {
        if (_instance == null)
        {
            GameObject obj = GameObject.Find("SoundManager");
            _instance = obj.GetComponent<SoundManager>();
        }
        return _instance;
    }
    #endregion

    // Use this for initialization
    void Awake()
    {
        // Needs an AudioSource on the same GameObject; all four clips share it.
        _source = GetComponent<AudioSource>();
        _clipButtonClick = Resources.Load<AudioClip>("Sound/click4");
        _clipCardShiffle = Resources.Load<AudioClip>("Sound/cardFan1");
        _clipCardPlace = Resources.Load<AudioClip>("Sound/cardPlace1");
        _clipCardSlide = Resources.Load<AudioClip>("Sound/cardSlide6");
    }

    public void PlayButtonClick()
    {
        if (_bSoundOff)
        {
            return;
        }
        _source.clip = _clipButtonClick;
        _source.Play();
    }

    public void PlayCardShuffle()
    {
        if (_bSoundOff)
        {
            return;
        }
        _source.clip = null;
        _source.clip = _clipCardShiffle;
        _source.Play();
    }

    public void PlayCardPlace()
    {
        if (_bSoundOff)
        {
            return;
        }
        _source.clip = null;
        _source.clip = _clipCardPlace;
        _source.Play();
    }

    public void PlayCardSlide()
    {
        if (_bSoundOff)
        {
            return;
        }
        _source.clip = null;
        _source.clip = _clipCardSlide;
        _source.Play();
    }
}
