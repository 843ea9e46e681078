/*
 * Grows the object to 1.2 times on x and y, then shrinks it back, each step taking 0.15 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ButtonEffect: MonoBehaviour
{
    private const float TIME_EFFECT = 0.15f;

    public void DoEffect()
    {
        Sequence s = DOTween.Sequence();
        s.Append(transform.DOScale(new Vector3(1.2f, 1.2f, 1.0f), TIME_EFFECT));
        s.Append(transform.DOScale(Vector3.one, TIME_EFFECT));
    }
}
