/*
 * Stacks cards vertically inside a panel, offsetting each by DELTA_Y and growing the panel's
 * height to fit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

    public class DragPanel : MonoBehaviour
    {
        const int DELTA_Y = 40;

        List<GameObject> _listCard = new List<GameObject>();
        Vector2 _originalSize = Vector2.zero;

        public List<GameObject> ListCard { get { return _listCard; } }

        public void Awake()
        {
            // The Awake size is the base to which AddCard adds one DELTA_Y per extra card.
            _originalSize = GetComponent<RectTransform>().sizeDelta;
        }

        private void ResetSize()
        {
            GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        }

        public void AddCard(GameObject card, bool bCalculateSize = true)
        {
            _listCard.Add(card);

            card.transform.SetParent(this.transform);

            // Zero-based index of the new card. Example: the third card gets index 2, sits at y
            // -80, and the panel becomes the original height plus 80.
            int nCount = _listCard.Count - 1;

            card.GetComponent<RectTransform>().localPosition = new Vector2(0, nCount * -DELTA_Y);
            card.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, nCount * -DELTA_Y);

            if (bCalculateSize)
            {
                GetComponent<RectTransform>().sizeDelta = new Vector2(_originalSize.x, _originalSize.y + nCount * DELTA_Y);
            }
        }

        /// <summary>
        /// Resets the size to zero rather than the Awake size; the card objects stay parented here
        /// until moved.
        /// </summary>
        public void Clear()
        {
            _listCard.Clear();
            ResetSize();
        }
    }
