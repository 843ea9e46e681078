/*
 * Theme panel that reuses PanelScript's slide-in and close behaviour.
 */
using UnityEngine;

public class ThemePanel : PanelScript
{
    public void OnCardbackClick(int nId)
    {
    }

    public void OnBackgroundClick(int nID)
    {
    }
}
