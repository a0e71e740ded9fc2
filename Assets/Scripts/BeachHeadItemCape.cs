/*
 * Shows one held cape in a list item. SetData fills the card's level, name, description and head
 * icon, adds a cape sprite and switches from the battle view to the harvest view; ClearData
 * removes the sprite and switches back. The harvest button sends the income claim for the stored
 * instance id, and asks for confirmation first when the time is not yet over.
 */
using UnityEngine;

public class BeachHeadItemCape : MonoBehaviour
{
	public UIAtlas BeachHeadAtlas;

	public GameObject HaverstWnd;
	public GameObject BattleWnd;

	public GameObject IconSlot;
	public UILabel LevelLabel;
	public UILabel NameLabel;
	public UILabel DescLabel;

	private bool m_bEnd;
	private int m_InstID;

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	public void SetData(int instID , int cardID , int cardLvl , string name , string desc , bool bEnd)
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
				icon.transform.parent = IconSlot.transform;
				icon.transform.localPosition = new Vector3(0,0,0);
				UISprite sp = icon.GetComponent<UISprite>();
				if (sp != null)
				{
					sp.MakePixelPerfect();
				}
			}
		}
		
		// Named "cape" and added to this object, where ClearData searches for it.
		UISprite spCape = NGUITools.AddSprite(this.gameObject, BeachHeadAtlas, BeachHeadAtlas.spriteList[9].name);
		if (spCape != null)
		{
			spCape.name = "cape";
			spCape.MakePixelPerfect();
			spCape.transform.localPosition = new Vector3(-280,0,-1);
		}

		HaverstWnd.SetActiveRecursively(true);
		BattleWnd.SetActiveRecursively(false);

		m_InstID = instID;
		m_bEnd = bEnd;
	}

	public void ClearData()
	{
		HaverstWnd.SetActiveRecursively(false);
		BattleWnd.SetActiveRecursively(true);

		Transform capeTran = this.transform.Find("cape");
		if(capeTran)
		{
			// Removed at once rather than at the end of the frame, so the new "cape" sprite that
			// SetData adds right after is the only one found by that name.
			DestroyImmediate(capeTran.gameObject);
		}
	}
	
	public void OnHarvestBtnClick()
	{
		if (m_bEnd == false)
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.BeachHeadHasLeftTime);
			Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = delegate()
			{
				NetSender.Instance.SendHarvestCapeMineIncome(m_InstID);
			};
		}
		else
		{
			NetSender.Instance.SendHarvestCapeMineIncome(m_InstID);
		}
	}
	
	public void OnBattleBtnClick()
	{
		Actor main = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyBeachHead beachhead = main.m_property.m_BeachHeadPro;
		PlayerPropertyMain player = main.m_property.m_mainPro;

		// Targets are requested again only when they are more than 5 whole seconds old; the
		// conquer screen opens in either case.
		int refreshTime = (int)((player.CurTimeMillisecond - beachhead.m_TargetsInfo.m_TargetsCreateTime)/1000d);
		if(refreshTime > 5)
		{
			NetSender.Instance.SendBeachHeadGetTargets();
		}
		
		Globals.Instance.GUIListener.OnBeachHeadConquerShow();
	}
}
