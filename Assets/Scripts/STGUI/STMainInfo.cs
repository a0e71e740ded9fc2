/*
 * Two NGUI panels observe the main player actor and redraw from its property blocks on each
 * Refresh. UIMainInfo shows name, level, VIP, currency, mail, energy, experience and PvP tokens,
 * runs a cooldown countdown and drives the buy-energy prompts. UIMainPage shows up to five team
 * cards with transform and level badges, computes a team power figure and a leadership total, and
 * slides its two halves in and out. Each panel registers with the actor in Start and unregisters
 * in OnDestroy. Both run endless alpha-blink coroutines that are restarted by name on each redraw,
 * so only one copy runs at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;

public class UIMainInfo : MonoBehaviour, IObserver
{
	public UILabel m_EnergyLabel;
	public UILabel m_Gold;
	public UILabel m_Siver;
	public UILabel m_NameLabel;
	public UILabel m_ExpLabel;
	public ImageNumGroup m_LevelNum;
	public ImageNumSprite m_vip1;
	public ImageNumGroup m_vip2;
    public UILabel CooldownLabel;
	public UILabel m_MailNum;
	public UIButton m_BtnAddEnergy;
	
	public UISlider EnergySlider;
    public UISlider ExpSlider;
	public GameObject[] TokenSlots;
	public UIAtlas PvPAtlas;
	
	/// <summary>
	/// Cached in Start; Update skips the countdown until it is set.
	/// </summary>
	private PlayerPropertyMain m_pm;
    /// <summary>
    /// True while energy is below the level's maximum (set in OnShow); it gates the countdown, the
    /// add-energy button and the blinking.
    /// </summary>
    private bool m_bCoolDown = true;
	/// <summary>
	/// Set when OnShow runs while the GameObject is inactive, so the blink starts from Update once
	/// the object is active again.
	/// </summary>
	private bool isNeedShowCoolDownTwinkleinUpdate = false;
	
	private bool isInRefresh = false;
	
	// Use this for initialization
	void Start()
	{
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer ();
		m_pm = actor.m_property.m_mainPro;
		actor.Register (this);
		
		transform.localScale = new Vector3 (Globals.Instance.WidthScale, 1.0F, 1.0F);
		CooldownLabel.alpha = 0.0F;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(m_pm && m_bCoolDown)
		{
			// Seconds left in the current 180-second window of CurTimeMillisecond: for 200000 ms,
			// 200000 % 180000 = 20000, so 180 - 20 = 160.
			int delta_time = (int)(180 - m_pm.CurTimeMillisecond % 180000.0 / 1000.0);
			if(delta_time >= 0) CooldownLabel.text = Globals.Instance.FormatTime(delta_time);
		}
		// Update only runs on an active object, so this fires the deferred blink once and clears
		// the flag.
		if(isNeedShowCoolDownTwinkleinUpdate && gameObject != null)
		{
			isNeedShowCoolDownTwinkleinUpdate = false;
			OnEnergyAndCoolDownTwinkle();
		}
	}
	
	public ObserverType GetType()
	{
		return ObserverType.OT_MainInfo;
	}
	
	public void Refresh(IObservable obs, int id)
	{
		OnShow ();
	}
	
	public void OnMailBtnClick ()
	{
		NetSender.Instance.SendMailGetList ();
    }
    public void OnShopBtnClick()
    {
        Globals.Instance.GUIListener.OnShopUIShow();
    }
	/// <summary>
	/// Does nothing while energy is full. Below 20 buys, the free prompt appears while the VIP
	/// level's free allowance exceeds the buys so far; otherwise the price comes from the data for
	/// buy number count + 1. At 20 or more, only a no-more-buys tip is shown.
	/// </summary>
	public void OnAddEnergyBtnClick()
	{
		if (!m_bCoolDown)
		{
			return;
		}
		
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer ();
		PlayerPropertyMain pm = actor.m_property.m_mainPro;
		if(pm.m_EnergyInfo.count < 20)
		{
            VipInfo vipInfo = pm.m_VipInfo;
            
            OtherDataManager otherDM = Globals.Instance.OtherDataManager;
			AddValueData avd = otherDM.GetEnergyCostData (vipInfo.level);
			if (avd != null && avd.m_BuyTimes > pm.m_EnergyInfo.count)
			{
				Globals.Instance.GUIListener.OnTipsUIShow (TipsUI.TipType.BuyEnergyFree);
				// The purchase is sent only when the player confirms the tip.
				Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = ()=>
				{
					NetSender.Instance.SendBuyEnergyCmd ();
				};
			}
			else
			{
				avd = Globals.Instance.OtherDataManager.GetEnergyCostDataByTimes (pm.m_EnergyInfo.count + 1);
				Globals.Instance.GUIListener.OnTipsUIShow (TipsUI.TipType.BuyEnergyCost);
				Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = ()=>
			    {
					// The price is captured now, and the gold check runs only when the tip is
					// confirmed.
					StartCoroutine (CheckBuyEnergyCost (avd.m_BuyPrice));
				};
			}
		}
		else
		{
			Globals.Instance.GUIListener.OnTipsUIShow (TipsUI.TipType.BuyEnergyNoTimes);
		}
	}
	
	private IEnumerator CheckBuyEnergyCost( int cost )
	{
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer ();
		PlayerPropertyMain pm = mainPlayer.m_property.m_mainPro;
		
		// Both gold fields together are the balance, matching the total shown in m_Gold.
		if(cost > pm.m_gold1 + pm.m_gold2)
		{
			// The short wait comes before the not-enough-gold tip is opened.
			yield return new WaitForSeconds(0.1f);
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.GoldNotEnough);
		}
		else 
		{
			NetSender.Instance.SendBuyEnergyCmd();
			Globals.Instance.DataAnalysisManager.CollectBuyEnergyCost(cost);
    	}
	}
	
	public void OnShow()
	{
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer ();
		PlayerPropertyMain pm = actor.m_property.m_mainPro;
		PlayerPropertyMail mail = actor.m_property.m_MailPro;
		PlayerPropertyPvp pvp = actor.m_property.m_PvpPro;
		
		m_NameLabel.text = pm.m_name;
		m_LevelNum.m_Num = pm.m_level;
		// Levels 0 to 9 use the single-digit sprite; 10 and above switch to the number group, and
		// only one of the two stays active.
		if(pm.m_VipInfo.level < 10)
		{
			m_vip1.gameObject.SetActiveRecursively (true);			
			m_vip1.m_Num = pm.m_VipInfo.level;		
			m_vip2.gameObject.SetActiveRecursively (false);
		}
		else
		{
			m_vip1.gameObject.SetActiveRecursively (false);	
			m_vip2.gameObject.SetActiveRecursively (true);
			m_vip2.m_Num = pm.m_VipInfo.level;
		}
		m_MailNum.text = mail.m_MailNumInfo.m_unreadNum.ToString();
		
		
		m_Gold.text = (pm.m_gold1+pm.m_gold2).ToString ();
		m_Siver.text = pm.m_silver.ToString ();
		// Level data is indexed from zero, so player level 1 reads entry 0; when it is missing,
		// the energy, experience and cooldown state keep their previous values.
		LevelData levelData = Globals.Instance.LevelManager.GetLevelData (pm.m_level-1);

		if (levelData != null)
		{
            // At exactly max energy the countdown stops and the add-energy button is disabled
            // below.
            m_bCoolDown = pm.m_energy != levelData.maxEnergy;
			
			m_EnergyLabel.text = pm.m_energy + "/" + levelData.maxEnergy;
            EnergySlider.sliderValue = (float)pm.m_energy / (float)levelData.maxEnergy;
            
            m_ExpLabel.text = pm.m_exp + "/" + levelData.needExp;
            ExpSlider.sliderValue = pm.m_exp / (float)levelData.needExp;        
    	}
		ShowToken(pvp.m_Token);
		if (!m_bCoolDown)
		{
			m_BtnAddEnergy.isEnabled = false;
		}
		else
		{
			m_BtnAddEnergy.isEnabled = true;
		}
		
	    // Coroutines cannot start on an inactive GameObject, so the blink is deferred to Update in
	    // that case.
	    if(gameObject.active)
		{
			OnEnergyAndCoolDownTwinkle();
		}
		else
		{
			isNeedShowCoolDownTwinkleinUpdate = true;
		}
	}
	
    private void ClearTokenSlot()
    {
        // Only the first three token slots are cleared.
        for (int i = 0; i < 3; i++)
        {
            Transform tf = TokenSlots[i].transform.Find("Token");
            if (tf)
            {
                // DestroyImmediate removes the old "Token" child at once, so the new sprites added
                // right after are the only tokens found on the next clear.
                DestroyImmediate(tf.gameObject);
            }
        }
    }
    private void ShowToken(int tokenpoint)
    {
        ClearTokenSlot();
        
        // Draws one token sprite in each of the first tokenpoint slots; 0 draws none.
        for (int i = 0; i < tokenpoint; i++)
        {
            UISprite sprite = NGUITools.AddSprite(TokenSlots[i].gameObject, PvPAtlas, PvPAtlas.spriteList[21].name);
            if (sprite != null)
            {
                sprite.name = "Token";    
    			sprite.MakePixelPerfect();
            }
        }
    }
	
	public void OnDestroy()
	{
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer ();
		actor.Unregister (this);
	}
	
	/// <summary>
	/// Restarting by name stops any earlier copy, since only name-started coroutines can be stopped
	/// by name. At full energy the cooldown label is hidden and the energy label shown at full
	/// alpha.
	/// </summary>
	private void OnEnergyAndCoolDownTwinkle()
	{
		if(m_bCoolDown)
		{
			StopCoroutine("DoEnergyAndCoolDownTwinkle");
			StartCoroutine("DoEnergyAndCoolDownTwinkle");
		}
		else
		{
			CooldownLabel.alpha = 0.0F;
			m_EnergyLabel.alpha = 1.0F;
		}
	}
	
	/// <summary>
	/// After 2 seconds, loops forever: the energy label fades out at one alpha unit per second,
	/// then after 0.5 seconds the cooldown label fades in and back out. On leaving the inner loop
	/// bFlag is false, so the outer loop fades the energy label back in before the cycle repeats.
	/// </summary>
	private IEnumerator DoEnergyAndCoolDownTwinkle()
	{
		yield return new WaitForSeconds (2.0f);
		CooldownLabel.alpha = 0.0F;
		m_EnergyLabel.alpha = 1.0F;
		float alpha = 1.0F;
		bool bFlag = true;
		while(true)
		{
			if(bFlag) alpha -= Time.deltaTime;
			else alpha += Time.deltaTime;
			m_EnergyLabel.alpha = alpha;
			if(!bFlag && alpha >= 1.0F) bFlag = true;
			else if(bFlag && alpha <= 0)
			{
				bFlag = true;
				yield return new WaitForSeconds (0.5f);
				while(true)
				{					
					if(bFlag) alpha += Time.deltaTime;
					else alpha -= Time.deltaTime;
					CooldownLabel.alpha = alpha;
					if(!bFlag && alpha <= 0)
					{
						bFlag = false;
						break;
					}
					else if(bFlag && alpha >= 1.0F) bFlag = false;
					yield return 0;
				}
			}
			yield return 0;
		}
	}
}

/// <summary>
/// Team main page; shows the formation's card icons, transform and level badges, a power figure and
/// leadership used against the level's limit.
/// </summary>
public class UIMainPage : CommonUI, IObserver
{
	public UILabel m_Power;
	public UILabel m_Leadership;
	public UIButton QuestBtn;
	public GameObject[] m_Slots;
	
	public GameObject[] LevelSlots;
	public GameObject[] TransformSlots;
	public UIAtlas m_Atlas;
	public UIAtlas m_ItemAtlas;
	
	public enum MainPageType
	{
		MPT_MainPage,
		MPT_None,
	}
	
	public GameObject MainPageWnd;	
	public GameObject MainPage_Wnd0;	
	public GameObject MainPage_Wnd1;
	public bool isSelectLeader = false;
	
	/// <summary>
	/// Starts as MPT_None so the first OnShow fills data; after UpdateLayout it holds the shown
	/// type, and OnShow with the same type only unlocks buttons.
	/// </summary>
	private MainPageType m_MainPageType = MainPageType.MPT_None;
	/// <summary>
	/// Remembered from OnShow so OnClose skips the slide-out animation in guide mode.
	/// </summary>
	private bool m_bNewGuide = false;
	
	// Use this for initialization
	void Start ()
	{
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer ();
		actor.Register (this);
		
		transform.localScale = new Vector3 (Globals.Instance.WidthScale, 1.0F, 1.0F);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public ObserverType GetType ()
	{
		return ObserverType.OT_MainPage;
	}
	
	public void Refresh (IObservable obs, int id)
	{
		FillData(false);
	}
	
	/// <summary>
	/// Positions are reset to zero first so the MoveFrom tweens always slide in from 620 units off
	/// to each side and end centred, even after an earlier slide-out.
	/// </summary>
	private void UpdateLayout (MainPageType type, bool bNewGuide)
	{	
		if(type == MainPageType.MPT_MainPage)
		{
			MainPageWnd.SetActiveRecursively (true);
			
			{
				MainPage_Wnd0.transform.localPosition = new Vector3(0.0F, 0.0F, 0.0F);
				MainPage_Wnd1.transform.localPosition = new Vector3(0.0F, 0.0F, 0.0F);
			}
			if (!bNewGuide)
			{
				iTween.MoveFrom (MainPage_Wnd0,iTween.Hash ("x", -620,"time", 0.3f,"easetype",iTween.EaseType.easeInExpo));
				iTween.MoveFrom (MainPage_Wnd1,iTween.Hash ("x", 620,"time", 0.3f,"easetype",iTween.EaseType.easeInExpo));	
			}
		}
		m_MainPageType = type;
	}
	
	private void ClearSlots ()
	{
		// Expects at least five entries in m_Slots, LevelSlots and TransformSlots.
		for(int i = 0; i < 5; ++i)
		{
			Transform tf = m_Slots[i].transform.Find("HeadIcon");
			if (tf)
			{
				DestroyImmediate(tf.gameObject);
			}
			tf = LevelSlots[i].transform.Find("Level");
			if (tf)
			{
				tf.gameObject.active = false;
			}
			tf = LevelSlots[i].transform.Find("SpriteLevel");
			if (tf)
			{
				tf.gameObject.active = false;
			}
			int summoncount = TransformSlots[i].transform.GetChildCount ();
			for(int j = 0; j < summoncount; ++j)
			{
				Transform transform = TransformSlots[i].transform.GetChild (j);
				if (transform)
				{
    				// DestroyObject defers removal, so the children may still be counted later in
    				// the same frame.
    				DestroyObject(transform.gameObject);
    			}
			}
		}
	}
	
	public void OnShow (MainPageType type, bool bFirst, bool bNewGuide)
	{
		if (m_MainPageType == type)
		{
			// Showing the page that is already up only releases the button lock that the caller
			// set.
			Globals.Instance.GUIListener.BtnFuncLocked = false;
			return;
		}
		m_bNewGuide = bNewGuide;
		StartCoroutine (DoOnShow (type, bFirst, bNewGuide));
	}
	
	private IEnumerator DoOnShow (MainPageType type, bool bFirst, bool bNewGuide)
	{
		// On a later show, the page is hidden and the wait matches the 0.3-second slide before it
		// is laid out again.
		if(!bFirst && m_MainPageType != MainPageType.MPT_None)
		{
			if(type == MainPageType.MPT_MainPage)
			{
				MainPageWnd.SetActiveRecursively (false);
			}
			yield return new WaitForSeconds (0.3f);
		}
		
		// A page already shown is only re-laid out, with no data refill and no button unlock here.
		if(m_MainPageType != MainPageType.MPT_None)
		{
			UpdateLayout (type, bNewGuide);
			yield break;
		}
		
		UpdateLayout (type, bNewGuide);
		FillData (false);
		
		OnCallDataAnalysis();
		
		// Buttons stay locked for 0.5 seconds after the first fill.
		yield return new WaitForSeconds (0.5f);
		Globals.Instance.GUIListener.BtnFuncLocked = false;
	}
	
	public void FillData(bool bNewGuide)
	{
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer ();
		PlayerPropertyMain pm = actor.m_property.m_mainPro;
		PlayerPropertyCard cpp = actor.m_property.m_CardPro;
		PlayerPropertyQuest quest = actor.m_property.m_QuestPro;
		PlayerPropertyPvp pvp = actor.m_property.m_PvpPro;
		
		// Overwritten by the computed power further down.
		m_Power.text = pm.m_energy.ToString();
		ClearSlots ();
		
		AttachComponent (bNewGuide);
		
		//计算综合实力
		int sumpower = 0;
		int leadershipnow = 0;
		Dictionary<int, long> slots = pm.m_SandboxInfo.slots;
		int leaderslot = pm.m_SandboxInfo.leader;
		// The leader is always drawn in slot 0 and is excluded from the numbered slots in the loop
		// below.
		if(slots.Count > 0)
		{
			CardInfo cinfo = cpp.GetCard ((int)slots[leaderslot]);
			if (cinfo != null)
			{
				CardData cd = Globals.Instance.CardManager.GetCardData (cinfo.id);
				if (cd != null)
				{
					GameObject instance = Globals.Instance.IconManager.GetHeadIcon (cd.m_CardIcon, cd.m_StarLevel);
					if (instance)
					{    
    					instance.name = "HeadIcon";
    					instance.transform.parent = m_Slots [0].transform;
    					instance.transform.localPosition = new Vector3 (0.0F, 0.0F, 0.0F);
    					UISprite sprite = instance.GetComponent<UISprite> ();
    					if (sprite != null)
    					{
    						sprite.MakePixelPerfect ();
    					}
    					MainPageSlot mps = m_Slots[0].GetComponent<MainPageSlot>();
    					mps.m_InstID = cinfo.instId;
    				}
					leadershipnow += cd.m_LeaderShip;
					
					bool bMaxTransform = false;
					// A card counts as fully transformed when its transform value is two below its
					// max star level, e.g. max 7 and value 5.
					if(cd.m_ZhuanVal == cd.m_MaxStarLevel - 2)
					{
						bMaxTransform = true;
					}
					
					ShowTransformLevel(0, cd.m_ZhuanVal, bMaxTransform, cinfo.level);
				}
			}
		}
		
		//计算综合实力
		int slotNum = 1;
		// slotNum advances only for non-leader cards with card data, so at most four others get
		// icons in slots 1 to 4; once four are placed, later non-leaders are skipped, while the
		// leader still adds to power wherever it appears.
		foreach(KeyValuePair<int, long> list in slots)
		{
			if(slotNum > 4 && list.Key != leaderslot) continue;
			CardInfo cinfo = cpp.GetCard ((int)list.Value);
			if (cinfo != null)
			{
				// PvP data is indexed from zero by rank level and supplies the attack and life
				// bonuses for every card.
				PVPData pd = Globals.Instance.PVPManager.GetPvpData (pvp.m_RankLevel - 1);
				
				CardData cd = Globals.Instance.CardManager.GetCardData (cinfo.id);
				if (cd != null)
				{
					if (list.Key != leaderslot)
					{
    					GameObject instance = Globals.Instance.IconManager.GetHeadIcon (cd.m_CardIcon, cd.m_StarLevel);
    					if (instance != null)
    					{    
    						instance.name = "HeadIcon";
    						instance.transform.parent = m_Slots [slotNum].transform;
    						instance.transform.localPosition = new Vector3 (0.0F, 0.0F, 0.0F);
    						UISprite sprite = instance.GetComponent<UISprite> ();
    						if (sprite != null)
    						{
    							sprite.MakePixelPerfect ();
    						}
    						MainPageSlot mps = m_Slots[slotNum].GetComponent<MainPageSlot>();
    						mps.m_InstID = cinfo.instId;    						
    					}
						leadershipnow += cd.m_LeaderShip;
						
						bool bMaxTransform = false;
						if(cd.m_ZhuanVal == cd.m_MaxStarLevel - 2)
						{
							bMaxTransform = true;
						}
						
						ShowTransformLevel(slotNum, cd.m_ZhuanVal, bMaxTransform, cinfo.level);
						slotNum++;
					}
					
					int wu = cd.m_Wu;
					int ti = cd.m_Ti;
					int int_ = cd.m_Int;
					
					// Attack grows linearly with card level and is scaled by a stat bonus plus the
					// PvP attack bonus; hit, dodge, crit and the last factor grow with level,
					// stats and leadership.
					int base_attack = cd.m_BaseAttack+cinfo.level*cd.m_AttackFactor;
					float fenfa = cinfo.level * wu * cd.m_LeaderShip * 0.00001F;
					float diyiraw = pd.m_upAttack;			
					float gongji = base_attack * (1+fenfa+diyiraw);
				
					float nengli = cinfo.level*ti*cd.m_LeaderShip*0.003F*0.001F;
					float mingzhong = cd.m_Hit+nengli;
					float bishanghuo = cd.m_Dod+nengli;
				
					float nengliint = cinfo.level*int_*cd.m_LeaderShip*0.003F*0.001F;
					float baoji = cd.m_Cri+nengliint;
					float xijue = cd.m_Ten+nengliint;
				
					int basehealth = cd.m_BaseLife + cinfo.level * cd.m_LifeFactor;
					float shengming = cinfo.level*ti*cd.m_LeaderShip*0.00001F;
					float maxhealth = basehealth*(1+shengming+pd.m_upLife);
					// Each card adds its attack term weighted by stats, hit and crit, plus a third
					// of max health weighted by stats, dodge and the last factor, truncated to an
					// int.
					sumpower += (int)(gongji
						*(1+0.005F*wu+0.005F*int_)
						*(1+mingzhong+baoji)
						+maxhealth/3
						*(1+0.005*ti+0.0025*wu+0.0025*int_)
						*(1+bishanghuo+xijue));
				}
			}
		}
		
		// Displays a fifth of the summed power, truncated; for 12345, 2469.
		m_Power.text = ((int)(sumpower*0.2F)).ToString();
		
		Transform questTf = QuestBtn.transform.Find("QuestFinish");
		if (questTf)
		{
			DestroyImmediate(questTf.gameObject);
		}
		// The badge removed above is added back only outside guide mode, while the main page is
		// shown and a quest is finished.
		if (!bNewGuide)
		{
			if(m_MainPageType == MainPageType.MPT_MainPage && quest.HasQuestFinish())
			{
				UISprite sprite = NGUITools.AddSprite(QuestBtn.gameObject, m_ItemAtlas, m_ItemAtlas.spriteList[1].name);
				if (sprite)
    			{
    				sprite.name = "QuestFinish";
    				sprite.MakePixelPerfect();
    				sprite.transform.localPosition = new Vector3(60.0F, 0.0F, -2.0F);
    			}
			}
		}
		
		LevelData levelData = Globals.Instance.LevelManager.GetLevelData (pm.m_level-1);
		// Leadership used by the team, shown against the limit for the player's level.
		int leaderShip = levelData.leaderShip;
		m_Leadership.text = leadershipnow + "/" + leaderShip;
		
		//这里需要停止coroutine
		StopCoroutine("DoTransformAndLevelTwinkle");
		// Restarting by name keeps a single blink loop running after repeated refills.
		StartCoroutine("DoTransformAndLevelTwinkle");
		
		//卸载资源
		StartCoroutine(UnLoadUnUsedAsset());
	}
	
	/// <summary>
	/// The unload runs 0.4 seconds later, after the objects destroyed during the fill have gone.
	/// </summary>
	private IEnumerator UnLoadUnUsedAsset()
	{
		yield return new WaitForSeconds(0.4F);
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// After 2 seconds, loops forever: transform badges fade out, then after 0.5 seconds the level
	/// badges fade in and out, then the transform badges fade back in. Slots with no transform
	/// badge keep their level badge at full alpha.
	/// </summary>
	private IEnumerator DoTransformAndLevelTwinkle()
	{
		yield return new WaitForSeconds (2.0f);
		
		float alpha = 1.0F;
		bool bFlag = true;
		while(true)
		{
			if(bFlag) alpha -= Time.deltaTime;
			else alpha += Time.deltaTime;
			
			for(int i = 0; i < TransformSlots.Length; ++i)
			{
				int count = TransformSlots[i].transform.GetChildCount();
				for(int j = 0; j < count; ++j)
				{
					UISprite sp = TransformSlots[i].transform.GetChild(j).GetComponent<UISprite>();
					if (sp)
					{
						sp.alpha = alpha;
					}
				}
			}

			if(!bFlag && alpha >= 1.0F) bFlag = true;
			else if(bFlag && alpha <= 0)
			{
				bFlag = true;
				yield return new WaitForSeconds (0.5f);
				while(true)
				{
					if(bFlag) alpha += Time.deltaTime;
					else alpha -= Time.deltaTime;
					
					for(int i = 0; i < LevelSlots.Length; ++i)
					{
						float tempalpha = alpha;
						// Indexes TransformSlots by LevelSlots' index, so both arrays need the
						// same length.
						if (TransformSlots[i].transform.childCount == 0)
						{
							tempalpha = 1.0F;
						}
    					UISprite sp = LevelSlots[i].transform.Find("SpriteLevel").GetComponent<UISprite>();
    					if (sp)
    					{
    						sp.alpha = tempalpha;
    					}
    					UILabel lvlLabe = LevelSlots[i].transform.Find("Level").GetComponent<UILabel>();
    					if (lvlLabe)
    					{
    						lvlLabe.alpha = tempalpha;
    					}
					}
					
				
					if(!bFlag && alpha <= 0)
					{
						bFlag = false;
						break;
					}
					else if(bFlag && alpha >= 1.0F) bFlag = false;
					yield return 0;
				}
			}
			yield return 0;
		}
	}
	
	/// <summary>
	/// With transform badges present, the level label and sprite start almost invisible so the
	/// blink coroutine fades them in; otherwise they show at full alpha.
	/// </summary>
	private void ShowLevel(int slot, int level)
	{	
		int childcount = TransformSlots[slot].transform.childCount;
		Transform tf = LevelSlots[slot].transform.Find("Level");
		if (tf)
		{
			tf.gameObject.active = true;
			UILabel levelLabel = tf.GetComponent<UILabel>();
			if (levelLabel)
			{
				levelLabel.text = level.ToString();
				if (childcount > 0)
				{
    				levelLabel.alpha = 0.001F;
    			}
    			else
    			{
    				levelLabel.alpha = 1.0F;
    			}
    		}
		}
		
		tf = LevelSlots[slot].transform.Find("SpriteLevel");
		if (tf)
		{
			tf.gameObject.active = true;
			UISprite sprite = tf.GetComponent<UISprite>();
			if (sprite)
			{
    			if (childcount > 0)
    			{
    				sprite.alpha = 0.001F;
    			}
    			else
    			{
    				sprite.alpha = 1.0F;
    			}
    
    		}
		}
	}
	
	
	private void ClearTransformSlot(int slot)
	{		
		int childcount = TransformSlots[slot].transform.GetChildCount ();
		for(int i = 0; i < childcount; ++i)
		{
			Transform transform = TransformSlots[slot].transform.GetChild (i);
			DestroyObject(transform.gameObject);
		}
	}
	
	private IEnumerator DoShowTransformLevel(int slot, int zhuanVal, bool bMaxTransform, int cardLevel)
	{
		// Waiting a moment lets children removed by ClearTransformSlot disappear before ShowLevel
		// counts them.
		yield return new WaitForSeconds (0.1f);
		
		// A card with no transform shows only its level.
		if(zhuanVal == 0)
		{
			ShowLevel(slot, cardLevel);
			yield break;
		}
		
		//增加变身内容
		int index = 0;
		if(bMaxTransform)
		{
			index = 8;
		}
		else switch(zhuanVal)
		{
			case 1: index = 7; break;
			case 2: index = 12;break;
			case 3: index = 11;break;
			case 4: index = 9;break;
			case 5: index = 8;break;
			default: break;
		}
		
		if(bMaxTransform)
		{
			// A fully transformed card gets one centred sprite; otherwise a sign sprite and the
			// number sprite sit 10 units left and right of centre.
			UISprite sprite = NGUITools.AddSprite(TransformSlots[slot], m_Atlas, m_Atlas.spriteList[index].name);
			if (sprite)
			{
				sprite.name = "max";
				sprite.MakePixelPerfect();
				sprite.transform.localPosition = new Vector3(0.0F, 0.0F, 0.0F);
			}
		}
		else
		{
			UISprite sprite = NGUITools.AddSprite(TransformSlots[slot], m_Atlas, m_Atlas.spriteList[10].name);
			if (sprite)
			{
				sprite.name = "add";
				sprite.MakePixelPerfect();
				sprite.transform.localPosition = new Vector3(-10.0F, 0.0F, 0.0F);
			}
			sprite = NGUITools.AddSprite(TransformSlots[slot], m_Atlas, m_Atlas.spriteList[index].name);
			if (sprite)
			{
				sprite.name = "number";
				sprite.MakePixelPerfect();
				sprite.transform.localPosition = new Vector3(10.0F, 0.0F, 0.0F);
			}
		}
		
		ShowLevel(slot, cardLevel);
	}
	
	private void ShowTransformLevel(int slot, int zhuanVal, bool bMaxTransform, int cardLevel)
	{
		ClearTransformSlot(slot);
		StartCoroutine(DoShowTransformLevel(slot, zhuanVal, bMaxTransform, cardLevel));	
	}
	
	/// <summary>
	/// Adds a MainPageSlot holding its index to each of the five slots. Outside guide mode each
	/// slot gets a 100 by 100 box collider; in guide mode only slot 1 gets one. Colliders added
	/// earlier are never removed.
	/// </summary>
	private void AttachComponent (bool bNewGuide)
	{
		for(int i = 0; i < 5; ++i)
		{
			//Add slot script
			if (!m_Slots [i].GetComponent<MainPageSlot>())
			{
				MainPageSlot mps = m_Slots[i].AddComponent<MainPageSlot>();
			    mps.slot = i;
			    mps.m_InstID = 0;
			}
			
			//Add box collider if did not exist
			if (!bNewGuide && !m_Slots [i].GetComponent<BoxCollider> ())
			{
				BoxCollider box = m_Slots [i].AddComponent<BoxCollider> ();
				box.size = new Vector3 (100, 100, 0);
			}
		}
		if (bNewGuide)
		{
			if (!m_Slots [1].GetComponent<BoxCollider> ())
			{
				BoxCollider box = m_Slots [1].AddComponent<BoxCollider> ();
				box.size = new Vector3 (100, 100, 0);
			}
		}
	}
    public void OnHeroBtnClick()
    {
        Globals.Instance.GUIListener.OnCardBagUIShow (CardBagUI.BagType.BT_Jiangxin, false);
    }
    public void OnLevelupBtnClick()
    {
        Globals.Instance.GUIListener.isFromLevelup2Transfrom = false;
        Globals.Instance.GUIListener.OnCardLevelupUIShow ();
    }
	public void OnTransBtnClick()
	{
        Globals.Instance.GUIListener.OnCardZhuanUIShow();
    }

    public void OnIconCollectionBtnClick()
    {
        Globals.Instance.GUIListener.OnAllCardHeadUIShow();
    }
	public void OnQuestBtnClick()
	{
		Globals.Instance.GUIListener.OnQuestUIShow (false);
	}

    public void OnActivationBtnClick ()
    {
		//没有onshow就不弹出
        if (Globals.Instance.GUIListener.activeUI == null)
        {
            // The request is sent only while no other UI is active.
            NetSender.Instance.SendNormalActGetCmd ();
        }
    }

    public void OnBeachHeadBtnClick ()
    {
        Globals.Instance.GUIListener.funcBtnUI.OnBeachHeadBtnClick ();
    }

    public void OnBattleBtnClick()
    {
		Globals.Instance.GUIListener.OnBattleUIShow (true, false);
    }
    public void OnPVPBtnClick ()
    {
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer ();
		PlayerPropertyMain pm = actor.m_property.m_mainPro;
		OthersData sd = Globals.Instance.OtherDataManager.GetOtherData (18);
		// A player whose level is below the configured value sees the level tip and cannot open
		// PvP.
		if (pm.m_level < sd.m_Value)
		{
			//弹等级不满足提示
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.PvPEnterLevelLimit);
			return;
		}
    	Globals.Instance.GUIListener.OnPvpUIShow (false);
    }

	public override void OnClose ()
	{
		StartCoroutine (DoOnClose ());
	}
	
	/// <summary>
	/// In guide mode the halves are not animated; otherwise they slide out in the opposite
	/// direction from their entry, and the callback fires after 0.4 seconds, once the 0.3-second
	/// tween ends.
	/// </summary>
	private IEnumerator DoOnClose()
	{
		if (m_MainPageType == MainPageType.MPT_MainPage && !m_bNewGuide)
		{
			iTween.MoveTo (MainPage_Wnd0, iTween.Hash ("x", 620, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
			iTween.MoveTo (MainPage_Wnd1, iTween.Hash ("x", -620, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
				
		}
		yield return new WaitForSeconds(0.4f);
		if (m_OnCommonUIClose != null)
		{
			m_OnCommonUIClose(true);
		}
	}
	
	public void OnDestroy()
	{
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer ();
		actor.Unregister (this);
	}
	
	private void OnCallDataAnalysis()
	{
		Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.BuyEnergy, null);
		Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.BattleRevive, null);
		Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.BuyPVPCoin, null);
		Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.RefreshPVPList_Allwin, null);
		Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.RefreshPVPList_NoneAllwin, null);
		Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.ReadHelp, null);
	}
}
