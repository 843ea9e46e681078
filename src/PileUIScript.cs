using UnityEngine;
using UnityEngine.UI;

public class PileUIScript : MonoBehaviour {
	private const int DELTA_X       = 25;
	public HolderCard _holder;
	public int _index;

	public bool CheckCard(GameObject card){
		Vector2 posCard = transform.parent.InverseTransformPoint(card.transform.position);	//Tính tọa độ của card so với hệ cục bộ (Điểm gốc Pivolt - Holder)
		Vector2 posLocalHolder = transform.GetComponent<RectTransform>().localPosition; // pivot
		Vector2 holderSize = _holder.GetComponent<RectTransform>().sizeDelta;
		Vector2 cardSize = card.GetComponent<RectTransform>().sizeDelta;

		float nDeltaY = (holderSize.y - cardSize.y) / 2;
		if(posLocalHolder.x - posCard.x > (cardSize.x / 2) + (holderSize.x / 2 - DELTA_X) ||//Check Hoành độ
			posCard.x - posLocalHolder.x > (cardSize.x / 2) + (holderSize.x / 2 - DELTA_X) || //Check Hoành độ
			posLocalHolder.y - nDeltaY - posCard.y > (cardSize.y / 2) + (holderSize.y / 2) || // nDeltaY là do card được đẩy lên trên một chút chứ không nằm hoàn toàn trong collider
			posCard.y - (posLocalHolder.y - nDeltaY) > (cardSize.y / 2) + (holderSize.y / 2)   //Check Tung độ
		)//Neu khong nam trong pham vi co the tha vao card
			return false;
		return true;
	}
}
