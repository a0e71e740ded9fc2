/*
 * Shows the main player's mine income (silver collected and time since collection started), the
 * leadership bonus and the 15 build slots, and sends harvest requests. Init builds the slots once
 * and starts the timer. UpdateMineIncomeInfo, called by Refresh and the refresh button, redraws
 * only the two income labels. While m_ElapsetimeUpdateFlag is set, Update calls ElapsetimeUpdate
 * every frame to keep those labels current. m_CollectSilver and m_ElapsetimeStr hold the last
 * shown values, so a label is rewritten only when its text changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeachHeadMineUI : CommonUI, IObserver
{
	public UILabel DescLabel1;
	public UILabel DescLabel2;
	public UILabel DescLabel3;
	public UILabel DescLabel4;
	public UILabel DescLabel5;
	public GameObject[] m_Slots;
	public UIFont m_Font;
	public UIAtlas CommonAtlas;
	public UIAtlas MainPageAtlas;
	public UIButton HarvestBtn;
	
	/// <summary>
	/// Time of the last harvest request that was sent. It starts at DateTime.MinValue, so the first
	/// click always passes the one-second gap check in OnHarvestBtnClick.
	/// </summary>
	private DateTime perOperateTime;
	
	// Use this for initialization
	private void Start ()
	{
		// Registering makes the main player call Refresh on its notifications. OnDestroy
		// unregisters, so that neither outlives the other.
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
		actor.Register(this);
		transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
		// The per-frame timer stays off until Init or UpdateMineIncomeInfo has filled the labels
		// and cached values it compares against.
		m_ElapsetimeUpdateFlag = false;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (m_ElapsetimeUpdateFlag)
		{
			ElapsetimeUpdate();
		}
	}

	public ObserverType GetType()
	{
		return ObserverType.OT_BeachHeadMine;
	}

	public void Refresh(IObservable obs, int id)
	{
		UpdateMineIncomeInfo();
	}
	
	/// <summary>
	/// Cached copies of what the silver and time labels show now. ElapsetimeUpdate compares against
	/// them to skip needless text rebuilds.
	/// </summary>
	private bool m_ElapsetimeUpdateFlag;
	private int m_CollectSilver;
	private string m_ElapsetimeStr;
	
	/// <summary>
	/// Sets both labels and both caches outright, then turns on the per-frame timer.
	/// </summary>
	private void UpdateMineIncomeInfo()
	{
		LangManager langMgr = Globals.Instance.LangManager;
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyBeachHead pbh = actor.m_property.m_BeachHeadPro;
		PlayerPropertyMain pm = actor.m_property.m_mainPro;

		//收获
		DescLabel2.text = langMgr.GetString(103) + ":" + pbh.m_MineIncomeInfo.silver;
		m_CollectSilver = pbh.m_MineIncomeInfo.silver;

		// Elapsed whole seconds since the income start time. For example, 30,000,000 ms gives
		// 30000 s, which is at least 28800, so the finished text string 130 replaces the formatted
		// time.
		long harvestTime = (pm.CurTimeMillisecond - pbh.m_MineIncomeInfo.startTime) / 1000;
		string timeStr = string.Empty;
		if (harvestTime >= 28800) // 8 * 3600
		{
			timeStr = "[00ff00]" + langMgr.GetString(130);
		}
		else
		{
			timeStr = Globals.Instance.FormatTime(harvestTime);
		}
		DescLabel3.text = langMgr.GetString(104) + ":" + timeStr;
		m_ElapsetimeStr = timeStr;
		m_ElapsetimeUpdateFlag = true;
	}
	
	/// <summary>
	/// Runs every frame once enabled. It recomputes silver and elapsed time from the player data
	/// and touches a label only when its value differs from the cache.
	/// </summary>
	private void ElapsetimeUpdate()
	{
		LangManager langMgr = Globals.Instance.LangManager;
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyBeachHead pbh = actor.m_property.m_BeachHeadPro;
		PlayerPropertyMain pm = actor.m_property.m_mainPro;
		
		//收获
		if (pbh.m_MineIncomeInfo.silver != m_CollectSilver)
		{
			DescLabel2.text = langMgr.GetString(103) + ":" + pbh.m_MineIncomeInfo.silver;
			m_CollectSilver = pbh.m_MineIncomeInfo.silver;
		}
		
		long harvestTime = (pm.CurTimeMillisecond - pbh.m_MineIncomeInfo.startTime) / 1000;
		string timeStr = string.Empty;
		if (harvestTime >= 28800) // 8 * 3600
		{
			timeStr = "[00ff00]" + langMgr.GetString(130);
		}
		else
		{
			timeStr = Globals.Instance.FormatTime(harvestTime);
		}
		// A formatted time usually changes once per second, so most frames end here without
		// writing the label.
		if (m_ElapsetimeStr != timeStr)
		{
			DescLabel3.text = langMgr.GetString(104) + ":" + timeStr;
			m_ElapsetimeStr = timeStr;
		}
	}
	
	/// <summary>
	/// Fills every label and builds the slot grid from the player's mine card ids. The loop index i
	/// is shared: occupied slots come first, then the rest up to index 14 are shown open or locked.
	/// </summary>
	public void Init()
	{
		LangManager langMgr = Globals.Instance.LangManager;
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyBeachHead pbh = actor.m_property.m_BeachHeadPro;
		PlayerPropertyCard pCard = actor.m_property.m_CardPro;
		PlayerPropertyMain pm = actor.m_property.m_mainPro;
		
		DescLabel5.text =langMgr.GetString(101);
		
		//收获
		DescLabel2.text = langMgr.GetString(103) + ":" + pbh.m_MineIncomeInfo.silver;
		m_CollectSilver = pbh.m_MineIncomeInfo.silver;

		long harvestTime = (pm.CurTimeMillisecond - pbh.m_MineIncomeInfo.startTime) / 1000;
		string timeStr = string.Empty;
		if (harvestTime >= 28800) // 8 * 3600
		{
			timeStr = "[00ff00]" + langMgr.GetString(130);
		}
		else
		{
			timeStr = Globals.Instance.FormatTime(harvestTime);
		}
		DescLabel3.text = langMgr.GetString(104) + ":" + timeStr;
		m_ElapsetimeStr = timeStr;

		//加成
		DescLabel4.text = string.Empty;
		
		List<int> mineIDS = pbh.m_Mines;
		
		// With no mine list, the slots stay empty and the timer flag is left unset.
		if (mineIDS == null ) return ;
		
		// The leadership total starts at 3 per player level. For example, level 10 plus one card
		// with leadership 5 at card level 4 gives 30 + 20 = 50.
		int addLMS = 3 * pm.m_level;
		int mineCardsCount =  mineIDS.Count;
		int i;
		// Slot i shows the card whose id is mineIDS[i]. A slot whose card or card data is missing
		// gets only the click handler and adds nothing to the total.
		for (i =0 ; i < mineCardsCount ; i++)
		{
			BeachHeadBuildSlotInfo script = m_Slots[i].GetComponent<BeachHeadBuildSlotInfo>();
			if (script != null)
			{
				CardInfo cardInfo = pCard.GetCard(mineIDS[i]);
				if (cardInfo!=null)
				{
					CardData data = Globals.Instance.CardManager.GetCardData(cardInfo.id);
					if (data != null)
					{
						//显示卡牌
						GameObject icon = Globals.Instance.IconManager.GetHeadIcon(data.m_CardIcon,data.m_StarLevel);
						icon.transform.parent = m_Slots[i].transform;
						icon.transform.localPosition = new Vector3(0.0f,0.0f,-0.5f);
						//领导力
						int LMS = data.m_LeaderShip * cardInfo.level;
						UILabel widget = NGUITools.AddWidget<UILabel>(m_Slots[i].gameObject);
						if (widget != null)
						{
							widget.font = m_Font;
							widget.effectStyle = UILabel.Effect.Outline;
							widget.text = "[00ff00]"+LMS;
							widget.MakePixelPerfect();
							widget.transform.parent = m_Slots[i].transform;
							widget.transform.localPosition = new Vector3(0.0f,-30.0f,-2.0f);
						}
						
						script.SetData(data.m_CardID,i);
						addLMS += LMS;
					}
				}
				
				// The handler is set even when no card data was found, so every slot in this range
				// stays clickable.
				script.m_OnSlotClick = (int cardID, int slot) =>
				{
					OnSlotClick(cardID, slot);
				};
			}
		}
		
		DescLabel1.text = langMgr.GetStringWithArgs(102, new string[] { "[00ff00]" + addLMS.ToString() + "[ffffff]" + langMgr.GetString(23) });
		
		//解锁格子
		int lvMineSlotNum = 0;
		// Level data is indexed from zero, so player level n reads entry n - 1. If no entry is
		// found, no slot counts as open.
		LevelData data1 = Globals.Instance.LevelManager.GetLevelData(pm.m_level - 1);
		if (data1 != null)
		{
			lvMineSlotNum = data1.mineSlotNum;
		}
		// Starts where the card loop stopped. For example, with 3 cards and mineSlotNum 5, slots 3
		// and 4 get the blinking open marker and id 0, and slots 5 to 14 get the lock sprite and
		// id -1.
		for (;i<15;i++)
		{
			BeachHeadBuildSlotInfo script = m_Slots[i].GetComponent<BeachHeadBuildSlotInfo>();
			if (i < lvMineSlotNum)
			{
				UISprite sc = NGUITools.AddSprite(m_Slots[i].gameObject,MainPageAtlas,MainPageAtlas.spriteList[10].name);
				if (sc)
				{
					sc.MakePixelPerfect();
					sc.transform.localPosition = new Vector3(30.0f,-30.0f,-1.0f);
					
					StartCoroutine(DoSpriteTwinkle(sc.gameObject));
				}
				if (script != null)
				{
					script.SetData(0,i);
				}
			}
			else
			{
				UISprite sc = NGUITools.AddSprite(m_Slots[i].gameObject,CommonAtlas,CommonAtlas.spriteList[7].name);
				if (sc)
				{
					sc.MakePixelPerfect();
					sc.transform.localPosition = new Vector3(0.0f,0.0f,-1.0f);
				}
				if (script != null)
				{
					script.SetData(-1,i);
				}
			}
			
			if (script != null)
			{
				script.m_OnSlotClick = (int cardID, int slot) =>
				{
					OnSlotClick(cardID, slot);
				};
			}

		}
		
		m_ElapsetimeUpdateFlag = true;
	}
		
	
	/// <summary>
	/// Fades the sprite's alpha down to 0 and back up to 1, one step per frame by Time.deltaTime,
	/// so a full cycle takes about two seconds. It loops with no exit, stepping as long as Unity
	/// keeps running the coroutine.
	/// </summary>
	private IEnumerator DoSpriteTwinkle(GameObject go)
	{
		UISprite sp = go.GetComponent<UISprite>();
		bool bFlag = true;
		float alpha = 1.0f;
		
		while(true)
		{
			if (bFlag)
			{
				alpha -= Time.deltaTime;
			}
			else
			{
				alpha += Time.deltaTime;
			}
			sp.alpha = alpha;
			if (!bFlag)
			{
				if (alpha >= 1.0f)
				{
					bFlag = true;
				}
			}
			else if (alpha <= 0.0f)
			{
				bFlag = false;
			}
			
			yield return 0;
		}
	}

	
	/// <summary>
	/// Matches the ids Init passes to SetData. A non-negative id (a card, or 0 for an open empty
	/// slot) opens card selection for mines. An id of -1 (locked) shows the unlock tip for that
	/// slot. Any other value does nothing.
	/// </summary>
	private void OnSlotClick(int cardID, int slot)
	{
		if (cardID >= 0)
		{
			//有卡牌
			Globals.Instance.GUIListener.OnBeachHeadSelectCardUIShow(BeachHeadBuildUI.BuildType.BT_Mine);
		}
		else if (cardID == -1)
		{
			//未开启
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.BeachHeadUnLockSlot, null);
			Globals.Instance.GUIListener.tipsUI.SetBeachHeadUnLockSlot(slot,BeachHeadBuildUI.BuildType.BT_Mine);
		}
	}
	
	/// <summary>
	/// Zero silver shows a tip and stops. Otherwise a request is sent only if more than one second
	/// has passed since the last one, so rapid clicks send at most one per second.
	/// </summary>
	public void OnHarvestBtnClick()
	{
		TimeSpan ts = DateTime.Now - perOperateTime;
		
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyBeachHead pbh = actor.m_property.m_BeachHeadPro;
		
		if (pbh.m_MineIncomeInfo.silver == 0)
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.BeachHeadNoneSilver, null);
			return ;
		}
		
		// A negative silver value passes neither check, so nothing is sent.
		if (ts.TotalSeconds > 1 && pbh.m_MineIncomeInfo.silver > 0)
		{
			string[] strs = new string[1];
			strs[0] = pbh.m_MineIncomeInfo.silver.ToString();
			
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.BeachHeadGetMineReward, strs);
			NetSender.Instance.SendHarvestOwnMineIncome();
			
			perOperateTime = DateTime.Now;
		}
		
	}
	
	public void OnReturnBtnClick()
	{
		Globals.Instance.GUIListener.OnBeachHeadMainUIShow();
	}
	
	/// <summary>
	/// Pairs with the Register call in Start.
	/// </summary>
	void OnDestroy()
	{
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
		actor.Unregister(this);
	}
	
	public override void OnClose()
	{
		base.OnClose();
	}
	
	public void OnRefreshBtnClick()
	{
		UpdateMineIncomeInfo();
	}
}
