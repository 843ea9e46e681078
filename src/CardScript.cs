/*
 * Drives one playing card's UI: it renders rank, suit and face images from a CardModel, animates
 * flips and shakes with DOTween, and turns touch events from the ProcessTouchCard on _cardBG into
 * Messenger broadcasts. UpdateData fills the model and redraws, and SetStateCard decides whether
 * the back or the face is visible; FaceUp and FaceDown call it midway through their flips.
 * Dragging itself is handled elsewhere: this card only broadcasts itself or the pointer position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;


    public class CardScript : MonoBehaviour
    {
        public GameObject _cardBG;
        public Image _cardBack;
        public Text _number;
        public Image _smallIcon;
        public Image _bigIcon;

        private const float TIME_SCALE = 0.18f;

        /// <summary>
        /// Created here so UpdateData always has an object to fill, and IsFaceUp and the flip
        /// methods read its state.
        /// </summary>
        CardModel _cardModel = new CardModel();

        void Start() {
            // Subscribes to the five touch events; OnDestroy removes the same handlers so a
            // destroyed card stops receiving them.
            _cardBG.GetComponent<ProcessTouchCard>().OnBeginDragCard += OnBeginDrag;
            _cardBG.GetComponent<ProcessTouchCard>().OnDragCard += OnDrag;
            _cardBG.GetComponent<ProcessTouchCard>().OnEndDragCard += OnEndDrag;
            _cardBG.GetComponent<ProcessTouchCard>().OnPointerClickCard += OnPointerClick;
            _cardBG.GetComponent<ProcessTouchCard>().OnPointerDownCard += OnPointerDown;
        }

        void OnDestroy() {
            _cardBG.GetComponent<ProcessTouchCard>().OnBeginDragCard -= OnBeginDrag;
            _cardBG.GetComponent<ProcessTouchCard>().OnDragCard -= OnDrag;
            _cardBG.GetComponent<ProcessTouchCard>().OnEndDragCard -= OnEndDrag;
            _cardBG.GetComponent<ProcessTouchCard>().OnPointerClickCard -= OnPointerClick;
            _cardBG.GetComponent<ProcessTouchCard>().OnPointerDownCard -= OnPointerDown;
        }

        #region function
        private void UpdateUI(bool bUpdateCardBack)
        {
            string sBigIcon = string.Empty;
            string sSmallIcon = string.Empty;
            // Defaults for number cards; the Jack, Queen and King cases replace them with a larger
            // scale and lower position.
            Vector3 v3ScaleBig = new Vector3(0.6f, 0.6f, 1.0f);
            Vector3 v3PosBig = new Vector3(0, -18, 0);

            // The suit picks both icons first, then a face card replaces only the big icon.
            // Example: Queen of Hearts ends with small icon Heart, big icon Q_Red, scale 0.85 and
            // y -23.
            switch (_cardModel.CardSuit)
            {
                case CardModel.Suit.Club:
                    sBigIcon = sSmallIcon = Resource.Img_SuitClub;
                    break;
                case CardModel.Suit.Diamond:
                    sBigIcon = sSmallIcon = Resource.Img_SuitDiamond;
                    break;
                case CardModel.Suit.Heart:
                    sBigIcon = sSmallIcon = Resource.Img_SuitHeart;
                    break;
                case CardModel.Suit.Spade:
                    sBigIcon = sSmallIcon = Resource.Img_SuitSpade;
                    break;
                default:
                    break;
            }

            switch (_cardModel.CardRank)
            {
                case CardModel.Rank.Jack:
                    sBigIcon = _cardModel.IsRed ? Resource.Img_JRed : Resource.Img_JBlack;
                    v3ScaleBig = new Vector3(0.85f, 0.85f, 1.0f);
                    v3PosBig = new Vector3(0, -23, 0);
                    break;
                case CardModel.Rank.Queen:
                    sBigIcon = _cardModel.IsRed ? Resource.Img_QRed : Resource.Img_QBlack;
                    v3ScaleBig = new Vector3(0.85f, 0.85f, 1.0f);
                    v3PosBig = new Vector3(0, -23, 0);
                    break;
                case CardModel.Rank.King:
                    sBigIcon = _cardModel.IsRed ? Resource.Img_KRed : Resource.Img_KBlack;
                    v3ScaleBig = new Vector3(0.85f, 0.85f, 1.0f);
                    v3PosBig = new Vector3(0, -23, 0);
                    break;
                default:
                    break;
            }

            // ResourceManager.LoadResource must already have run: an unknown key makes GetTexture
            // return null, and reading width on it then throws.
            Texture2D tBigIcon = ResourceManager.GetTexture(sBigIcon);
            Sprite sprBigIcon = Sprite.Create(tBigIcon, new Rect(0, 0, tBigIcon.width, tBigIcon.height), new Vector2(0.5f, 0.5f));
            _bigIcon.sprite = sprBigIcon;

            _bigIcon.transform.localScale = v3ScaleBig;
            _bigIcon.transform.localPosition = v3PosBig;

            _bigIcon.SetNativeSize();

            Texture2D tSmallIcon = ResourceManager.GetTexture(sSmallIcon);
            Sprite sprSmallIcon = Sprite.Create(tSmallIcon, new Rect(0, 0, tSmallIcon.width, tSmallIcon.height), new Vector2(0.5f, 0.5f));
            _smallIcon.sprite = sprSmallIcon;

            _smallIcon.SetNativeSize();

            _number.text = ConvertRankToString();

            // The first colour is used for red cards and the second for black ones.
            _number.color = _cardModel.IsRed ? new Color(0.93333334f, 0.15686275f, 0.2f) : new Color(0.1882353f, 0.1882353f, 0.19215687f);

            // The background is turned on for every redraw; SetStateCard below hides it again for
            // a face-down card.
            _cardBG.SetActive(true);

            // With false, the back, number and icons keep their current visibility; only the
            // background is forced on above.
            if (bUpdateCardBack)
            {
                SetStateCard(!_cardModel.IsFaceUp);
            }
        }

        #endregion

        #region public
        public bool IsFaceUp()
        {
            return _cardModel.IsFaceUp;
        }

        private string ConvertRankToString()
        {
            string sRank = string.Empty;

            switch (_cardModel.CardRank)
            {
                case CardModel.Rank.A:
                    sRank = "A";
                    break;
                case CardModel.Rank.Two:
                    sRank = "2";
                    break;
                case CardModel.Rank.Three:
                    sRank = "3";
                    break;
                case CardModel.Rank.Four:
                    sRank = "4";
                    break;
                case CardModel.Rank.Five:
                    sRank = "5";
                    break;
                case CardModel.Rank.Six:
                    sRank = "6";
                    break;
                case CardModel.Rank.Seven:
                    sRank = "7";
                    break;
                case CardModel.Rank.Eight:
                    sRank = "8";
                    break;
                case CardModel.Rank.Nine:
                    sRank = "9";
                    break;
                case CardModel.Rank.Ten:
                    sRank = "10";
                    break;
                case CardModel.Rank.Jack:
                    sRank = "J";
                    break;
                case CardModel.Rank.Queen:
                    sRank = "Q";
                    break;
                case CardModel.Rank.King:
                    sRank = "K";
                    break;
                default:
                    break;
            }

            return sRank;
        }

        //DRAG + CLICK

        private void OnBeginDrag(PointerEventData data)
        {
            Messenger.Broadcast<GameObject>(Constant.Message.Msg_OnBeginDragCard, this.gameObject);
        }

        private void OnDrag(PointerEventData data)
        {
            Messenger.Broadcast<Vector2>(Constant.Message.Msg_OnDrag, data.position);
        }

        private void OnEndDrag(PointerEventData data)
        {
            Messenger.Broadcast(Constant.Message.Msg_OnEndDragCard);
        }

        /// <summary>
        /// Pressing the card asks listeners for the cards that can be dragged with it, before any
        /// drag begins.
        /// </summary>
        private void OnPointerDown(PointerEventData eventData)
        {
            Messenger.Broadcast<GameObject>(Constant.Message.Msg_GetDragableList, this.gameObject);
        }

        /// <summary>
        /// Only a click whose clickCount is exactly 1 is broadcast, under the double-click message
        /// name; other counts send nothing.
        /// </summary>
        private void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.clickCount == 1)
            {
                Messenger.Broadcast<GameObject>(Constant.Message.Msg_OnDoubleClickCard, this.gameObject);
            }
        }

        public void UpdateData(CardModel card, bool bUpdateCardBack = true)
        {
            _cardModel.UpdateData(card);
            UpdateUI(bUpdateCardBack);
        }

        /// <summary>
        /// Animates only when the model already says face up; the flag itself is not changed here,
        /// unlike CallbackFaceDown.
        /// </summary>
        public void FaceUp()
        {
            if (!_cardModel.IsFaceUp)
            {
                return;
            }

            // Shows the back first so the card turns from back to face.
            _cardBack.gameObject.SetActive(true);

            // Three sequences run at once. Rotating to 90 degrees on Y puts the card edge-on,
            // CallbackFaceUp swaps to the face at that moment, and rotating back reveals it;
            // rotation and lift take 0.36 s, the scale pulse 0.41 s.
            Sequence sqFaceUp = DOTween.Sequence();
            sqFaceUp.Append(transform.DORotate(new Vector3(0, 90, 0), TIME_SCALE));
            sqFaceUp.AppendCallback(CallbackFaceUp);
            sqFaceUp.Append(transform.DORotate(new Vector3(0, 0, 0), TIME_SCALE));

            Sequence sqScale = DOTween.Sequence();
            sqScale.Append(transform.DOScale(new Vector3(1.4f, 1.2f, 0), TIME_SCALE));
            sqScale.Append(transform.DOScale(new Vector3(1, 1, 0), TIME_SCALE + 0.05f));

            Sequence sqMove = DOTween.Sequence();
            // The start position is captured now, so the card lifts 20 units and returns to where
            // it was when the flip began.
            Vector3 v3 = transform.localPosition;
            sqMove.Append(transform.DOLocalMoveY(v3.y + 20, TIME_SCALE));
            sqMove.Append(transform.DOLocalMoveY(v3.y, TIME_SCALE));
        }

        public void CallbackFaceUp()
        {
            SetStateCard(false);
        }

        public void FaceDown()
        {
            // Same flip as FaceUp but without the face-up check, and the return rotation waits 0.1
            // s, so this sequence lasts about 0.46 s.
            Sequence sqFaceDown = DOTween.Sequence();
            sqFaceDown.Append(transform.DORotate(new Vector3(0, 90, 0), TIME_SCALE));
            sqFaceDown.AppendCallback(CallbackFaceDown);
            sqFaceDown.Append(transform.DORotate(new Vector3(0, 0, 0), TIME_SCALE).SetDelay(0.1f));

            Sequence sqScale = DOTween.Sequence();
            sqScale.Append(transform.DOScale(new Vector3(1.4f, 1.2f, 0), TIME_SCALE));
            sqScale.Append(transform.DOScale(new Vector3(1, 1, 0), TIME_SCALE + 0.05f));

            Sequence sqMove = DOTween.Sequence();
            Vector3 v3 = transform.localPosition;
            sqMove.Append(transform.DOLocalMoveY(v3.y + 20, TIME_SCALE));
            sqMove.Append(transform.DOLocalMoveY(v3.y, TIME_SCALE));
        }

        public void Shake()
        {
            // Half-second shake of strength 5 and vibrato 40 with full randomness, fading out and
            // not snapping to whole values.
            transform.DOShakePosition(0.5f, 5, 40, 180, false, true);
        }

        /// <summary>
        /// true shows only the back; false shows the background, number and both icons and hides
        /// the back.
        /// </summary>
        private void SetStateCard(bool bIsFaceDown)
        {
            _cardBack.gameObject.SetActive(bIsFaceDown);
            _number.gameObject.SetActive(!bIsFaceDown);
            _smallIcon.gameObject.SetActive(!bIsFaceDown);
            _bigIcon.gameObject.SetActive(!bIsFaceDown);

            _cardBG.SetActive(!bIsFaceDown);
        }

        public void CallbackFaceDown()
        {
            // Clears the model flag at the flip's midpoint, so IsFaceUp reports false from then
            // on.
            _cardModel.IsFaceUp = false;
            SetStateCard(true);
        }

        //COUNT

        private IEnumerator DeltaTimeCount()
        {
            yield return new WaitForSeconds(0.2f);
        }
        #endregion
    }
