/*
 * Displays one card entry with a resist button. SetData clears the item, fills the labels and
 * icon, enables the button, and keeps the card values that OnResistBtnClick hands to the PvP
 * screen.
 */
using UnityEngine;
using PMProtocol;

public class BeachHeadItemKing : MonoBehaviour
{
	public UILabel LevelLabel;
	public UILabel NameLabel;
	public UILabel DescLabel;
	public GameObject IconSlot;
	int m_CardID;
	int m_CardLevel;
	string m_CardName = string.Empty;
	int m_Rank;
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	public void SetData(int cardID , int cardLvl , string name , int rank, string desc)
	{
		ClearData();

		LevelLabel.text = cardLvl.ToString();
		NameLabel.text = name;
		DescLabel.text = desc;
		
		CardData data = Globals.Instance.CardManager.GetCardData(cardID);
		if(data != null)
		{
			GameObject icon = Globals.Instance.IconManager.GetHeadIcon(data.m_CardIcon,data.m_StarLevel);
			if (icon != null)
			{
				// Named so that ClearData can find and remove it under IconSlot.
				icon.name = "icon";
				icon.transform.parent = IconSlot.transform;
				icon.transform.localPosition = new Vector3(0,0,0);
			}
		}
		EnableResistBtn(true);

		m_CardID = cardID;
		m_CardLevel = cardLvl;
		m_CardName = name;
		m_Rank = rank;
	}

	public void ClearData()
	{
		LevelLabel.text = string.Empty;
		NameLabel.text = string.Empty;
		DescLabel.text = string.Empty;

		Transform iconTran = IconSlot.transform.Find("icon");
		if (iconTran)
		{
			// Destroy is deferred until the end of the frame.
			Destroy(iconTran.gameObject);
		}
		EnableResistBtn(false);
	}

	void EnableResistBtn(bool isEnable)
	{
		// Does nothing if there is no direct child named ResistBtn or if that child has no
		// UIButton.
		Transform btnTran = this.transform.Find("ResistBtn");
		if (btnTran)
		{
			UIButton btn = btnTran.GetComponent<UIButton>();
			if (btn)
			{
				btn.isEnabled = isEnable;
			}
		}
	}
	
	public void OnResistBtnClick()
	{		
		Globals.Instance.GUIListener.OnPvpUIShow(m_CardID, m_CardLevel, m_CardName, m_Rank, -1, 0, 1);
	}
}
