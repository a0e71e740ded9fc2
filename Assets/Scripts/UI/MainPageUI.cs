/*
 * Opens the card bag when a main-page slot is clicked: slot 0 selects the main card and any other
 * slot a member. With a guide callback set, the bag opens with the extra true argument and the
 * callback runs afterwards.
 */
using UnityEngine;

public class MainPageSlot : MonoBehaviour
{
	public delegate void OnNewGuideClick();
	
	public int slot = 0;
		
	public int m_InstID = 0;
	
	public OnNewGuideClick m_OnNewGuideClick;
	
	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnClick()
	{
		CardBagUI.BagType type = CardBagUI.BagType.BT_SelectMainCard;
		if (slot != 0)
		{
			type = CardBagUI.BagType.BT_SelectMember;
		}
		if (m_OnNewGuideClick != null)
		{
			Globals.Instance.GUIListener.OnCardBagUIShow(type, true);
		}
		else 
		{
			Globals.Instance.GUIListener.OnCardBagUIShow(type);
		}
		
		if (m_OnNewGuideClick != null)
		{
			m_OnNewGuideClick();
		}
	}
}
