/*
 * When clicked, opens the single-card view for the card ID and level set on this slot, in PvP mode
 * and without the get-card button.
 */
using UnityEngine;

public class PvPGetPaySlotInfo : MonoBehaviour {
	public int m_CardID = -1;
	public int m_CardLvl = 0;
	public delegate void OnGetPayClick();
	public OnGetPayClick m_OnGetPayClick = null;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick() {
		// -1 means no card is set, and the click then does nothing.
		if (m_CardID != -1) {
			Globals.Instance.GUIListener.OnSingleCardUIShow(true);
			Globals.Instance.GUIListener.singleCardUI.Init(m_CardID, m_CardLvl);
			Globals.Instance.GUIListener.singleCardUI.m_ShowCardType = SingleCardUI.ShowCardType.SCT_PvP;
			Globals.Instance.GUIListener.singleCardUI.HideGetCardBtn();

			Transform card = transform.Find("CardIcon");
			if (card) {
				// DestroyImmediate removes the CardIcon child within this call rather than at the
				// end of the frame.
				DestroyImmediate (card.gameObject);
			}
			
			return;
		}
	}
	

}
