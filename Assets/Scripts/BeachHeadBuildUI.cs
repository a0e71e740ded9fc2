/*
 * Builds the beach-head building screen for one building type. InitData reads the main player's
 * card list for that building and puts a head icon and a green bonus label in each occupied slot.
 * It totals the bonuses into DescLabel, then fills the remaining slots up to index 19 with a
 * blinking open marker or a locked marker, depending on the player's level data. Each slot's
 * BeachHeadBuildSlotInfo calls OnSlotClick, which uses the card id stored by SetData to choose
 * between card selection and the unlock tip. m_BuildType is set in InitData and passed on by
 * OnSlotClick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PMProtocol;

public class BeachHeadBuildUI : CommonUI
{	
	public UILabel DescLabel;
	public GameObject[] m_Slots;
	public UIFont m_Font;

	public UISprite m_Title;

	/// <summary>
	/// InitData and ShowTitle handle only Barrack, Ordnance, Council and Training. For BT_Mine and
	/// BT_Occupy the title is left unchanged and InitData returns before touching any slot.
	/// </summary>
	public enum BuildType
	{
		BT_Barrack,
		BT_Ordnance,
		BT_Council,
		BT_Mine,
		BT_Training,
		BT_Occupy,
	}
	private BuildType m_BuildType;
	public UIAtlas BeachHeadAtlas;
	public UIAtlas CommonAtlas;
	public UIAtlas MainPageAtlas;
	public BeachHeadBuildUI()
	{
		
	}
	
	// Use this for initialization
	void Start ()
	{
		// Only the horizontal axis is stretched by the global width factor; height and depth stay
		// at 1.
		transform.localScale = new Vector3(Globals.Instance.WidthScale,1,1);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void InitData(BuildType type)
	{
		LangManager lm = Globals.Instance.LangManager;
		Actor main = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyBeachHead beachhead = main.m_property.m_BeachHeadPro;
		PlayerPropertyMain player = main.m_property.m_mainPro;
		PlayerPropertyCard cards = main.m_property.m_CardPro;

		ShowTitle(type);
		// Kept for OnSlotClick, which passes it to the card-selection and unlock screens.
		m_BuildType = type;
		
		List<int> property = null;
		if(type == BuildType.BT_Barrack)
		{
			property = beachhead.m_Barrack;
		}
		else if(type == BuildType.BT_Ordnance)
		{
			property = beachhead.m_Ordnance;
		}
		else if(type == BuildType.BT_Council)
		{
			property = beachhead.m_Council;
		}
		else if(type == BuildType.BT_Training)
		{
			property = beachhead.m_Training;
		}
		// Mine, Occupy or a missing list leave property null, so the screen gets only its title.
		if (property == null)
			return;

		// BeachHead current benefit
		float buff = 0;
		int spirit = 0;
		// Occupied slots are the first cardNum entries of m_Slots, in the order of the player's
		// list, so m_Slots needs at least as many entries as the list.
		int cardNum = property.Count;
		for(int i = 0 ; i < cardNum ; i++)
		{
			BeachHeadBuildSlotInfo slotInfo = m_Slots[i].GetComponent<BeachHeadBuildSlotInfo>();
			if (slotInfo != null)
			{
				CardInfo cardInfo = cards.GetCard(property[i]);
				if (cardInfo != null)
				{
					CardData cardData = Globals.Instance.CardManager.GetCardData(cardInfo.id);
					if (cardData != null)
					{
						// Head informations
						GameObject head = Globals.Instance.IconManager.GetHeadIcon(cardData.m_CardIcon,cardData.m_StarLevel);
						head.transform.parent = m_Slots[i].transform;
						head.transform.localPosition = new Vector3(0,0,-0.5f);

						// Current benefit
						string addLable = string.Empty;
						if(type == BuildType.BT_Barrack)
						{
							// Worked example: level 10, m_Ti 50 and m_LeaderShip 20 give 10*50*20
							// = 10000, times 0.00001 = 0.1. That is shown as "10.00%" and added to
							// buff as 0.1.
							float b = cardInfo.level * cardData.m_Ti * cardData.m_LeaderShip * 0.00001f;
							buff += b;
							addLable = "[00ff00]" + string.Format("{0:F2}",b * 100) + "%";
						}
						else if(type == BuildType.BT_Ordnance)
						{
							float b = cardInfo.level * cardData.m_Wu * cardData.m_LeaderShip * 0.00001f;
							buff += b;
							addLable = "[00ff00]" + string.Format("{0:F2}",b * 100) + "%";
						}
						else if(type == BuildType.BT_Council)
						{
							// Rounded up, so any nonzero product yields at least 1: level 5, m_Int
							// 7 and m_LeaderShip 3 give 105*0.003 = 0.315, shown as 1.
							int b = Mathf.CeilToInt(cardInfo.level * cardData.m_Int * cardData.m_LeaderShip  * 0.003f);
							spirit += b;
							addLable = "[00ff00]" + b;
						}
						else if(type == BuildType.BT_Training)
						{
							int b = Mathf.CeilToInt(cardInfo.level * cardData.m_Ti * cardData.m_LeaderShip  * 0.003f);
							spirit += b;
							addLable = "[00ff00]" + b;
						}

						// The label is placed below the head icon. The leading "[00ff00]" is NGUI
						// colour markup that renders the value green.
						UILabel lbl = NGUITools.AddWidget<UILabel>(m_Slots[i].gameObject);
						if (lbl != null)
						{
							lbl.font = m_Font;
							lbl.effectStyle = UILabel.Effect.Outline;
							lbl.text = addLable;
							lbl.MakePixelPerfect();
							lbl.transform.parent = m_Slots[i].transform;
							lbl.transform.localPosition = new Vector3(0,-30,-2);
						}

						// Only a resolved card stores its id. If the card or its data is missing,
						// the slot keeps whatever id it had, which starts at -1.
						slotInfo.SetData(cardData.m_CardID , i);
					}
				}

				// Every slot covered by the list gets the callback, even when its card could not
				// be resolved.
				slotInfo.m_OnSlotClick = delegate(int cardID , int slot)
				{
					OnSlotClick(cardID , slot);
				};
			}
		}

		// Enabled slots
		string[] arg=new string[1];
		// Barrack and Ordnance show the summed fraction as a percentage with two decimals; the
		// other two types show the summed integer. For example, buffs of 0.1 and 0.05 give
		// "15.00".
		if(type == BuildType.BT_Barrack ||
		   type == BuildType.BT_Ordnance)
		{
			arg[0] = "[00ff00]" + string.Format("{0:F2}",buff * 100);
		}
		else
		{
			arg[0] = "[00ff00]" + spirit;
		}

		int enabledNum = 0;
		// Level data is indexed from zero, so a level 1 player reads entry 0. Without data,
		// enabledNum stays 0 and DescLabel keeps its old text.
		LevelData data = Globals.Instance.LevelManager.GetLevelData(player.m_level - 1);
		if (data != null)
		{
			if(type == BuildType.BT_Barrack)
			{
				enabledNum = data.barrackSlotNum;
				DescLabel.text = lm.GetStringWithArgs(97 , arg) + "%";
			}
			else if(type == BuildType.BT_Ordnance)
			{
				enabledNum = data.ordnanceSlotNum;
				DescLabel.text = lm.GetStringWithArgs(98 , arg) + "%";
			}
			else if(type == BuildType.BT_Council)
			{
				enabledNum = data.councilSlotNum;
				DescLabel.text = lm.GetStringWithArgs(99 , arg);
			}
			else if(type == BuildType.BT_Training)
			{
				// Training takes its limit from the wall slot count.
				enabledNum = data.wallSlotNum;
				DescLabel.text = lm.GetStringWithArgs(100 , arg);
			}
		}

		// Covers every slot after the occupied ones up to index 19, so m_Slots needs at least 20
		// entries. Slots below enabledNum are open; the rest are locked.
		for(int i = cardNum ; i < 20 ; i++)
		{
			BeachHeadBuildSlotInfo slotInfo = m_Slots[i].GetComponent<BeachHeadBuildSlotInfo>();
			if (i < enabledNum)
			{
				// Set empty slots
				UISprite sp = NGUITools.AddSprite(m_Slots[i].gameObject,MainPageAtlas,MainPageAtlas.spriteList[10].name);
				if (sp)
				{
					sp.MakePixelPerfect();
					sp.transform.localPosition = new Vector3(30,-30,-1);

					StartCoroutine(DoSpriteTwinkle(sp.gameObject));
				}
				// Card id 0 marks an open slot. OnSlotClick treats it like an occupied slot and
				// opens card selection.
				if (slotInfo != null)
					slotInfo.SetData(0 , i);
			}
			else
			{
				UISprite sp = NGUITools.AddSprite(m_Slots[i].gameObject,CommonAtlas,CommonAtlas.spriteList[7].name);
				if (sp)
				{
					sp.MakePixelPerfect();
					sp.transform.localPosition = new Vector3(0,0,-1);
				}
				// -1 marks a locked slot, which OnSlotClick answers with the unlock tip.
				if (slotInfo != null)
					slotInfo.SetData(-1 , i);
			}

			if (slotInfo != null)
			{
				slotInfo.m_OnSlotClick = delegate(int cardID , int slot)
				{
					OnSlotClick(cardID , slot);
				};
			}
		}
	}

	/// <summary>
	/// Lowers alpha from 1 by one unit per second until it reaches 0, then raises it back to 1,
	/// repeating forever. One blink takes about two seconds, and it runs until this component's
	/// coroutines stop.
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
	
	//Call Back fuction
	void OnSlotClick(int cardID , int slot)
	{
		// Any id of 0 or more, whether an occupied or an open slot, opens card selection for the
		// current type. -1 shows the unlock tip for this slot. Other negative ids do nothing.
		if (cardID >= 0)
		{
			Globals.Instance.GUIListener.OnBeachHeadSelectCardUIShow(m_BuildType);
		}
		else if (cardID == -1)
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.BeachHeadUnLockSlot);
			Globals.Instance.GUIListener.tipsUI.SetBeachHeadUnLockSlot(slot, m_BuildType);
		}
	}

	/// <summary>
	/// Mine and Occupy leave the title sprite unchanged.
	/// </summary>
	void ShowTitle(BuildType type)
	{
		if(type == BuildType.BT_Barrack)
		{
			m_Title.spriteName = BeachHeadAtlas.spriteList[0].name;
		}
		else if(type == BuildType.BT_Ordnance)
		{
			m_Title.spriteName = BeachHeadAtlas.spriteList[15].name;
		}
		else if(type == BuildType.BT_Council)
		{
			m_Title.spriteName = BeachHeadAtlas.spriteList[14].name;
		}
		else if(type == BuildType.BT_Training)
		{
			m_Title.spriteName = BeachHeadAtlas.spriteList[1].name;
		}
	}

	void OnReturnBtnClick()
	{
		Globals.Instance.GUIListener.OnBeachHeadMainUIShow();
	}

	public override void OnClose ()
	{
		base.OnClose ();
	}
}
