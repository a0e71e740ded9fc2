/*
 * Controls which UI panels exist under the scene object named "Anchor", loading each panel prefab
 * from Resources, parenting it there, setting its local position, initialising it and keeping the
 * component in a field. Most full-screen panels open through coroutines that first close the panel
 * held in GlobalObj through GlobalObjClose. That method waits for the old panel's close callback
 * before destroying it, and the caller then stores the new panel in GlobalObj. Overlays such as
 * tips, reconnect, single card, battle result and new-guide panels sit on top and never replace
 * GlobalObj. The per-panel fields double as existence flags: once Unity destroys a panel, its
 * field compares equal to null, so the next call recreates it. EnterBattleBalance sequences the
 * end of a battle through result, balance and add-friend panels, then returns to the stage list or
 * an activity.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GUIListener : MonoBehaviour
{
    /// <summary>
    /// The single full-screen panel currently open. Every coroutine that opens a full-screen panel
    /// first closes this one, then overwrites the field with the new panel. Direct Destroy calls
    /// elsewhere leave the field pointing at the destroyed object, which then compares equal to
    /// null.
    /// </summary>
    public CommonUI				GlobalObj;
    public LoginUI				loginUI;
    [HideInInspector]
    public FuncBtn				funcBtnUI;
    /// <summary>
    /// EnterBattleScene and CloseMainInfoUI do not use this field; they look the background up by
    /// its object name "MainBackground".
    /// </summary>
    public GameObject			MainBackground;
    [HideInInspector]
    public UIMainInfo			mainInfoUI;

    [HideInInspector]
    public UIMainPage			mainPageUI;	//主场景UI
    [HideInInspector]
    public BattleUI				battleUI;
	[HideInInspector] 
	public AllCardHeadUI		allCardHeadUI;
	[HideInInspector]
    public BattleSceneUI		battleSceneUI;
	
    [HideInInspector]
    public CardBagUI			cardBagUI;
    [HideInInspector]
    public SingleCardUI			singleCardUI;

    [HideInInspector]
    public BattleResultUI		battleResultUI;
    [HideInInspector]
    public BattleBalanceUI		battleBalanceUI;
	
	[HideInInspector]
	public SocialUI             friendUI;
	[HideInInspector]
	public SocialMessageUI		socialMsgUI;
	
	[HideInInspector]
	public CardLevelupUI        cardLvlup;
	[HideInInspector]
	public SelectCardLevelupUI  selectCardLvlup;
	[HideInInspector]
	public SelectSacrificeUI	selectSacrificeUI;
	
	[HideInInspector]
	public CardZhuanUI			cardZhuanUI;
	
	[HideInInspector]
	public ActiveUI				activeUI;
	[HideInInspector]
	public QuestUI				questUI;
	
	[HideInInspector]
	public ItemUI				itemUI;
	
	[HideInInspector]
	public ShopUI				shopUI;
	[HideInInspector]
	public DrawCardUI			drawCardUI;
	[HideInInspector]
	public AddConcernUI			addConcernUI;
	[HideInInspector]
	public DrawCardScene		drawCardScene;
	[HideInInspector]
	public SelectRoleUI			selectRoleUI;
	[HideInInspector]
	public IntroduceUI			introduceUI;
	[HideInInspector]
	public LevelupUI			levelupUI;
	[HideInInspector]
	public TipsUI				tipsUI;
	[HideInInspector]
	public TipSpeedUp			tipSpeedupUI;
	[HideInInspector]
	public ReconnectUI			reconnectUI;
	[HideInInspector]
	public MailUI				mailUI;
	[HideInInspector]
	public HelpUI				helpUI;
	[HideInInspector]
	public PVPUI				pvpUI;
	[HideInInspector]
	public NewGuideUI			newGuideUI;
	[HideInInspector]
	public BeachHeadMainUI		beachHeadMainUI;
	[HideInInspector]
	public BeachHeadBuildUI		beachHeadBuildUI;
	[HideInInspector]
	public BeachHeadSelectCard	beachHeadSelectCard;
	[HideInInspector]
	public BeachHeadMineUI		beachHeadMineUI;
	[HideInInspector]
	public BeachHeadOccupyUI	beachHeadOccupyUI;
	[HideInInspector]
	public BeachHeadConquersUI	beachHeadConquersUI;
	[HideInInspector]
	public AccumulateLoginUI	accumulateLoginUI;
	[HideInInspector]
	public BulletinUI			bulletinUI;
	[HideInInspector]
	public FriendDetailUI		friendDetailUI;
	[HideInInspector]
	public SettingsUI			settingsUI;
	[HideInInspector]
	public RankUI				rankUI;


	[HideInInspector]
	public bool					inNewGuide;
	public bool 				BtnFuncLocked;
	public bool					isFromLevelup2Transfrom;
	/// <summary>
	/// Recorded by OnBattleResultUIShow when it creates the result panel, and later passed to the
	/// balance panel's InitData in DoBattleBalance.
	/// </summary>
	private bool				isBattleWin;
	
    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
    }
	
	//战斗结束返回主场景，等待战斗结果返回
	public void EnterBattleBalance(myth.RewardProto info, BriefPlayersInfo helper, int level, int exp, int energy, int reviveCost)
	{
		// Returns at once; the whole post-battle sequence runs in the DoBattleBalance coroutine
		// over later frames.
		StartCoroutine(DoBattleBalance(info, helper, level, exp, energy,
                                       reviveCost));
	}
	
	/// <summary>
	/// Runs three waits in order: result panel, balance panel, then an optional add-friend prompt.
	/// Each wait resets the shared local bShow to true, installs a callback that sets it from the
	/// panel, and yields one frame at a time until the panel reports false. Without the reset, a
	/// wait would end at once because the previous panel left bShow false.
	/// </summary>
	IEnumerator DoBattleBalance(myth.RewardProto info,
                                BriefPlayersInfo helper, int level, int exp,
                                int energy, int reviveCost)
	{
        // Gives the battle scene 0.2 seconds before the result panel appears.
        yield return new WaitForSeconds(.2f);
		
		// Always passes true as the win flag here. isBattleWin only changes if this call actually
		// creates the result panel; if one already exists, both the panel and isBattleWin are left
		// as they were.
		OnBattleResultUIShow(true, reviveCost);
        bool bShow = true;
		// The anonymous delegate captures the local bShow, so the panel's callback directly ends
		// the loop below.
		battleResultUI.m_BattleResultShow = delegate(bool show) {
				bShow = show;
		};
		
		// yield return 0 resumes next frame, so this polls once per frame until the result panel's
		// callback passes false.
		while(bShow)
		{
			yield return 0;
		}
		
		// The result panel is destroyed before the balance panel is created, then unused assets
		// are unloaded to free what the result screen used.
		Destroy(battleResultUI.gameObject);
		Resources.UnloadUnusedAssets();

        bShow = true;
		OnBattleBalanceUIShow();
		// InitData only runs if the balance panel was created; the callback assignment below
		// assumes it exists.
		if(battleBalanceUI != null)
		{
			battleBalanceUI.InitData(info, level, exp, energy, isBattleWin);
		}
		
		battleBalanceUI.m_BattleBalanceShow = delegate(bool show) {
				bShow = show;
		};
		
		while(bShow)
		{
			yield return 0;
		}
		
		// With auto battle enabled, the balance panel is kept, the main-page music is not
		// switched, and the add-friend prompt is skipped.
		if(!Globals.Instance.AutoBattleManager.isEnableAutoBattle())
		{
			Destroy(battleBalanceUI.gameObject, 0.01f);
		}
		
		
		// Passing false lets EnterMainUI also schedule the battle scene UI for destruction 0.05
		// seconds later.
		EnterMainUI(false);
		
		if(!Globals.Instance.AutoBattleManager.isEnableAutoBattle())
		{
			Globals.Instance.SoundManager.NotifySoundSwitch(SoundManager.SoundType.MainPageSound);
			
		}
		
		// The prompt appears only when a helper joined the battle and that helper is not already a
		// friend of the main player. It is opened through OnAddConcernUIShow, so it replaces
		// GlobalObj.
		if(helper != null && !Globals.Instance.AutoBattleManager.isEnableAutoBattle())
		{
			Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyFriend pf = mainPlayer.m_property.m_FriendPro;
			if(!pf.IsFriend(helper.id))
			{
				bShow = true;
				OnAddConcernUIShow(helper);
				addConcernUI.m_OnAddConcernUIShow = delegate(bool show) {
					bShow = show;
				};
				
				while(bShow)
				{
					yield return 0;
				}
				
				// Removes the prompt once its callback reports it hidden. GlobalObj still refers
				// to it until another panel takes its place.
				Destroy(addConcernUI.gameObject);
				
				
				
			}
			
		}
		
		
		//判断离开战斗的场景
		int stageType = battleSceneUI.m_iLeaveStageType;
		int stageID = battleSceneUI.m_StageID;
		// Stage types 0 and 1 return to the stage list; type 2 asks the server for activity items
		// with the stage ID; any other value does nothing further.
		if(stageType == 0  || stageType == 1)//正常 精英
		{
			
			// bInit is false, so the battle panel is created without loading the stage list or the
			// boss view. The panel is created inside a coroutine that may first wait on
			// GlobalObjClose, so this loop polls every frame until battleUI exists.
			OnBattleUIShow(false);
			while(battleUI == null)
			{
				yield return 0;
			}
			battleUI.BackToBattleUIFromStage(stageID, stageType);
		}
		else if(stageType == 2)//活动
		{
			NetSender.Instance.SendNormalActGetItemCmd(stageID, false);
		}

	}
	
	
	//返回主场景
	public void EnterMainUI(bool bLogin = false)
    {
		// Creates the function-button and main-info panels on first use, otherwise re-shows them.
		// bLogin true keeps any battle scene UI alive; the battle result panel is scheduled for
		// removal in either case.
		if(funcBtnUI == null)
		{
			OnFuncBtnUIShow();
		}
		else
		{
            // Sets both the legacy active flag and every child's active state, so the whole button
            // hierarchy reappears.
            funcBtnUI.gameObject.active = true;
			funcBtnUI.gameObject.SetActiveRecursively(true);
		}
        
		if(mainInfoUI == null)
		{
			OnMainInfoUIShow();
		}else
		{
			SetEnableMainInfoUI(true);
		}
		
		//关闭战斗场景
		if(!bLogin && battleSceneUI != null)
		{
			// The 0.05 second delay postpones destruction; battleSceneUI stays non-null until it
			// runs.
			Destroy(battleSceneUI.gameObject, 0.05f);
		}
		
		if(battleResultUI != null)
		{
			Destroy(battleResultUI.gameObject, 0.05f);
		}
		
		if(!Globals.Instance.AutoBattleManager.isEnableAutoBattle())
		{
			Globals.Instance.SoundManager.NotifySoundSwitch(SoundManager.SoundType.MainPageSound);
			
		}
		
	}
	
	//进入战斗场景
    public void EnterBattleScene()
    {
		//关闭主场景
		if(GlobalObj != null)
		{
			// Destroys the current full-screen panel immediately, without its OnClose transition.
			// Then it hides the button bar, the main info panel and the background found by name.
			Destroy(GlobalObj.gameObject);
		}
			
		SetEnableFuncBtnUI(false);
		SetEnableMainInfoUI(false);
		
		// GameObject.Find only returns active objects, so once hidden the background is not found
		// again; the if guards the null result.
		GameObject mainBack = (GameObject) GameObject.Find("MainBackground");
		if(mainBack)
			mainBack.active = false;
	}
	
	/// <summary>
	/// Does the same as EnterBattleScene except the function-button bar stays as it is.
	/// </summary>
	public void CloseMainInfoUI()
	{
		if(GlobalObj != null)
		{
			Destroy(GlobalObj.gameObject);
		}
		
		SetEnableMainInfoUI(false);
		GameObject mainBack = (GameObject) GameObject.Find("MainBackground");
		if(mainBack)
			mainBack.active = false;
	}
	
	//离开战斗场景
	public void LeaveBattleScene()
	{
		//关闭战斗界面
		if(battleSceneUI != null)
		{
			// Only the battle scene UI is destroyed; other panels stay as they are.
			Destroy(battleSceneUI.gameObject);
		}
	}
	
	//显示按钮界面
	public void OnFuncBtnUIShow()
    {
		// Creates the button bar once under "Anchor", named "Panel-FuncBtn", at local (0, 37, 35).
		// Each call re-activates it and calls its Init.
		if(funcBtnUI == null)
		{
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Panel-FuncBtn"));
	        obj.name = "Panel-FuncBtn";
	        obj.transform.parent = GameObject.Find("Anchor").transform;
	        obj.transform.localPosition = new Vector3(0, 37, 35);
            funcBtnUI = obj.GetComponent<FuncBtn>();
		}
		
		if(funcBtnUI != null)
		{
			SetEnableFuncBtnUI(true);
		}
		funcBtnUI.Init();
	}
	
	//设置是否显示主场景按钮
	public void SetEnableFuncBtnUI(bool flag)
	{
		// Does nothing when the bar was never created. Showing it also calls Init so its contents
		// refresh.
		if(funcBtnUI != null)
		{
			funcBtnUI.gameObject.SetActiveRecursively(flag);
		    if(flag)
            {
                funcBtnUI.Init();
            }
		}
	}
	
	/// <summary>
	/// Creates the main info panel once at local (0, 0, 30). OnShow is called on every call,
	/// whether or not the panel was just created.
	/// </summary>
	public void OnMainInfoUIShow()
	{
		if(mainInfoUI == null)
		{
			GameObject go = (GameObject)Instantiate(Resources.Load("GUI/Panel-Maininfo"));
			go.name = "Panel-Maininfo";
	        go.transform.parent = GameObject.Find("Anchor").transform;
	        go.transform.localPosition = new Vector3(0, 0, 30);
            mainInfoUI = go.GetComponent<UIMainInfo>();
		}
		mainInfoUI.OnShow();
	}
	
	//主场景的人物基本信息
	public void SetEnableMainInfoUI(bool flag)
	{
		// Does nothing when the panel was never created. Showing it calls OnShow again.
		if(mainInfoUI != null)
		{
			mainInfoUI.gameObject.SetActiveRecursively(flag);
			
			if(flag)
			{
				mainInfoUI.OnShow();
			}
		}
	}
	
	public void OnBattleSceneUIShow(bool flag = true)
	{
        // true creates the battle scene UI if it is missing, clearing effect audio first; an
        // existing one is left as it is. false schedules its destruction 0.05 seconds later.
        if(flag)
		{
			if(battleSceneUI == null)
			{
				Globals.Instance.SoundManager.ClearEffectAudio();
		        GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/BattleSceneUI"));
		        obj.transform.parent = GameObject.Find("Anchor").transform;
		        obj.transform.localPosition = new Vector3(0, 0, 20);
                battleSceneUI = obj.GetComponent<BattleSceneUI>();
			}
		}
		else
		{
	        if(battleSceneUI != null)
		    {
			    Destroy(battleSceneUI.gameObject, 0.05f);
		    }
		}
	}	
	
	//创建主场景
	public void OnFirstMainPageShow(UIMainPage.MainPageType type, bool bNewGuide)
	{
		// Runs DoOnMainPageShow with bFirst true, marking the first main-page display.
		StartCoroutine(DoOnMainPageShow(type, true, bNewGuide));	
	}
	
	public void OnMainPageShow(UIMainPage.MainPageType type, bool bNewGuide = false)
	{
		// Same as OnFirstMainPageShow but with bFirst false; the new-guide flag defaults to off.
		StartCoroutine(DoOnMainPageShow(type, false, bNewGuide));	
	}
	
	/// <summary>
	/// Unlike the other panel openers, this one instantiates the new main page before closing the
	/// old GlobalObj. For a short time both exist, and the new one becomes GlobalObj only after the
	/// old close completes. OnShow then runs every call, even when the main page already existed.
	/// </summary>
	IEnumerator DoOnMainPageShow(UIMainPage.MainPageType type, bool bFirst, bool bNewGuide)
	{
        if(mainPageUI == null)
		{
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/UI-MainPage"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, -46, 31);
            mainPageUI = obj.GetComponent<UIMainPage>();
			
			//用于关键事件资源卸载
			if(GlobalObj != null)
			{
				// Waits for the previous panel's close callback and scheduled destruction before
				// registering the main page.
				yield return StartCoroutine(GlobalObjClose());
			}
			GlobalObj = mainPageUI;
		}
		
		mainPageUI.OnShow(type, bFirst, bNewGuide);
	}
	
	//打开战斗界面
	public void OnBattleUIShow(bool bInit, bool bNewGuide = false, int type = 0)
	{
		// bInit chooses whether the new battle panel is initialised; type selects what it
		// initialises to.
		StartCoroutine(DoOnBattleUIShow(bInit,bNewGuide, type));	
	}

	/// <summary>
	/// When the battle panel is missing it closes GlobalObj, creates the panel at local (0, 18, 20)
	/// and registers it. When the panel already exists, nothing is rebuilt; BtnFuncLocked is
	/// cleared after 0.5 seconds.
	/// </summary>
	IEnumerator DoOnBattleUIShow(bool bInit, bool bNewGuide, int type)
	{
		if(battleUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Panel-Battle"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            battleUI = obj.GetComponent<BattleUI>();
			
			if(bInit)
			{
				// type 0 loads the stage list with the new-guide flag; type 1 opens the boss view;
				// other values leave the panel uninitialised.
				if(type == 0)
				{
					battleUI.InitFubenList(bNewGuide);
				}
				else if(type == 1) 
				{
					battleUI.OnBossBtnClick();
				}
			}
			
			GlobalObj = battleUI;
			
		}
		else
		{
			// This is the only place in this coroutine where BtnFuncLocked is cleared; the
			// creation branch leaves it unchanged.
			yield return new WaitForSeconds(.5f);
			BtnFuncLocked = false;
		}
	}
	
	public void OnBattleUIShowFromActive(int act, int index)
	{
		StartCoroutine(DoOnBattleUIShowFromActive(act, index));	
	}
	
	/// <summary>
	/// Opens the battle panel straight into friend selection for the given act and index. If the
	/// battle panel already exists, the call does nothing.
	/// </summary>
	IEnumerator DoOnBattleUIShowFromActive(int act, int index)
	{
		if(battleUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Panel-Battle"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            battleUI = obj.GetComponent<BattleUI>();
			
			battleUI.OnSelectFriendShowFromActive(act, index);
			GlobalObj = battleUI;
		}
	}
	
	//打开武将表
	public void OnAllCardHeadUIShow()
	{
		StartCoroutine(DoOnAllCardHeadUIShow());
	}
	
	/// <summary>
	/// Opens the card catalogue panel as the new GlobalObj. Nothing happens if it is already open.
	/// </summary>
	IEnumerator DoOnAllCardHeadUIShow()
	{
		if(allCardHeadUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/AllCardHeadUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            allCardHeadUI = obj.GetComponent<AllCardHeadUI>();
			
			allCardHeadUI.Init();
			GlobalObj = allCardHeadUI;
		}
	}
	
	//打开卡包界面
	public void OnCardBagUIShow(CardBagUI.BagType type, bool bNewGuide = false)
	{
		StartCoroutine(DoOnCardBagUIShow(type, bNewGuide));
	}
	
	/// <summary>
	/// Opens the card bag of the requested type as the new GlobalObj. Nothing happens if a card bag
	/// already exists, so a different bag type is not shown.
	/// </summary>
	IEnumerator DoOnCardBagUIShow(CardBagUI.BagType type, bool bNewGuide)
	{
		if(cardBagUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/CardBagUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            cardBagUI = obj.GetComponent<CardBagUI>();
			
			// The second argument is always 0 from this method.
			cardBagUI.Init(type, 0, bNewGuide);
			GlobalObj = cardBagUI;
		}
	}
	
	//合成界面
	public void OnExplodeCardUIShow(CardBagUI.BagType type, bool bNewGuide)
	{
		StartCoroutine(DoOnExplodeCardUIShow(type, bNewGuide));
	}
	
	/// <summary>
	/// Creates the same CardBagUI prefab and calls Init exactly as DoOnCardBagUIShow does; only the
	/// bag type passed in differs.
	/// </summary>
	IEnumerator DoOnExplodeCardUIShow(CardBagUI.BagType type, bool bNewGuide)
	{
		if(cardBagUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/CardBagUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            cardBagUI = obj.GetComponent<CardBagUI>();
			
			cardBagUI.Init(type, 0, bNewGuide);
			GlobalObj = cardBagUI;
		}
	}

	/// <summary>
	/// An overlay at local z 7 that is not registered as GlobalObj. true creates it once; false
	/// destroys it if present.
	/// </summary>
	public void OnSingleCardUIShow(bool bShow)
	{
		if(bShow)
		{
			if(singleCardUI == null)
			{
		        GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/SingleCardUI"));
		        obj.transform.parent = GameObject.Find("Anchor").transform;
		        obj.transform.localPosition = new Vector3(0, 0, 7);
                singleCardUI = obj.GetComponent<SingleCardUI>();	
			}
		}
		else
		{
			if(singleCardUI != null)
			{
				Destroy(singleCardUI.gameObject);
			}
		}
	}
	
	//显示战斗结束
	public void OnBattleResultUIShow(bool bWin, int cost)
	{
		// Clears the auto-battle in-battle flag and restores normal time scale before showing the
		// result. The panel is created and OnShow called only when none exists; a second call is
		// ignored.
		Globals.Instance.AutoBattleManager.m_bInBattle = false;
		Time.timeScale = 1.0f;
		if(battleResultUI == null)
		{
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/BattleResultUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 0, 15);
            battleResultUI = obj.GetComponent<BattleResultUI>();	
		    battleResultUI.OnShow(bWin, cost);
			isBattleWin = bWin;
        }
	}
	
	/// <summary>
	/// Overload used with silver and experience. It restores time scale but, unlike the cost
	/// overload, leaves AutoBattleManager.m_bInBattle untouched.
	/// </summary>
	public void OnBattleResultUIShow(bool bWin, int silver, int exp)
	{
		Time.timeScale = 1.0f;
		if(battleResultUI == null)
		{
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/BattleResultUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 0, 15);
            battleResultUI = obj.GetComponent<BattleResultUI>();	
		    battleResultUI.OnShow(bWin, silver, exp);
			isBattleWin = bWin;
        }
	}

	//显示战斗报表
	public void OnBattleBalanceUIShow()
	{
		// Only creates the balance panel and names it "BattleBalanceUI"; callers such as
		// DoBattleBalance supply its data through InitData.
		if(battleBalanceUI == null)
		{
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/BattleBalanceUI"));
		    obj.name = "BattleBalanceUI";
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 0, 10);
            battleBalanceUI = obj.GetComponent<BattleBalanceUI>();	
        }
	}

    //打开好友界面
	public void OnSocialUIShow(bool isMyConcern = true)
	{
		StartCoroutine(DoOnSocialUIShow(isMyConcern));
	}
	
	/// <summary>
	/// isMyConcern true opens the followed-players list, false the add-follow list. An existing
	/// social panel is reused unchanged, and BtnFuncLocked is cleared after 0.5 seconds.
	/// </summary>
	IEnumerator DoOnSocialUIShow(bool isMyConcern)
	{
		if(friendUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Friend/SocialUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            friendUI = obj.GetComponent<SocialUI>();
			// The list type is chosen only when the panel is created; opening again with another
			// flag does not switch it.
			if(isMyConcern)
			{
				friendUI.Init(SocialUI.UIType.MyConcern);
			}
			else
			{
				friendUI.Init(SocialUI.UIType.AddConcern);
			}
			GlobalObj = friendUI;
		
		}
		else
		{
			yield return new WaitForSeconds(.5f);
			BtnFuncLocked = false;
		}
	}
	
	//打开好有留言界面
	public void OnSoicalMsgUIShow()
	{
		StartCoroutine(DoOnSoicalMsgUIShow());
	}
	
	/// <summary>
	/// Opens the social message panel as the new GlobalObj; a second call while it exists does
	/// nothing.
	/// </summary>
	IEnumerator DoOnSoicalMsgUIShow()
	{
		if(socialMsgUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Friend/SocialMessageUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            socialMsgUI = obj.GetComponent<SocialMessageUI>();
			socialMsgUI.Init();
			
			GlobalObj = socialMsgUI;
		}
	}
	
	public void OnCardLevelupUIShow(int instID = -1, List<int> cardList = null)
	{
		StartCoroutine(DoOnCardLevelupUIShow(instID, cardList));
	}
	
	/// <summary>
	/// instID defaults to -1 and cardList to null through OnCardLevelupUIShow; both are passed to
	/// Init unchanged.
	/// </summary>
	IEnumerator DoOnCardLevelupUIShow(int instID, List<int> cardList)
	{
		if(cardLvlup == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/CardLevelup/CardLevelupUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            cardLvlup = obj.GetComponent<CardLevelupUI>();
			
			cardLvlup.Init(instID, cardList);	
			GlobalObj = cardLvlup;
		}
	}
	
	public void OnSelectCardLevelupUIShow(int quality, int instID, SelectCardLevelupUI.SelectCardFromType type, bool bNewGuide = false)
	{
		StartCoroutine(DoOnSelectCardLevelupUIShow(quality, instID, type, bNewGuide));
	}
	
	/// <summary>
	/// The fourth Init argument is always 0 from here. Nothing happens if the selection panel
	/// already exists.
	/// </summary>
	IEnumerator DoOnSelectCardLevelupUIShow(int quality, int instID, SelectCardLevelupUI.SelectCardFromType type, bool bNewGuide)
	{
		if(selectCardLvlup == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/CardLevelup/SelectCardLevelupUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            selectCardLvlup = obj.GetComponent<SelectCardLevelupUI>();
			
			selectCardLvlup.Init(quality, instID, type, 0, bNewGuide);
			GlobalObj = selectCardLvlup;
		}
	}
	
	public void OnSelectSacrificeUIShow(int instID, List<int> cardlist)
	{
		StartCoroutine(DoOnSelectSacrificeUIShow(instID, cardlist));
	}
	
	/// <summary>
	/// Opens the sacrifice selection for card instID with the given card list, replacing GlobalObj.
	/// </summary>
	IEnumerator DoOnSelectSacrificeUIShow(int instID, List<int> cardlist)
	{
		if(selectSacrificeUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/CardLevelup/SelectSacrificeUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            selectSacrificeUI = obj.GetComponent<SelectSacrificeUI>();

			selectSacrificeUI.Init(instID, cardlist);
			GlobalObj = selectSacrificeUI;
		}
	}

	public void OnCardZhuanUIShow(int instID = -1)
	{
		StartCoroutine(DoOnCardZhuanUIShow(instID));
	}
	
	/// <summary>
	/// instID defaults to -1 through OnCardZhuanUIShow and is passed to Init unchanged.
	/// </summary>
	IEnumerator DoOnCardZhuanUIShow(int instID)
	{
		if(cardZhuanUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/CardLevelup/CardZhuanUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            cardZhuanUI = obj.GetComponent<CardZhuanUI>();

			cardZhuanUI.Init(instID);
			GlobalObj = cardZhuanUI;
		}
	}
	
	public void OnActiveUIShow(myth.NormalActivitiesProto info, bool bInit)
	{
		StartCoroutine(DoOnActiveUIShow(info, bInit));
	}
	
	/// <summary>
	/// Creating the panel and initialising it are separate steps. An existing activity panel can be
	/// re-initialised with new info, and bInit false creates it without data.
	/// </summary>
	IEnumerator DoOnActiveUIShow(myth.NormalActivitiesProto info, bool bInit)
	{
		if(activeUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Active/ActiveUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            activeUI = obj.GetComponent<ActiveUI>();
			GlobalObj = activeUI;
		}
		
		if(bInit)
		{
			activeUI.Init(info);
		}
	}


	public void OnPVPRankUIShow(myth.BriefPlayersProto info)
	{
		StartCoroutine(DoOnPVPRankUIShow(info));
	}

	/// <summary>
	/// Opens the rank panel with the given player list and turns the main info panel back on. An
	/// existing rank panel is left as it is.
	/// </summary>
	IEnumerator DoOnPVPRankUIShow(myth.BriefPlayersProto info)
	{

		if(rankUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
			GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/RankUI"));
			obj.transform.parent = GameObject.Find("Anchor").transform;
			obj.transform.localPosition = new Vector3(0, 18, 20);
			rankUI = obj.GetComponent<RankUI>();
			
			rankUI.Init(info);
			GlobalObj = rankUI;
			
			SetEnableMainInfoUI(true);
		}

	}
	
	public void OnActiveUIVipRewardShow()
	{
		StartCoroutine(DoOnActiveUIVipRewardShow());
	}
	
	/// <summary>
	/// Creates the activity panel if needed, then always switches it to the VIP gift view.
	/// </summary>
	IEnumerator DoOnActiveUIVipRewardShow()
	{
		if(activeUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Active/ActiveUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            activeUI = obj.GetComponent<ActiveUI>();
			GlobalObj = activeUI;
		}
		
		if(activeUI != null)
		{
			activeUI.InitVipGift();
		}
	}
	
	public void OnQuestUIShow(bool bNewGuide = false)
	{
		StartCoroutine(DoOnQuestUIShow(bNewGuide));
	}
	
	/// <summary>
	/// Opens the quest panel with the new-guide flag, replacing GlobalObj. Nothing happens if it is
	/// already open.
	/// </summary>
	IEnumerator DoOnQuestUIShow(bool bNewGuide)
	{
		if(questUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Quest/QuestUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            questUI = obj.GetComponent<QuestUI>();
			
			questUI.Init(bNewGuide);
			GlobalObj = questUI;
		}
		
	}
	
	public void OnItemUIShow()
	{
		StartCoroutine(DoOnItemUIShow());
	}
	
	/// <summary>
	/// Opens the item panel as the new GlobalObj.
	/// </summary>
	IEnumerator DoOnItemUIShow()
	{
		if(itemUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Item/ItemUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            itemUI = obj.GetComponent<ItemUI>();
			itemUI.Init();
			GlobalObj = itemUI;
		}
		
		// Ends the coroutine one frame later than the other openers; nothing follows it.
		yield return 0;
	}

	/// <summary>
	/// Shared close step. It installs the completion callback before calling OnClose, so a panel
	/// that reports completion during OnClose is still seen. It then polls once per frame and
	/// schedules destruction 0.05 seconds after the callback fires. If the panel never calls
	/// m_OnCommonUIClose, this loop never ends and the caller never creates its new panel.
	/// GlobalObj itself is not changed here.
	/// </summary>
	IEnumerator GlobalObjClose()
	{
		bool bEnd = false;
		GlobalObj.m_OnCommonUIClose = delegate(bool bFinish) 
		{
			bEnd = true;
		};
		GlobalObj.OnClose();
		while(!bEnd)
		{
			yield return null;
		}
		// Destruction is delayed, so the old panel and its field remain non-null for 0.05 seconds
		// after this returns.
		DestroyObject(GlobalObj.gameObject, 0.05f);
	}

	public void OnShopUIShow()
	{
		StartCoroutine(DoOnShopUIShow());
	}
	
	/// <summary>
	/// Opens the shop as GlobalObj and turns main info on. If the shop already exists,
	/// BtnFuncLocked is cleared after 0.5 seconds instead.
	/// </summary>
	IEnumerator DoOnShopUIShow()
	{
		if(shopUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Shop/ShopUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            shopUI = obj.GetComponent<ShopUI>();
			
			shopUI.Init();
			GlobalObj = shopUI;
			SetEnableMainInfoUI(true);
		}
		else
		{
			yield return new WaitForSeconds(.5f);
			BtnFuncLocked = false;
		}
	}
	
	/// <summary>
	/// Refreshes the VIP display only while a shop panel exists; otherwise the call has no effect.
	/// </summary>
	public void OnUpdateVipData()
	{
		if(shopUI != null)
		{
			shopUI.OnVipShow();
		}
	}
	
	public void OnDrawCardUIShow(myth.CardDrawActivitiesProto info, bool bNewGuide)
	{
		StartCoroutine(DoOnDrawCardUIShow(info, bNewGuide));
	}
	
	/// <summary>
	/// Opens the draw-card panel with the activity info and new-guide flag. An existing draw panel
	/// is left unchanged.
	/// </summary>
	IEnumerator DoOnDrawCardUIShow(myth.CardDrawActivitiesProto info, bool bNewGuide)
	{
		if(drawCardUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Shop/DrawCardUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            drawCardUI = obj.GetComponent<DrawCardUI>();
			
			drawCardUI.Init(info, bNewGuide);
			GlobalObj = drawCardUI;
		}
	}
	
	public void OnAddConcernUIShow(BriefPlayersInfo info)
	{
		StartCoroutine(DoOnAddConcernUIShow(info));
	}
	
	/// <summary>
	/// Replaces GlobalObj with the follow prompt for the given player. DoBattleBalance relies on
	/// this to show the post-battle helper prompt.
	/// </summary>
	IEnumerator DoOnAddConcernUIShow(BriefPlayersInfo info)
	{
		if(addConcernUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Friend/AddConcernUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            addConcernUI = obj.GetComponent<AddConcernUI>();
			
			addConcernUI.Init(info);
			GlobalObj = addConcernUI;
		}
	}
	
	public void OnDrawCardScene(myth.CardDrawedProto info, bool bNewGuide)
	{
		StartCoroutine(DoOnDrawCardScene(info, bNewGuide));
	}
	
	/// <summary>
	/// Always rebuilds the draw result scene. It removes any single-card overlay and any previous
	/// draw scene first, then closes GlobalObj, and the new scene becomes GlobalObj.
	/// </summary>
	IEnumerator DoOnDrawCardScene(myth.CardDrawedProto info, bool bNewGuide)
	{
		//先将现有的情况都旧版本
		if(singleCardUI != null)
		{
			Destroy(singleCardUI.gameObject);
		}
		
		if(drawCardScene != null)
		{
			// DestroyImmediate makes drawCardScene compare equal to null in this same frame. Plain
			// Destroy would wait until frame end, the check below would still see the old scene,
			// and nothing new would be created.
			DestroyImmediate(drawCardScene.gameObject);
		}
		
		if(drawCardScene == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
			
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Shop/DrawCardScene"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            drawCardScene = obj.GetComponent<DrawCardScene>();
			
			drawCardScene.OnShow(info, bNewGuide);
			GlobalObj = drawCardScene;
		}
	}
	
	/// <summary>
	/// The role selection panel is created at local z 25 in SelectCard mode and is not registered
	/// as GlobalObj. false destroys it.
	/// </summary>
	public void OnSelectRoleUIShow(bool show)
	{
		if(show)
		{
			if(selectRoleUI == null)
			{
				if(GlobalObj != null)
				{
					// The current panel is destroyed directly, without the OnClose transition used
					// by GlobalObjClose.
					Destroy(GlobalObj.gameObject);
				}
		        GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Login/SelectRoleUI"));
		        obj.transform.parent = GameObject.Find("Anchor").transform;
		        obj.transform.localPosition = new Vector3(0, 0, 25);
				
                selectRoleUI = obj.GetComponent<SelectRoleUI>();
				selectRoleUI.Init(SelectRoleUI.UIType.SelectCard);
			}
		}
		else
		{
			if(selectRoleUI != null)
			{
				Destroy(selectRoleUI.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Same pattern as OnSelectRoleUIShow. The panel is named "IntroduceUI" and placed at local z
	/// -20.
	/// </summary>
	public void onIntroduceUIShow(bool show, int beginIndex)
	{
		if(show)
	    {
            if(introduceUI == null)
			{
				if(GlobalObj != null)
				{
					Destroy(GlobalObj.gameObject);
				}
                GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/IntroduceUI/IntroduceUI"));
                introduceUI = obj.GetComponent<IntroduceUI>();
                // The start page is assigned right after instantiation, before the panel is
                // parented and positioned.
                introduceUI.beginPage = beginIndex;
                obj.name = "IntroduceUI";
                obj.transform.parent = GameObject.Find("Anchor").transform;
                obj.transform.localPosition = new Vector3(0, 0, -20);
			}
	    }
		else
    	{
	        if(introduceUI != null)
	        {
		        Destroy(introduceUI.gameObject);
	        }
        }	
	}
	
	public void OnLevelupUIShow(int curLevel, int level,int energy)
	{
		StartCoroutine(DoOnLevelupUIShow(curLevel, level, energy));
	}
	
	/// <summary>
	/// Opens the player level-up panel at local z 5 with the previous level, new level and energy,
	/// replacing GlobalObj.
	/// </summary>
	IEnumerator DoOnLevelupUIShow(int curLevel, int level, int energy)
	{
		if(levelupUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/LevelupUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 0, 5);
            levelupUI = obj.GetComponent<LevelupUI>();
			
			levelupUI.Init(curLevel, level, energy);
			GlobalObj = levelupUI;
		}
	}
	
	/// <summary>
	/// Only one tip can exist; while tipsUI is non-null, further calls are ignored along with their
	/// type and arguments. The local z depends on the type: QuitGame 0, GetCard 2, any other 5.
	/// </summary>
	public void OnTipsUIShow(TipsUI.TipType type, string[] strArgs = null)
	{
		if(tipsUI == null)
		{
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/TipsUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
			if(type == TipsUI.TipType.QuitGame)
			{
		        obj.transform.localPosition = Vector3.zero;
			}
			else if(type == TipsUI.TipType.GetCard)
			{
				obj.transform.localPosition = new Vector3(0, 0, 2);
			}
			else
			{
				obj.transform.localPosition = new Vector3(0, 0, 5);
			}
            tipsUI = obj.GetComponent<TipsUI>();
			tipsUI.Init(type, strArgs);
		}
	}
	
	/// <summary>
	/// Creates the speed-up tip once and initialises it with the given type. A second call while it
	/// exists is ignored.
	/// </summary>
	public void OnTipSpeedUpIShow(TipSpeedUp.TipSpeedupType type){
		if(tipSpeedupUI == null){
			GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/TipSpeedUp"));
			// No local position is set, so the tip keeps the world position it had when reparented
			// under "Anchor".
			obj.transform.parent = GameObject.Find("Anchor").transform;
			
			tipSpeedupUI = obj.GetComponent<TipSpeedUp>();
			tipSpeedupUI.init(type);
		}
	}
	
	/// <summary>
	/// Same as OnTipsUIShow except that other tip types are placed at local z -50 instead of 5.
	/// </summary>
	public void OnMyTipsUIShow(TipsUI.TipType type, string[] strArgs = null)
	{
		if(tipsUI == null)
		{
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/TipsUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
			
			if(type == TipsUI.TipType.QuitGame)
			{
		        obj.transform.localPosition = Vector3.zero;
			}
			else if(type == TipsUI.TipType.GetCard)
			{
				obj.transform.localPosition = new Vector3(0, 0, 2);
			}
			else
			{
				obj.transform.localPosition = new Vector3(0, 0, -50);
			}
			
			tipsUI = obj.GetComponent<TipsUI>();
			tipsUI.Init(type, strArgs);
		}
	}
	
	/// <summary>
	/// true creates the reconnect overlay at the anchor origin, switches to battle music when a
	/// battle scene UI exists, and removes any open tip after 0.1 seconds. false removes the
	/// overlay after 0.1 seconds.
	/// </summary>
	public void OnReconnectUIShow(bool show)
	{
		if(show)
		{
			if(reconnectUI == null)
			{
		        GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/ReconnectUI"));
		        obj.transform.parent = GameObject.Find("Anchor").transform;
		        obj.transform.localPosition = new Vector3(0, 0, 0);
				
                reconnectUI = obj.GetComponent<ReconnectUI>();
			}
			
			if(battleSceneUI != null)
			{
				Globals.Instance.SoundManager.NotifySoundSwitch(SoundManager.SoundType.BattleSound);
			}
			if(tipsUI != null)
			{
				Destroy(tipsUI.gameObject, 0.1f);
			}
		}
		else
		{
			if(reconnectUI != null)
			{
				Destroy(reconnectUI.gameObject, 0.1f);
			}
		}
	}
	
	public void OnMailUIShow()
	{
		StartCoroutine(DoOnMailUIShow());
	}
	
	/// <summary>
	/// Opens the mail panel at local z 10 as GlobalObj.
	/// </summary>
	IEnumerator DoOnMailUIShow()
	{
		if(mailUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Mail/MailUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 0, 10);
            mailUI = obj.GetComponent<MailUI>();
			GlobalObj = mailUI;
		}
		// Runs on every call, so an already-open mail panel is re-initialised with 0.
		mailUI.Init(0);
	}
	
	public void OnHelpUIShow()
	{
		StartCoroutine(DoOnHelpUIShow());
	}
	
	/// <summary>
	/// Opens the help panel, replacing GlobalObj. If it already exists, BtnFuncLocked is cleared
	/// after 0.5 seconds.
	/// </summary>
	IEnumerator DoOnHelpUIShow()
	{
	    if(helpUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Help/HelpUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
            helpUI = obj.GetComponent<HelpUI>();
			helpUI.Init();
			GlobalObj = helpUI;
		}
		else
		{
			yield return new WaitForSeconds(.5f);
			BtnFuncLocked = false;
		}
	}
	
	public void OnPvpUIShow(bool isFromPVPBattle = false)
	{
		StartCoroutine(DoOnPvpUIShow(isFromPVPBattle));
	}
	
	/// <summary>
	/// Opens the PVP panel with the from-battle flag and hides main info. An existing panel is
	/// reused, and BtnFuncLocked is cleared after 0.5 seconds.
	/// </summary>
	IEnumerator DoOnPvpUIShow(bool isFromPVPBattle)
	{
	    if(pvpUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/PVP/PVPUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 0, 20);
            pvpUI = obj.GetComponent<PVPUI>();
			pvpUI.Init(isFromPVPBattle);
			GlobalObj = pvpUI;
			SetEnableMainInfoUI(false);
		}
		else
		{
			yield return new WaitForSeconds(.5f);
			BtnFuncLocked = false;
		}
	}
	
	public void OnPvpUIShow(int cardID, int cardLvl, string name, int rank, int slot,int instID,int origin)
	{
		StartCoroutine(DoOnPvpUIShow(cardID, cardLvl, name, rank, slot,instID,origin));
	}
	
	/// <summary>
	/// Opens the PVP panel in sandbox mode with the given card and player details, hiding both the
	/// button bar and main info. An existing PVP panel is left unchanged, and BtnFuncLocked is not
	/// cleared here.
	/// </summary>
	IEnumerator DoOnPvpUIShow(int cardID, int cardLvl, string name, int rank, int slot,int instID,int origin)
	{
	    if(pvpUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/PVP/PVPUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 0, 20);
            pvpUI = obj.GetComponent<PVPUI>();
			pvpUI.InitPvpSandbox(cardID, cardLvl, name, rank, slot,instID, origin);
			GlobalObj = pvpUI;
			SetEnableFuncBtnUI(false);
			SetEnableMainInfoUI(false);
		}
	}

	// 新手指导塔罗牌界面
	public void OnNewGuideUIShow(bool bShow)
	{
		// A new-guide overlay at local z 8, kept apart from GlobalObj. true creates it once; false
		// destroys it.
		if(bShow)
		{
			if(newGuideUI == null)
			{
		        GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/NewGuideUI"));
		        obj.transform.parent = GameObject.Find("Anchor").transform;
		        obj.transform.localPosition = new Vector3(0, 0, 8);
                newGuideUI = obj.GetComponent<NewGuideUI>();	
			}
		}
		else
		{
			if(newGuideUI != null)
			{
				Destroy(newGuideUI.gameObject);
			}
		}
	}
	
	public void OnBeachHeadMainUIShow()
	{
		StartCoroutine(DoOnBeachHeadMainUIShow());
	}
	
	/// <summary>
	/// Opens the beach-head main panel at local z 5 as GlobalObj and turns main info on.
	/// </summary>
	IEnumerator DoOnBeachHeadMainUIShow()
	{
		if(beachHeadMainUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/BeachHead/BeachHeadMainUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 0, 5);
			
			//用于关键事件资源卸载
            beachHeadMainUI = obj.GetComponent<BeachHeadMainUI>();
			beachHeadMainUI.Init();
			GlobalObj = beachHeadMainUI;
			SetEnableMainInfoUI(true);
		}

	}
	
	public void OnBeachHeadBuildUIShow(BeachHeadBuildUI.BuildType type)
	{
		StartCoroutine(DoOnBeachHeadBuildUIShow(type));
	}
	
	/// <summary>
	/// Opens the build panel for the given building type, replacing GlobalObj.
	/// </summary>
	IEnumerator DoOnBeachHeadBuildUIShow(BeachHeadBuildUI.BuildType type)
	{
		if(beachHeadBuildUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/BeachHead/BeachHeadBuildUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
			
			//用于关键事件资源卸载
            beachHeadBuildUI = obj.GetComponent<BeachHeadBuildUI>();
			beachHeadBuildUI.InitData(type);
			GlobalObj = beachHeadBuildUI;
		}
	}
	
	public void OnBeachHeadSelectCardUIShow(BeachHeadBuildUI.BuildType type)
	{
		StartCoroutine(DoOnBeachHeadSelectCardUIShow(type));
	}
	
	/// <summary>
	/// Opens card selection for the building type. The second Init argument is always 0 from here.
	/// </summary>
	IEnumerator DoOnBeachHeadSelectCardUIShow(BeachHeadBuildUI.BuildType type)
	{
		if(beachHeadSelectCard == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/BeachHead/BeachHeadSelectCard"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
			
			//用于关键事件资源卸载
            beachHeadSelectCard = obj.GetComponent<BeachHeadSelectCard>();
			beachHeadSelectCard.Init(type, 0);
			GlobalObj = beachHeadSelectCard;
		}
	}
	
	public void OnBeachHeadMineUIShow()
	{
		StartCoroutine(DoOnBeachHeadMineUIShow());
	}
	
	/// <summary>
	/// Opens the beach-head mine panel as GlobalObj.
	/// </summary>
	IEnumerator DoOnBeachHeadMineUIShow()
	{
		if(beachHeadMineUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/BeachHead/BeachHeadMineUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
			
			//用于关键事件资源卸载
            beachHeadMineUI = obj.GetComponent<BeachHeadMineUI>();
			beachHeadMineUI.Init();
			GlobalObj = beachHeadMineUI;
		}
	}
	
	public void OnBeachHeadOccupyUIShow(bool OccupyOthers = false)
	{
		StartCoroutine(DoOnBeachHeadOccupyUIShow(OccupyOthers));
	}
	
	/// <summary>
	/// OccupyOthers is passed to Init as given; it defaults to false through
	/// OnBeachHeadOccupyUIShow.
	/// </summary>
	IEnumerator DoOnBeachHeadOccupyUIShow(bool OccupyOthers)
	{
		if(beachHeadOccupyUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/BeachHead/BeachHeadOccupyUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
			
			//用于关键事件资源卸载
            beachHeadOccupyUI = obj.GetComponent<BeachHeadOccupyUI>();
			beachHeadOccupyUI.Init(OccupyOthers);
			GlobalObj = beachHeadOccupyUI;
		}
	}
	
	public void OnBeachHeadConquerShow()
	{
		StartCoroutine(DoOnBeachHeadConquerShow());
	}
	
	/// <summary>
	/// Opens the conquests panel as GlobalObj.
	/// </summary>
	IEnumerator DoOnBeachHeadConquerShow()
	{
		if(beachHeadConquersUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/BeachHead/BeachHeadConquersUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
			
			//用于关键事件资源卸载
            beachHeadConquersUI = obj.GetComponent<BeachHeadConquersUI>();
			beachHeadConquersUI.Init();
			GlobalObj = beachHeadConquersUI;
		}
	}

	
	/// <summary>
	/// An overlay at local z 12 that is created and initialised once, and not registered as
	/// GlobalObj.
	/// </summary>
	public void OnAccumulateLoginUIShow()
	{
		if(accumulateLoginUI == null)
		{
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/AccumulateLoginUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 0, 12);
            accumulateLoginUI = obj.GetComponent<AccumulateLoginUI>();	
			accumulateLoginUI.Init();
		}
	}
	
	
	/// <summary>
	/// Creates the bulletin overlay of the given type once; later calls are ignored while it
	/// exists.
	/// </summary>
	public void OnBulletinUIShow(BulletinUI.BulletinType type)
	{
		if(bulletinUI == null)
		{
			UnityEngine.Object obj = Resources.Load("GUI/BulletinUI");
		    GameObject outobj = (GameObject)Instantiate(obj);
		    outobj.transform.parent = GameObject.Find("Anchor").transform;
		    outobj.transform.localPosition = new Vector3(0, 0, 10);
            bulletinUI = outobj.GetComponent<BulletinUI>();
			bulletinUI.Init(type);
			// Only clears the local reference to the loaded prefab.
			obj = null;
		}
	}
	
	public void OnFriendDetailShow(BriefPlayersInfo m_PlayerInfo)
	{
		StartCoroutine(DoOnFriendDetailShow(m_PlayerInfo));
	}
	
	/// <summary>
	/// Opens the detail panel for the given player, replacing GlobalObj.
	/// </summary>
	IEnumerator DoOnFriendDetailShow(BriefPlayersInfo m_PlayerInfo)
	{
		if(friendDetailUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Friend/FriendDetailUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
			
			//用于关键事件资源卸载
            friendDetailUI = obj.GetComponent<FriendDetailUI>();
			friendDetailUI.Init(m_PlayerInfo);
			GlobalObj = friendDetailUI;
		}
	}
	
	/// <summary>
	/// StartCoroutine runs DoClearCurrentUIObject synchronously up to its first yield. The
	/// new-guide overlay is therefore removed and GlobalObj's OnClose is called before
	/// EnterBattleScene destroys GlobalObj's object outright.
	/// </summary>
	public void ClearCurrentUIObject()
	{
		StartCoroutine(DoClearCurrentUIObject());
		
		// Reuses EnterBattleScene to hide the button bar, main info and background, then removes
		// any battle scene UI.
		EnterBattleScene();
		LeaveBattleScene();
	}
	
	/// <summary>
	/// Removes the new-guide overlay and closes the current full-screen panel through the shared
	/// close step.
	/// </summary>
	IEnumerator DoClearCurrentUIObject()
	{
		OnNewGuideUIShow(false);
		
		if(GlobalObj != null)
		{
			yield return StartCoroutine(GlobalObjClose());
		}
	}
	//显示设置界面
	public void OnSettingsShow()
	{
		StartCoroutine(DoOnSettingsShow());
	}
	
	/// <summary>
	/// Opens the settings panel, replacing GlobalObj.
	/// </summary>
	IEnumerator DoOnSettingsShow()
	{
		if(settingsUI == null)
		{
			if(GlobalObj != null)
			{
				yield return StartCoroutine(GlobalObjClose());
			}
		    GameObject obj = (GameObject)Instantiate(Resources.Load("GUI/Settings/SettingsUI"));
		    obj.transform.parent = GameObject.Find("Anchor").transform;
		    obj.transform.localPosition = new Vector3(0, 18, 20);
			
			//用于关键事件资源卸载
            settingsUI = obj.GetComponent<SettingsUI>();
			settingsUI.Init();
			GlobalObj = settingsUI;
		}
	}
	
	/// <summary>
	/// Destroys the card bag directly, without the close callback. If it was GlobalObj, that field
	/// is not cleared here.
	/// </summary>
	public void OnDestroyCardBagUI()
	{
		if(cardBagUI!=null)
			Destroy(cardBagUI.gameObject);
	}
	
	/// <summary>
	/// Builds a card icon under root through the card helper, naming, positioning and scaling it,
	/// and makes its first child sprite pixel-perfect. The quality effect is refreshed whether or
	/// not the icon was created.
	/// </summary>
	public void InstantiateRoleCard(string icon, int starLv, string cardType, string name, Transform root, Vector3 position, Vector3 scale, bool isFresh = true)
	{
		string iconType = "Common/CardIcon/";
		//根据职业判断头像背景
		GameObject cardIcon = Globals.Instance.CreateCardHelper.CreateCardIcon(icon, starLv, cardType);
		if(cardIcon != null)
		{
			cardIcon.name = name;
			cardIcon.transform.parent = root;
			cardIcon.transform.localPosition = position;
			cardIcon.transform.localScale = scale;
			
			UISprite cardIconTexture = cardIcon.GetComponentInChildren<UISprite>();
			if(cardIconTexture)
				cardIconTexture.MakePixelPerfect();
			
		}
		
		// An existing "cardfresh" child is cleared first. Destroy takes effect at frame end, so
		// the old and new effect briefly coexist under root.
		ClearCardFresh(root);
		if(isFresh){
		//实例化底下的品质
		InstantiateCardFresh(icon, starLv, root, position, scale);
		}
	}
	
	//实例化塔罗牌底下的品质
	public GameObject InstantiateCardFresh(string icon, int starLv, Transform root, Vector3 position, Vector3 scale)
	{
		// Returns the new effect, or null when the star level does not exceed 4.
		Transform transform = root.FindChild("cardfresh");
		
		// Only star levels 5 and above get the effect. For example, starLv 4 returns null, while
		// starLv 5 creates "UIEffect/CardFresh".
		if(starLv > 4)
		{
			GameObject fresh = (GameObject) Instantiate(Resources.Load("UIEffect/CardFresh"));
            // The effect sits 2 units lower on z than the card. For example, position (10, 20, -1)
            // gives (10, 20, -3).
            Vector3 positionName = new Vector3(position.x, position.y, position.z - 2);
			if(fresh != null)
			{
				fresh.name = "cardfresh";
				fresh.transform.parent = root;
				fresh.transform.localPosition = positionName;
				fresh.transform.localScale = scale;
			}
            
            return fresh;
		}
		return null;
	}
	
	//销毁塔罗牌底下的品质
	public void ClearCardFresh(Transform root)
	{
		// Looks only among root's direct children for the name "cardfresh" and destroys the first
		// match, if any.
		Transform transform = root.FindChild("cardfresh");
		
        if(transform != null)
		{
		    Destroy(transform.gameObject);
		}
	}
	
	/// <summary>
	/// Activity item data held between SaveTempNormalActivityItemsProto and the coroutine that
	/// feeds it to the activity panel. It is never cleared, so a later call without a new save
	/// reuses the last saved value.
	/// </summary>
	private myth.NormalActivityItemsProto TempNormalActivityItemsProto=null;
	public void SaveTempNormalActivityItemsProto(myth.NormalActivityItemsProto info)
	{
		TempNormalActivityItemsProto = info;
	}
	/// <summary>
	/// Opens the activity panel with null info and bInit true, then hands it the saved item list
	/// once the panel exists.
	/// </summary>
	public void OnCallNormalActivityItemListInside()
	{
		OnActiveUIShow(null,true);
		StartCoroutine(DoOnCallNormalActivityItemListInside());
	}
	
	/// <summary>
	/// Waits 0.2 seconds, then polls each frame until activeUI exists, since the panel may still be
	/// waiting on GlobalObjClose. The saved item data is then passed in.
	/// </summary>
	IEnumerator DoOnCallNormalActivityItemListInside()
	{
		yield return new WaitForSeconds(.2f);
		while(activeUI == null)
		{
			yield return 0;
		}
		activeUI.InitActivityItem(TempNormalActivityItemsProto);
	}

    /// <summary>
    /// True only while a battle scene UI exists and no balance panel has been created. For example,
    /// once DoBattleBalance opens the balance panel this returns false, even though the battle
    /// scene UI still exists.
    /// </summary>
    public bool isInBattle()
    {
        return (battleSceneUI != null && battleBalanceUI == null);
    }
}
