/*
 * Fills the beach-head main page. Init writes each of six slot labels as a text plus an
 * assigned-versus-allowed count, and puts either the best assigned card's head icon or a blinking
 * empty marker into the slot. OnHeadIconShow picks that card by a per-building score computed from
 * the main player's cards, and DoSpriteTwinkle runs the blink. The two PvP buttons share a level
 * gate read from other data, then either send a refresh request or open the PvP screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PMProtocol;

public class BeachHeadMainUI : CommonUI
{
	/// <summary>
	/// Init uses the first two entries, so the list needs at least two.
	/// </summary>
	public List<ImageButtonController> m_BtnGroup = new List<ImageButtonController>();

	public GameObject[] m_Slots;
	public UIAtlas MainPageAtlas;
	public BeachHeadMainUI ()
	{
		
	}
	
	// Use this for initialization
	void Start ()
	{
		transform.localScale = new Vector3(Globals.Instance.WidthScale,1,1);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void Init()
	{
		m_BtnGroup[0].isPressed = false;
		m_BtnGroup[1].isPressed = true;

		LangManager lang = Globals.Instance.LangManager;
		LevelManager lm = Globals.Instance.LevelManager;
		
		Actor main = Globals.Instance.PlayerManager.GetMainPlayer();
		
		PlayerPropertyBeachHead beachhead = main.m_property.m_BeachHeadPro;
		PlayerPropertyMain player = main.m_property.m_mainPro;

		// The six slots are fixed in this order: mine, ordnance, cape, barrack, council and wall
		// (the training list). Each needs a child named "Desc" with a UILabel.
		int count = beachhead.m_Mines.Count;
		// Level data is indexed from zero (level 1 reads entry 0) and supplies every slot's
		// maximum without a null check.
		LevelData data = lm.GetLevelData(player.m_level - 1);

		// Mine
		Transform descTran = m_Slots[0].transform.Find("Desc");
		UILabel lblDesc = descTran.GetComponent<UILabel>();
		// For example, 2 mines with 4 allowed gives the text followed by "2/4".
		lblDesc.text = lang.GetString(92) + count + "/" + data.mineSlotNum;
		if(count > 0)
		{
			OnHeadIconShow(0 , BeachHeadBuildUI.BuildType.BT_Mine);
		}
		else
		{
			//Show empty slot
			UISprite sp = NGUITools.AddSprite(m_Slots[0],MainPageAtlas,MainPageAtlas.spriteList[10].name);
			if (sp)
			{
				sp.MakePixelPerfect();
				sp.transform.localPosition = new Vector3(15,-15,-1);
				// The empty marker blinks on this component's coroutine until that coroutine
				// stops.
				StartCoroutine(DoSpriteTwinkle(sp.gameObject));
			}
		}
		
		// Ordnance
		count = beachhead.m_Ordnance.Count;
		descTran = m_Slots[1].transform.Find("Desc");
		lblDesc = descTran.GetComponent<UILabel>();
		lblDesc.text = lang.GetString(93) + count + "/" + data.ordnanceSlotNum;
		if(count > 0)
		{
			OnHeadIconShow(1 , BeachHeadBuildUI.BuildType.BT_Ordnance);
		}
		else
		{
			//Show empty slot
			UISprite sp = NGUITools.AddSprite(m_Slots[1],MainPageAtlas,MainPageAtlas.spriteList[10].name);
			if (sp)
			{
				sp.MakePixelPerfect();
				sp.transform.localPosition = new Vector3(15,-15,-1);
				StartCoroutine(DoSpriteTwinkle(sp.gameObject));
			}
		}
		
		// Cape
		descTran = m_Slots[2].transform.Find("Desc");
		lblDesc = descTran.GetComponent<UILabel>();
		// The cape slot shows only its text, without a count.
		lblDesc.text = lang.GetString(95);
		// Only the first cape's leader is shown, so any count above zero shows the same icon.
		count = beachhead.m_OccupyInfo.capes.Count;
		if(count > 0)
		{
			OnHeadIconShow(2 , BeachHeadBuildUI.BuildType.BT_Occupy);
		}
		else
		{
			//Show empty slot
			UISprite sp = NGUITools.AddSprite(m_Slots[2],MainPageAtlas,MainPageAtlas.spriteList[10].name);
			if (sp)
			{
				sp.MakePixelPerfect();
				sp.transform.localPosition = new Vector3(15,-15,-1);
				StartCoroutine(DoSpriteTwinkle(sp.gameObject));
			}
		}
		
		// Barrack
		count = beachhead.m_Barrack.Count;
		descTran = m_Slots[3].transform.Find("Desc");
		lblDesc = descTran.GetComponent<UILabel>();
		lblDesc.text = lang.GetString(91) + count + "/" + data.barrackSlotNum;
		if(count > 0)
		{
			OnHeadIconShow(3 , BeachHeadBuildUI.BuildType.BT_Barrack);
		}
		else
		{
			//Show empty slot
			UISprite sp = NGUITools.AddSprite(m_Slots[3],MainPageAtlas,MainPageAtlas.spriteList[10].name);
			if (sp)
			{
				sp.MakePixelPerfect();
				sp.transform.localPosition = new Vector3(15,-15,-1);
				StartCoroutine(DoSpriteTwinkle(sp.gameObject));
			}
		}
		
		// Council
		count = beachhead.m_Council.Count;
		descTran = m_Slots[4].transform.Find("Desc");
		lblDesc = descTran.GetComponent<UILabel>();
		lblDesc.text = lang.GetString(94) + count + "/" + data.councilSlotNum;
		if(count > 0)
		{
			OnHeadIconShow(4 , BeachHeadBuildUI.BuildType.BT_Council);
		}
		else
		{
			//Show empty slot
			UISprite sp = NGUITools.AddSprite(m_Slots[4],MainPageAtlas,MainPageAtlas.spriteList[10].name);
			if (sp)
			{
				sp.MakePixelPerfect();
				sp.transform.localPosition = new Vector3(15,-15,-1);
				StartCoroutine(DoSpriteTwinkle(sp.gameObject));
			}
		}
		
		// Wall
		count = beachhead.m_Training.Count;
		descTran = m_Slots[5].transform.Find("Desc");
		lblDesc = descTran.GetComponent<UILabel>();
		// The wall slot reads the training list and the wall slot limit.
		lblDesc.text = lang.GetString(96) + count + "/" + data.wallSlotNum;
		if(count > 0)
		{
			OnHeadIconShow(5 , BeachHeadBuildUI.BuildType.BT_Training);
		}
		else
		{
			//Show empty slot
			UISprite sp = NGUITools.AddSprite(m_Slots[5],MainPageAtlas,MainPageAtlas.spriteList[10].name);
			if (sp)
			{
				sp.MakePixelPerfect();
				sp.transform.localPosition = new Vector3(15,-15,-1);
				StartCoroutine(DoSpriteTwinkle(sp.gameObject));
			}
		}

		// Releases assets that are no longer referenced, once every slot has been built.
		Resources.UnloadUnusedAssets();
	}

	void OnHeadIconShow(int slot , BeachHeadBuildUI.BuildType type)
	{
		CardManager cm = Globals.Instance.CardManager;
		Actor main = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyBeachHead beachhead = main.m_property.m_BeachHeadPro;
		PlayerPropertyCard cards = main.m_property.m_CardPro;
		// For the cape slot, the icon comes from the leader card of the first entry in capes.
		if(type == BeachHeadBuildUI.BuildType.BT_Occupy)
		{
			OccupyItemInfo cape = beachhead.m_OccupyInfo.capes[0];
			if (cape != null)
			{
				CardData data = Globals.Instance.CardManager.GetCardData(cape.leaderCardId);
				if(data != null)
				{
					GameObject icon = Globals.Instance.IconManager.GetHeadIcon(data.m_CardIcon,data.m_StarLevel);
					if (icon != null)
					{
						icon.transform.parent = m_Slots[slot].transform;
						icon.transform.localPosition = new Vector3(0,0,-1);
						icon.transform.localScale *= 0.6f;
					}
				}
			}
		}
		else
		{
			List<int> property = null;
			if(type == BeachHeadBuildUI.BuildType.BT_Barrack)
			{
				property = beachhead.m_Barrack;
			}
			else if(type == BeachHeadBuildUI.BuildType.BT_Ordnance)
			{
				property = beachhead.m_Ordnance;
			}
			else if(type == BeachHeadBuildUI.BuildType.BT_Council)
			{
				property = beachhead.m_Council;
			}
			else if(type == BeachHeadBuildUI.BuildType.BT_Mine)
			{
				property = beachhead.m_Mines;
			}
			else if(type == BeachHeadBuildUI.BuildType.BT_Training)
			{
				property = beachhead.m_Training;
			}
	 
			int maxProper = 0;
			string icons = string.Empty;
			int rare = - 1;
			int cardNum = property.Count;
			for (int i = 0 ; i < cardNum ; i++)
			{
				CardInfo cardInfo = cards.GetCard(property[i]);
				if(cardInfo != null)
				{			
					CardData cardData = cm.GetCardData(cardInfo.id);
					if(cardData != null)
					{
						// Barrack and Training score level*m_Ti*m_LeaderShip, Ordnance uses m_Wu,
						// Council uses m_Int, and Mine uses level*m_LeaderShip alone. Example:
						// card A with level 10, m_Ti 30 and leadership 5 scores 1500; card B with
						// level 5, m_Ti 40 and leadership 10 scores 2000, so B's icon is used.
						int proper = 0;
						if(type == BeachHeadBuildUI.BuildType.BT_Barrack ||
						   type == BeachHeadBuildUI.BuildType.BT_Training)
						{
							proper = cardInfo.level * cardData.m_Ti * cardData.m_LeaderShip;
						}
						else if(type == BeachHeadBuildUI.BuildType.BT_Ordnance)
						{
							proper =  cardInfo.level * cardData.m_Wu * cardData.m_LeaderShip;
						}
						else if(type == BeachHeadBuildUI.BuildType.BT_Council)
						{
							proper =  cardInfo.level * cardData.m_Int * cardData.m_LeaderShip;
						}
						else if(type == BeachHeadBuildUI.BuildType.BT_Mine)
						{
							proper =  cardInfo.level * cardData.m_LeaderShip;
						}
						
						// Strictly greater, so the first card wins a tie and a card scoring 0 is
						// never picked. If none is picked, an empty icon name and rarity -1 go to
						// GetHeadIcon.
						if(proper > maxProper)
						{
							maxProper = proper;
							icons = cardData.m_CardIcon;
							rare = cardData.m_StarLevel;
						}
					}
				}
			}

			GameObject go = Globals.Instance.IconManager.GetHeadIcon(icons,rare);
			if (go != null)
			{
				go.transform.parent = m_Slots[slot].transform;
				go.transform.localPosition = new Vector3(0,0,-1);
				// Icons are shrunk to 60% of their size for the main page slots.
				go.transform.localScale *= 0.6f;
			}
		}
	}

	/// <summary>
	/// Same blink as on the build screen: alpha drops from 1 to 0 at one unit per second, then
	/// climbs back, repeating until the coroutine stops.
	/// </summary>
	IEnumerator	DoSpriteTwinkle(GameObject go)
	{
		UISprite sp = go.GetComponent<UISprite>();
		bool bFlag = true;
		float alpha = 1;
		while(true)
		{
			if(bFlag)
			{
				alpha -= Time.deltaTime;
			}
			else
			{
				alpha += Time.deltaTime;
			}
			sp.alpha = alpha;
			if(bFlag == false)
			{
				if(alpha >= 1)
					bFlag = true;
			}
			else
			{
				if(alpha <= 0)
					bFlag = false;
			}
			yield return 0;
		}
	}

	public override void OnClose ()
	{
		base.OnClose ();
	}
	public void OnPVPRankBtnClick()
	{
		Actor main = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain player = main.m_property.m_mainPro;
		// The threshold is the m_Value of other data entry 18, truncated to int. A player below it
		// gets the level-limit tip and nothing is sent.
		OthersData data = Globals.Instance.OtherDataManager.GetOtherData(18);
		if (player.m_level < (int)data.m_Value)
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.PvPEnterLevelLimit);
			return;
		}

		NetSender.Instance.SendHegemonyRefresh(-1);
	}
	
	public void OnPVPBtnClicked()
	{	
		Actor main = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain player = main.m_property.m_mainPro;
		
		OthersData data = Globals.Instance.OtherDataManager.GetOtherData(18);
		// Same level gate as the rank button; passing it opens the PvP screen instead of sending a
		// request.
		if (player.m_level < (int)data.m_Value)
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.PvPEnterLevelLimit);
			return;
		}
		Globals.Instance.GUIListener.OnPvpUIShow(false);
	}
}
