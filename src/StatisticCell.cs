/*
 * One labelled statistic row: Awake sets the title from the inspector string, clears the value and
 * shows the highlight if flagged; SetContent supplies values later.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticCell : MonoBehaviour
{
    public Text _titleText;
    public Text _contentText;

    public GameObject _highlightImg;
    public bool _highlighted;

    public string _title;

    void Awake()
    {
        _titleText.text = _title;
        _contentText.text = string.Empty;

        _highlightImg.SetActive(_highlighted);
    }

    public void SetContent(string sContent)
    {
        _contentText.text = sContent;
    }
}
