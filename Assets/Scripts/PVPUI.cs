/*
 * Runs the PvP screen, which has two pages. The main page shows the target list, the player's rank
 * icons, exp bar and tokens. The battle sandbox page is where the player arranges six card slots
 * before a fight. Init fills the main page. A target click goes through OnSlotClick to
 * InitPvpSandbox, which swaps the windows and rebuilds the sandbox. The battle buttons push any
 * sandbox edits through ProcessSandbox, then send the fight request that m_iOriginFrom selects.
 * Server updates arrive through Refresh, because Start registers this object with the main player
 * and OnDestroy unregisters it. Sprite-animating coroutines are stopped by clearing the bGetPay
 * and bSandboxFrameTwinkle flags, or stopped by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using myth;

public class PVPUI : CommonUI,IObserver {
	
	/// <summary>
	/// Values passed as the id argument of Refresh; the cast there maps 0 to RT_Targets through 3
	/// to RT_RankExpLevelChange.
	/// </summary>
	public enum RefreshType
	{
		RT_Targets,	
		RT_GetPay,
		RT_TokenChange,
		RT_RankExpLevelChange
	}
	
	/// <summary>
	/// Scale applied to card sprites, shadows and the fresh-card effect in sandbox slots, so they
	/// fit the 130x150 slot collider.
	/// </summary>
	private const float SCALE_FACTOR = 0.7f;
	public UIButton m_PayBtn;
	public GameObject MainPageWnd;
	public GameObject BattleSandboxWnd;
	public GameObject TokenWnd;
	public GameObject GetPayWnd;
	
	public GameObject DayPayRewardSprite;
	
	public GameObject[] PvPSlots;
	public GameObject[] TokenSlots;
	
	public UISlider m_ExpBar;
	public UILabel ExpLabel;
	public GameObject RankIconSlot;
	public GameObject AdversaryRankIconSlot;
	
	public UIAtlas PvPAtlas;
	public GameObject[] SandboxSlots;
	
	public GameObject IconSlot;
	
	public GameObject BattlePageBackground;
	public GameObject CoverBackground;
	public UILabel NameLabel;
	public UILabel LevelLabel;
	public UILabel RewardDescLabel;
	
	public UILabel TitleLabel0;
	public UILabel TitleLabel1;
	
	public GameObject BattleSandboxFramePrefab;
	
	public UISprite BoxSprite;
	public UISprite BoxCoverSprite;
	public UISprite BoxOpenSprite;
	public UISprite GlareSprite;

	/// <summary>
	/// Set by Init and passed to CheckShare, which only triggers the win-streak share when the
	/// screen was opened after a PvP battle.
	/// </summary>
	private bool m_isFromPVPBattle = false;
	/// <summary>
	/// Loop condition of DoFrameTwinkle: ShowOwnSandbox sets it true, and Init sets it false so
	/// frame twinkles end when returning to the main page.
	/// </summary>
	private bool bSandboxFrameTwinkle = false;
	/// <summary>
	/// True while today's pay is unclaimed: it keeps DoDayPayRewardTwinkle running and makes
	/// OnPayBtnClick send the claim request.
	/// </summary>
	private bool bGetPay = false;
	
	/// <summary>
	/// Index of the clicked target slot, passed to the hegemony fight commands and to DoConfirm.
	/// </summary>
	private int m_Slot;
	/// <summary>
	/// Slot and instance id of a beachhead conquest, stored by the seven-argument InitPvpSandbox
	/// and sent by SendBeachHeadAttack when the origin is 2.
	/// </summary>
	private int m_ConquerSlot = -1;
	/// <summary>
	/// Origin of the sandbox page, set by the seven-argument InitPvpSandbox: 0 sends hegemony
	/// fights, 1 sends beachhead resistance, 2 sends beachhead attack; OnCancelBattleClick uses it
	/// to pick where to return.
	/// </summary>
	private int m_iOriginFrom;
	private int m_ConquerInstID;
	
	/// <summary>
	/// Target picked on the main page, stored by InitPvpSandbox(HegemonyTargetInfo).
	/// </summary>
	public HegemonyTargetInfo m_TargetInfo;
	
	/// <summary>
	/// Tab buttons; Init expects at least two entries and marks the first pressed and the second
	/// released.
	/// </summary>
	public List<ImageButtonController> m_BtnGroup = new List<ImageButtonController>();
	
	// Use this for initialization
	void Start () 
	{
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
		
		// Subscribes to main-player notifications that come back through Refresh; OnDestroy
		// removes the subscription.
		actor.Register(this);
		
		// Stretches only the X axis by the global width scale, matching the layout to the screen
		// width.
		transform.localScale = new Vector3(Globals.Instance.WidthScale, 1f, 1f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	/// <summary>
	/// Returns the tag that identifies this observer as the PvP UI.
	/// </summary>
	public ObserverType GetType()
	{
		return ObserverType.OT_PVPUI;	
	}
	
	/// <summary>
	/// Observer callback; each refresh kind re-reads player data rather than trusting anything in
	/// obs.
	/// </summary>
	public void Refresh(IObservable obs, int id)
	{
		switch((PVPUI.RefreshType)id)
		{
			case PVPUI.RefreshType.RT_Targets:
				ShowTargetList();
				break;
			case PVPUI.RefreshType.RT_GetPay:
				StartCoroutine(DoGetPay());
				break;
			case PVPUI.RefreshType.RT_TokenChange:
				TokenChange();
				break;
			case PVPUI.RefreshType.RT_RankExpLevelChange:
				// Marks a share as pending and captures the screen now; OnShareRankUp sends it
				// after a half-second delay.
				Globals.Instance.ShareManager.isNeedShare = true;
				Globals.Instance.ShareManager.CaptureScreenshot(ShareManager.ShareStage.STAGE_RANK_UP);
				StartCoroutine(OnShareRankUp());
				break;
		}
	}

	/// <summary>
	/// Waits 0.5 s after the capture started in Refresh, then sends the rank-up share with its
	/// image.
	/// </summary>
	private IEnumerator OnShareRankUp()
	{
		yield return new WaitForSeconds(0.5f);
		Globals.Instance.ShareManager.ShareMsgwithImg(ShareManager.ShareStage.STAGE_RANK_UP,null);
	}
	
	private void LoadBackground(bool bMainPage, bool bBattlePage)
	{
	}
	
	/// <summary>
	/// Resets the screen to the main page: selects the first tab, shows MainPageWnd and hides the
	/// sandbox and pay windows, flags PvP mode, then redraws targets, exp bar, tokens and rank. The
	/// daily pay check runs before SetBtnEnable, which needs bGetPay to be set.
	/// </summary>
	public void Init(bool isFromPVPBattle = false)
	{
		m_BtnGroup[0].isPressed = true;
		m_BtnGroup[1].isPressed = false;
		m_isFromPVPBattle = isFromPVPBattle;
		
		LoadBackground(true, false);
		
		MainPageWnd.SetActiveRecursively(true);
		BattleSandboxWnd.SetActiveRecursively(false);

		Globals.Instance.BattleManager.isInPVP = true;
		
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		
		PlayerPropertyPvp pvpProperty = player.m_property.m_PvpPro;
		
		PlayerPropertyMain mainProperty = player.m_property.m_mainPro;
		// Converts server time in milliseconds to a whole day number with the day boundary shifted
		// by 8 hours. For example, 57,600,000 ms is 16 h, plus 8 gives 24, so the day is 1. Pay is
		// claimable when the last claimed day is earlier.
		int now = (int)(mainProperty.CurTimeMillisecond/1000d/3600d + 8d)/24;
		if(pvpProperty.m_GetPayInfo.m_LastHegemonyPayDay < now)
		{
			bGetPay = true;
			StartCoroutine(DoDayPayRewardTwinkle(DayPayRewardSprite.transform));
		}
		
		GetPayWnd.SetActiveRecursively(false);
		
		SetBtnEnable(m_PayBtn, bGetPay);

		// Stops any frame twinkle left over from a previous sandbox page.
		bSandboxFrameTwinkle = false;
		
		ShowTargetList();
		
		// PvP table rows are zero-based while rank levels start at 1, hence rank - 1. A missing
		// row leaves the bar, label and title unchanged.
		PVPData pvpData = Globals.Instance.PVPManager.GetPvpData(pvpProperty.m_RankLevel-1);
		if(pvpData != null)
		{
			// Exp bar fill: 30 exp of 120 needed gives 0.25.
			m_ExpBar.sliderValue = (float)(pvpProperty.m_RankExp)/(float)(pvpData.m_exp);	
			ExpLabel.text = pvpProperty.m_RankExp + "/" + pvpData.m_exp;
			TitleLabel0.text = pvpData.m_title;
		}
		
		ShowToken(pvpProperty.m_Token);
		
		ShowRankIcon(pvpProperty.m_RankLevel, true);
		
		StartCoroutine(CheckShare(isFromPVPBattle));
		
	}
	
	/// <summary>
	/// After Init, checks whether every target has status 1; an empty list also counts. If so and
	/// the player came from a PvP battle, it captures and shares the screenshot. In all cases it
	/// releases the global button lock after a further 0.5 s.
	/// </summary>
	IEnumerator CheckShare(bool isFromPVPBattle)
	{
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyPvp pvpProperty = actor.m_property.m_PvpPro;
		
		PlayerPropertyMain mainProperty = actor.m_property.m_mainPro;
		
		int winCount = 0;
		var byc = true;
		for(winCount = 0; winCount < pvpProperty.m_TargetList.Length; winCount++)
		{
			if(pvpProperty.m_TargetList[winCount].status != 1)
			{
				byc = false;
				break;
			}
			byc = byc && true;
		}		
		
		if(byc && isFromPVPBattle == true)
		{
			///< 分享
			Globals.Instance.ShareManager.isNeedShare = true;
			Globals.Instance.ShareManager.CaptureScreenshot(ShareManager.ShareStage.STAGE_PVP_9WIN);
			yield return new WaitForSeconds(0.5f);
			Globals.Instance.ShareManager.ShareMsgwithImg(ShareManager.ShareStage.STAGE_PVP_9WIN,null);
		}
		yield return new WaitForSeconds(0.5f);
		Globals.Instance.GUIListener.BtnFuncLocked = false;
	}
	
	/// <summary>
	/// Redraws the token slots from the current token count after a token-change notification.
	/// </summary>
	private void TokenChange()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		
		PlayerPropertyPvp pvpProperty = player.m_property.m_PvpPro;
		ShowToken(pvpProperty.m_Token);
		
	}
	
	/// <summary>
	/// Binds each target to the PvP slot with the same index, so PvPSlots must have at least as
	/// many entries as m_TargetList. Each rebind replaces the slot's click callback, which records
	/// the slot via OnSlotClick and logs the target id.
	/// </summary>
	void ShowTargetList()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		
		PlayerPropertyPvp pvpProperty = player.m_property.m_PvpPro;
		if(pvpProperty.m_TargetList == null) return;
		int count = pvpProperty.m_TargetList.Length;
		for(int i = 0; i < count; ++i)
		{
			PvPSlotInfo slotInfo = PvPSlots[i].GetComponent<PvPSlotInfo>();
			if(slotInfo != null)
			{
				slotInfo.SetData(pvpProperty.m_TargetList[i], i);
		
				slotInfo.m_OnSlotClick = (info, slot) => {
					OnSlotClick(info, slot);
					
					//data analysis
					Globals.Instance.DataAnalysisManager.CollectPVPTarget(info.id);
				};
			}
		}
	}
	
	/// <summary>
	/// Stops the endless glare coroutine by name, which works only because it was started by name,
	/// then hides the pay window.
	/// </summary>
	public void HideGetPayWnd()
	{
		StopCoroutine("DoGlareSpriteShow");
		GetPayWnd.SetActiveRecursively(false);
	}
	
	public void ShowPvPBattleBox(HegemonyBattleBoxProto box)
	{
		StartCoroutine(DoShowPvPBattleBox(box));
	}
	
	/// <summary>
	/// Box-opening animation for a battle reward box. The big box uses larger sprite scales. The
	/// cover slides down over 1 s, the glare starts at 0.3 s, and the open box replaces the closed
	/// one at 0.8 s. After 2 more seconds the reward card grows from a tenth of its size and rises.
	/// </summary>
	private IEnumerator DoShowPvPBattleBox(HegemonyBattleBoxProto box)
	{
		GetPayWnd.SetActiveRecursively(true);
		BoxOpenSprite.gameObject.active = false;
		GlareSprite.gameObject.active = false;
		
		if(box.isBig)
		{
			BoxSprite.transform.localScale = new Vector3(356,243,1);
			BoxCoverSprite.transform.localScale = new Vector3(382,224,1);
			BoxOpenSprite.transform.localScale = new Vector3(477,339,1);
		}
		else
		{
			BoxSprite.transform.localScale = new Vector3(284,198,1);
			BoxCoverSprite.transform.localScale = new Vector3(305,179,1);
			BoxOpenSprite.transform.localScale = new Vector3(381,271,1);
		}
		
		bool bClick = false;
		
		BoxSprite.gameObject.active = true;
		BoxCoverSprite.gameObject.active = true;
		
		iTween.MoveTo(BoxCoverSprite.gameObject, iTween.Hash("position", new Vector3(0f, -120f, 0f), "time", 1, "islocal", true));
		
		yield return new WaitForSeconds(0.3f);
		
		// Started by name so HideGetPayWnd and DoGetPay can stop it with StopCoroutine(string).
		StartCoroutine("DoGlareSpriteShow");
		
		yield return new WaitForSeconds(0.5f);
		
		BoxSprite.gameObject.active = false;
		BoxCoverSprite.gameObject.active = false;
		BoxOpenSprite.gameObject.active = true;
		
		yield return new WaitForSeconds(2f);
		
		string pathstr = "Common/" + "CardIcon/";
		CardData cd = Globals.Instance.CardManager.GetCardData(box.cardId);
		if(cd != null)
		{
			
			//创建卡牌  new
			GameObject go = Globals.Instance.CreateCardHelper.CreateCardIcon(cd.m_CardIcon, cd.m_StarLevel, cd.m_CardTypeName);
			
			if(go != null)
			{
				UISprite Sp = go.GetComponentInChildren<UISprite>();
				if(Sp)
					Sp.MakePixelPerfect();
				
				go.name = "CardIcon";
				go.transform.parent = GetPayWnd.transform;
				go.transform.localPosition = new Vector3(0f, -120f, 0f);
				
				Transform spT = go.transform.Find("Sprite");
				UISprite spcard = spT.Find("card").GetComponent<UISprite>();
        		UISprite spframe = spT.Find("frame").GetComponent<UISprite>();
        		UISprite spicon = spT.Find("typeIcon").GetComponent<UISprite>();
				// The original scale is kept so the card parts can start at 0.1x and tween back to
				// it over 2 s.
				Vector3 vec3 = spcard.transform.localScale;
				if(spcard && spframe)
				{
					spcard.MakePixelPerfect();
					spcard.transform.localScale = vec3 * 0.1f;
					spframe.MakePixelPerfect();
					spframe.transform.localScale = vec3 * 0.1f;
					spicon.MakePixelPerfect();
					spicon.transform.localScale = vec3 * 0.1f;
				}
				
				Globals.Instance.GUIListener.InstantiateCardFresh(cd.m_CardIcon, cd.m_StarLevel, GetPayWnd.transform, 
													new Vector3(0f, -120f, 0f), new Vector3(0.1f, 0.1f, 1f));
				iTween.ScaleTo(spcard.gameObject, vec3, 2f);
				iTween.ScaleTo(spframe.gameObject, vec3, 2f);
				iTween.ScaleTo(spicon.gameObject, vec3, 2f);
				
				iTween.MoveTo(go, iTween.Hash("position", new Vector3(0f, 100f, -1f), "time", 1, "islocal", true));
				
			}
			
		}
		// Stores the reward card on the pay window's slot component for use after the animation.
		PvPGetPaySlotInfo comp =  GetPayWnd.GetComponent<PvPGetPaySlotInfo>();
		if(comp)
		{
			comp.m_CardID = box.cardId;
			comp.m_CardLvl = box.cardLevel;
		}
		
	}
	
	/// <summary>
	/// Plays the daily pay box animation after the server confirms the claim. It clears bGetPay,
	/// which ends the reward twinkle, and resets that sprite's alpha. After about 3.8 s it closes
	/// the window and shows a tip with the amounts. The pay button is disabled only when that tip's
	/// return is clicked.
	/// </summary>
	private IEnumerator DoGetPay()
	{
		LangManager langMgr = Globals.Instance.LangManager;
		
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		
		PlayerPropertyPvp pvpProperty = player.m_property.m_PvpPro;
		
		GetPayWnd.SetActiveRecursively(true);
		
		bGetPay = false;
		
		UISprite sp = DayPayRewardSprite.GetComponent<UISprite>();
		if(sp)
		{
			sp.alpha = 1f;
		}
		
		BoxSprite.gameObject.active = true;
		BoxCoverSprite.gameObject.active = true;
		BoxOpenSprite.gameObject.active = false;
		
		GlareSprite.gameObject.active = false;
		
		
		iTween.MoveTo(BoxCoverSprite.gameObject, iTween.Hash("position", new Vector3(0f, -120f, 0f), "time", 1, "islocal", true));
		
		yield return new WaitForSeconds(0.3f);
		
		StartCoroutine("DoGlareSpriteShow");
		
		yield return new WaitForSeconds(0.5f);
		
		BoxSprite.gameObject.active = false;
		BoxCoverSprite.gameObject.active = false;
		BoxOpenSprite.gameObject.active = true;
		
		yield return new WaitForSeconds(3f);
		StopCoroutine("DoGlareSpriteShow");
		GetPayWnd.SetActiveRecursively(false);
		
		string[] ret = new string[1];
		
		ret[0] = "";
		// Builds the reward text from language strings 24 and 23 followed by the amounts. With
		// gold 50 and silver 0, only the gold part is used. With both positive, the two are joined
		// by a comma. With both zero, the text stays empty.
		if(pvpProperty.m_GetPayInfo.m_Gold>0 && pvpProperty.m_GetPayInfo.m_Silver>0)
		{
			ret[0] += langMgr.GetString(24) + pvpProperty.m_GetPayInfo.m_Gold + ","
						+ langMgr.GetString(23) + pvpProperty.m_GetPayInfo.m_Silver;
		}
		else if(pvpProperty.m_GetPayInfo.m_Gold>0)
		{
			ret[0] += langMgr.GetString(24) + pvpProperty.m_GetPayInfo.m_Gold;
		}
		else if(pvpProperty.m_GetPayInfo.m_Silver>0)
		{
			ret[0] += langMgr.GetString(23) + pvpProperty.m_GetPayInfo.m_Silver;
		}
		
		Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.GetPVPPay, ret);
		
		Globals.Instance.GUIListener.tipsUI.m_OnReturnClick = delegate {
			SetBtnEnable(m_PayBtn, false);	
		};
		
	}
	
	/// <summary>
	/// Fades the glare in at 2 alpha per second, capped at 1, and spins it at 100 degrees per
	/// second every frame. It never ends by itself and relies on StopCoroutine by name or on the
	/// window being deactivated.
	/// </summary>
	IEnumerator DoGlareSpriteShow()
	{
		GlareSprite.gameObject.active = true;
		UISprite Sp = GlareSprite.GetComponent<UISprite>();
		
        float Alpha = 0;
        
        while (true)
        {
            Alpha += Time.deltaTime * 2;
            if (Alpha > 1)
			{
                Alpha = 1;
			}
            Sp.alpha = Alpha;
            GlareSprite.transform.Rotate(-Vector3.forward * (Time.deltaTime * 100));
            yield return 0;
        }
	}
	
	/// <summary>
	/// Clears old token sprites and adds one token sprite per point, each in its own slot. The
	/// clearing pass runs backwards so child indices stay valid while destroying. tokenpoint must
	/// not exceed TokenSlots.Length.
	/// </summary>
	void ShowToken(int tokenpoint)
	{
		for(int s = 0; s < TokenSlots.Length; s++)
		{
			for(int c = TokenSlots[s].transform.childCount - 1; c >= 0; c--)
			{
				UISprite old = TokenSlots[s].transform.GetChild(c).GetComponent<UISprite>();
				// Only children drawn with the token sprite, atlas entry 21, are removed; other
				// decorations in the slot stay.
				if(old != null && old.spriteName == PvPAtlas.spriteList[21].name)
					DestroyImmediate(old.gameObject);
			}
		}
		for(int i = 0;i<tokenpoint;i++)
		{
			UISprite sprite = NGUITools.AddSprite(TokenSlots[i].gameObject, PvPAtlas, PvPAtlas.spriteList[21].name);
			if(sprite != null) sprite.MakePixelPerfect();
		}
	}
	
	/// <summary>
	/// Removes all rank icons under the own or adversary slot. Destroy is deferred until the end of
	/// the frame, so the child count and indices stay stable during the loop.
	/// </summary>
	private void ClearRankIcon(bool bOwn)
	{
		int n = 0;
		if(bOwn)
		{
			n = RankIconSlot.transform.childCount;
		}
		else
		{
			n = AdversaryRankIconSlot.transform.childCount;
		}
		
		for(int i = 0; i < n; i++)
		{
			Transform o = null;
			if(bOwn)
			{
				o = RankIconSlot.transform.GetChild(i);
			}
			else
			{
				o = AdversaryRankIconSlot.transform.GetChild(i);
			}
			if(o)
				Destroy(o.gameObject);
		}
	}
	
	/// <summary>
	/// Draws five rank icons, 34 units apart starting at x = 20, using prefabs under
	/// Common/RankIcon. Rank 0 or below draws nothing, and rank 151 draws the single prefab "30".
	/// </summary>
	void ShowRankIcon(int rank, bool bOwn)
	{
		ClearRankIcon(bOwn);
		if(rank <= 0) return;
		
		string pathstr = "Common/" + "RankIcon/";
		if(rank == 151)
		{
			GameObject t = Instantiate(Resources.Load(pathstr+"30")) as GameObject;

			if(t)
			{
				if(bOwn)
				{
					t.transform.parent = RankIconSlot.transform;
				}
				else
				{
					t.transform.parent = AdversaryRankIconSlot.transform;
				}
				
				t.transform.localPosition = new Vector3(60f, 0f, -2f);	
			}
			return;
		}

		// Ranks 1 to 5 draw that many copies of prefab "0"; rank 3 gives icons at x 20, 54 and 88.
		if(rank <= 5)
		{
			for(int i = 0; i < rank; i++)
			{
				GameObject t = Instantiate(Resources.Load(pathstr+"0")) as GameObject;
				
				if(t)
				{
					t.name = i.ToString();
					if(bOwn)
					{
						t.transform.parent = RankIconSlot.transform;
					}
					else
					{
						t.transform.parent = AdversaryRankIconSlot.transform;
					}
					
					t.transform.localPosition = new Vector3((float)(i * 34 + 20), 0f, -2f);	
				}
			}
		}
		else
		{
			// For rank 12, iLvl is 2 and iSpare is 2, giving two prefab "2" icons followed by
			// three prefab "1" icons. For rank 10, iSpare is 0, so all five are prefab "1".
			int iLvl = rank / 5;
			int iSpare = rank % 5;
			
			for(int i = 0; i < iSpare; i++)
			{
				GameObject t = Instantiate(Resources.Load(pathstr+iLvl)) as GameObject;
				
				if(t)
				{
					t.name = i.ToString();
					if(bOwn)
					{
						t.transform.parent = RankIconSlot.transform;
					}
					else
					{
						t.transform.parent = AdversaryRankIconSlot.transform;
					}
					
					t.transform.localPosition = new Vector3((float)(i * 34 + 20), 0f, -2f);	
				}
			}
			
			for(int i=iSpare; i<5; i++)
			{
				GameObject t = Instantiate(Resources.Load(pathstr+(iLvl-1))) as GameObject;
				
				if(t)
				{
					t.name = i.ToString();
					if(bOwn)
					{
						t.transform.parent = RankIconSlot.transform;
					}
					else
					{
						t.transform.parent = AdversaryRankIconSlot.transform;
					}
					
					t.transform.localPosition = new Vector3((float)(i * 34 + 20), 0f, -2f);	
				}
			}
		}

	}
	
	/// <summary>
	/// Removes the actor proto and frame from each of the six sandbox slots. DestroyImmediate is
	/// used so ShowOwnSandbox's later Find("ActorProto") sees only the new objects.
	/// </summary>
	public void ClearOwnSlots()
	{
		
		for(int i = 0; i < 6; i++)
		{
			if(SandboxSlots[i].transform.FindChild("ActorProto"))
			{
				DestroyImmediate(SandboxSlots[i].transform.FindChild("ActorProto").gameObject);
			}
			
			if(SandboxSlots[i].transform.FindChild("BattleFrame"))
			{
				DestroyImmediate(SandboxSlots[i].transform.FindChild("BattleFrame").gameObject);
			}	
		}
		
		
	}
	
	/// <summary>
	/// Rebuilds the player's six sandbox slots. Each slot gets a draggable proto with a
	/// BattleSandboxSlotInfo and collider, plus a twinkling frame. The stored friend slot is
	/// flagged on the empty proto. Each saved slot entry, keyed by slot index with a card instance
	/// id, then fills in its proto.
	/// </summary>
	private void ShowOwnSandbox()
	{
		ClearOwnSlots();
		
		UnityEngine.Object actorProto = Globals.Instance.BundleManager.LoadActorProto();
		
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain mainPro = player.m_property.m_mainPro;
		PlayerPropertyCard cardPro = player.m_property.m_CardPro;
		PlayerPropertyFriend friendPro = player.m_property.m_FriendPro;
		
		int friendSlot = mainPro.m_SandboxInfo.friend;

		for(int i=0; i<6; i++)
		{
			GameObject protoGo = (GameObject)Instantiate(actorProto);
			
			if(protoGo)
			{			
				protoGo.name = "ActorProto";
				protoGo.transform.parent = SandboxSlots[i].transform;
				protoGo.transform.localPosition = new Vector3(0f, 0f, 0f);
				
				BattleSandboxSlotInfo slotInfo = protoGo.AddComponent<BattleSandboxSlotInfo>();
				// Only the stored friend slot is flagged here; the saved-slot pass below clears
				// the friend flag on any slot that holds a card.
				if(i == friendSlot)
					slotInfo.bFriend = true;
				protoGo.AddComponent<DragAndDrop>();
				
				BoxCollider collider = protoGo.AddComponent<BoxCollider>();
				collider.size = new Vector3(130f, 150f, 2f);
				
			}
			
			//add frame effect
			GameObject go = Instantiate(BattleSandboxFramePrefab) as GameObject;
			go.name = "BattleFrame";
			go.transform.parent = SandboxSlots[i].transform;
			go.transform.localPosition = new Vector3(0f, -10f, 0f);
			
			// Keeps every frame's DoFrameTwinkle loop running until Init clears the flag.
			bSandboxFrameTwinkle = true;
			
			StartCoroutine(DoFrameTwinkle(go.transform));
		}
		
		string pathstr = "Common/" + "CardIcon/";
		foreach(KeyValuePair<int, long> kv in mainPro.m_SandboxInfo.slots)
		{
			Transform t = SandboxSlots[kv.Key].transform.Find("ActorProto");

			if(t)
			{
				//set sandbox slot info
				BattleSandboxSlotInfo slotInfo = t.GetComponent<BattleSandboxSlotInfo>();
				if(slotInfo == null)
				{
					slotInfo = t.gameObject.AddComponent<BattleSandboxSlotInfo>();

				}
				// The instance id recorded here is what ProcessSandbox later compares with the
				// saved sandbox.
				slotInfo.m_InstID = (int)kv.Value;
				if(kv.Key == mainPro.m_SandboxInfo.leader)
				{
					slotInfo.bLeader = true;
					slotInfo.bFriend = false;
				}
				else
				{
					slotInfo.bFriend = false;
					slotInfo.bLeader = false;
				}
				
				int cardid = -1;
				// Looks up the owned card by instance id; if the player no longer has it, the slot
				// keeps its id and leader flag but shows no card.
				CardInfo info = cardPro.GetCard(((int)kv.Value));
				if(info != null)
				{
					cardid = info.id;
				}
				if(cardid == -1) 
				{
					continue;
				}
				CardData cd = Globals.Instance.CardManager.GetCardData(cardid);
				
				if(cd != null)
				{
					// Records the card's type id on the slot.
					slotInfo.m_armID = cd.m_CardTypeID;
					
					//创建卡牌  new
					GameObject go = Globals.Instance.CreateCardHelper.CreateCardIcon(cd.m_CardIcon, cd.m_StarLevel, cd.m_CardTypeName);
					
					if(go != null)
					{
						go.name = "CardIcon";
						go.transform.parent = t;
						go.transform.localPosition = new Vector3(0f, 0f, -1f);
						
						Transform Sp = go.transform.Find("Sprite");
						if(Sp)
							Sp.transform.localScale *= SCALE_FACTOR;
						Globals.Instance.GUIListener.InstantiateCardFresh(cd.m_CardIcon, cd.m_StarLevel, 
								t, new Vector3(0f, 0f, -1f), new Vector3(SCALE_FACTOR, SCALE_FACTOR, 1f));
						//加卡牌阴影
						GameObject sp = Instantiate(Resources.Load(pathstr + "CardShadow")) as GameObject;
						if(sp != null)
						{
							sp.name = "CardShadow";
							sp.transform.parent = go.transform;
							sp.transform.localPosition = new Vector3(8f, -8f, 1f);
							sp.transform.localScale *= SCALE_FACTOR;
						}
					}
				}
			}
		}
		
	}
	
	/// <summary>
	/// Pulses a frame's alpha between about 1 and 0 at one unit per second. The direction flips
	/// when n passes 1 or reaches 0. It ends when bSandboxFrameTwinkle turns false.
	/// </summary>
	IEnumerator DoFrameTwinkle(Transform t)
	{
		UISprite Sp = t.GetComponent<UISprite>();
		Sp.alpha = 1f;
		float n = 1f;
		bool bFlag = true;
		while(bSandboxFrameTwinkle)
		{
			if(bFlag)
			{
				n += Time.deltaTime;
			}
			else
			{
				n -= Time.deltaTime;
			}
			if(n > 1)
			{
				bFlag = false;
			}
			else if(n <= 0)
			{
				bFlag = true;
			}	
			
			Sp.alpha = n;
			yield return 0;
		}
		
		yield return 0;
	}
	
	/// <summary>
	/// Same pulse as DoFrameTwinkle for the day-pay sprite, lasting while bGetPay is true; DoGetPay
	/// resets its alpha to 1 after clearing the flag.
	/// </summary>
	IEnumerator DoDayPayRewardTwinkle(Transform t)
	{
		UISprite Sp = t.GetComponent<UISprite>();
		Sp.alpha = 1f;
		float n = 1f;
		bool bFlag = true;
		while(bGetPay)
		{
			if(bFlag)
			{
				n += Time.deltaTime;
			}
			else
			{
				n -= Time.deltaTime;
			}
			if(n > 1)
			{
				bFlag = false;
			}
			else if(n <= 0)
			{
				bFlag = true;
			}	
			
			Sp.alpha = n;
			yield return 0;
		}
		
		yield return 0;
	}
	
	private void ClearIconSlot()
	{
		// Removes the previous opponent icon so InitPvpSandbox can create a new one named "icon".
		Transform t = IconSlot.transform.Find("icon");
		if(t)
		{
			DestroyImmediate(t.gameObject);
		}
	}
	
	/// <summary>
	/// Opens the sandbox page for a hegemony target. It shows the target's leader card, name,
	/// level, expected rewards and rank icons, then rebuilds the player's slots. It does not change
	/// m_iOriginFrom, so the battle route keeps its earlier value, 0 unless the other overload set
	/// it.
	/// </summary>
	public void InitPvpSandbox(HegemonyTargetInfo info)
	{	
		ClearIconSlot();
		
		LoadBackground(false, true);

		BattleSandboxWnd.SetActiveRecursively(true);
		MainPageWnd.SetActiveRecursively(false);

		m_TargetInfo = info;
		
		LangManager langMgr = Globals.Instance.LangManager;
		
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		
		PlayerPropertyPvp pvpProperty = player.m_property.m_PvpPro;
		
		//show the icon of the target
		int leaderSlot = info.sandboxInfo.leader;
		// Only the slot matching the target's leader shows as the icon; the loop stops at the
		// first match.
		foreach(TargetSandboxSlotInfo sInfo in info.sandboxInfo.sandboxInfo)
		{
			if(sInfo.slotId == leaderSlot)
			{
				int cardID = sInfo.cardID;
		
				CardData cd = Globals.Instance.CardManager.GetCardData(cardID);

				if(cd != null)
				{
					Globals.Instance.GUIListener.InstantiateRoleCard(cd.m_CardIcon, cd.m_StarLevel, cd.m_CardTypeName,
					"icon", IconSlot.transform, new Vector3(0f, 20f, -1f), Vector3.one, true);
				}
				break;
			}	
		}

		NameLabel.text = info.name;
		LevelLabel.text = info.level.ToString();
		
		string str = string.Empty;
		PVPData pvpData = Globals.Instance.PVPManager.GetPvpData(info.rank-1);
		if(pvpData != null)
		{
			// Reward estimate is target power times the rank row's factors, truncated: power 1000
			// with factor 0.15 shows 150, then silver uses the silver factor.
			str += (int)(info.power * pvpData.m_factor) + langMgr.GetString(76);
			str += "  ";
			str += (int)(info.power * pvpData.m_silverFactor) + langMgr.GetString(23);
			TitleLabel1.text = pvpData.m_title;
		}
		
		RewardDescLabel.text = str;

		ShowRankIcon(info.rank,false);

		ShowOwnSandbox();
	}
	
	/// <summary>
	/// Opens the sandbox page for a beachhead fight. It shows the given card, name, level and rank,
	/// and rebuilds own slots and tokens. It stores origin, slot and instance id for the battle
	/// buttons.
	/// </summary>
	public void InitPvpSandbox(int cardID, int cardLvl, string name, int rank, int slot,int instID,int origin)
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		
		PlayerPropertyPvp pvpProperty = player.m_property.m_PvpPro;

		ClearIconSlot();
		
		LoadBackground(false, true);

		BattleSandboxWnd.SetActiveRecursively(true);
		MainPageWnd.SetActiveRecursively(false);
		GetPayWnd.SetActiveRecursively(false);
		
		RewardDescLabel.text = string.Empty;
		
		NameLabel.text = name;
		LevelLabel.text = cardLvl.ToString();
		
		CardData cd = Globals.Instance.CardManager.GetCardData(cardID);
		if(cd != null)
		{
			Globals.Instance.GUIListener.InstantiateRoleCard(cd.m_CardIcon, cd.m_StarLevel, cd.m_CardTypeName,
									"icon", IconSlot.transform, new Vector3(0f, 0f, -1f), Vector3.one, true);
		}	

		ShowOwnSandbox();
		
		ShowToken(pvpProperty.m_Token);
		
		ShowRankIcon(rank,false);
		
		PVPData pvpData = Globals.Instance.PVPManager.GetPvpData(rank-1);
		
		if(pvpData != null)
		{
			TitleLabel1.text = pvpData.m_title;
		}
		
		m_iOriginFrom = origin;
		m_ConquerSlot = slot;
		m_ConquerInstID = instID;
		
		// Origin 2 has a single fight option: the main button moves and the three-token button and
		// reward text are hidden. This matches OnStrengthBattleBtnClick having no origin-2 branch.
		if(origin == 2)
		{
			Transform battle = BattleSandboxWnd.transform.Find("BattleBtn");
			if(battle)
			{
				battle.localPosition = new Vector3(10f, -30f, 0f);
			}
			
			battle = BattleSandboxWnd.transform.Find("StrengthBattleBtn");
			if(battle)
			{
				battle.gameObject.SetActiveRecursively(false);
			}
			
			battle = BattleSandboxWnd.transform.Find("reward");
			if(battle)
			{
				battle.gameObject.SetActiveRecursively(false);
			}			
		
		}
	}
	
	/// <summary>
	/// Target-slot click handler bound in ShowTargetList; the slot index must be stored before the
	/// sandbox opens because the fight commands read it.
	/// </summary>
	private void OnSlotClick(HegemonyTargetInfo info, int slot)
	{
		m_Slot = slot;
		
		InitPvpSandbox(info);
	}
	
	/// <summary>
	/// Sends the claim request only while pay is pending; the server reply arrives as RT_GetPay and
	/// runs DoGetPay. Otherwise it only logs a data-analysis event.
	/// </summary>
	public void OnPayBtnClick()
	{
		if(bGetPay)
			NetSender.Instance.SendHegemonyGetPay();
		else
		{
			//data analysis
			string[] value = new string[3];
			
			value[0] = "0";
			value[1] = "0";
			value[2] = "0";
			Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.GetPVPIncome,value);
		}
	}
	
	public void OnRulerBtnClick()
	{
		Globals.Instance.GUIListener.OnBulletinUIShow(BulletinUI.BulletinType.BT_PVPRuler);
	}
	
	/// <summary>
	/// Leaves PvP mode and restores the main page and its shared UI parts.
	/// </summary>
	public void OnReturnBtnClick()
	{
		Globals.Instance.BattleManager.isInPVP = false;
		
		Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
		Globals.Instance.GUIListener.SetEnableFuncBtnUI(true);
		Globals.Instance.GUIListener.SetEnableMainInfoUI(true);
	}
	
	public void OnRankBtnClick()
	{
		Globals.Instance.GUIListener.OnBulletinUIShow(BulletinUI.BulletinType.BT_RankShow);
	}
	
	/// <summary>
	/// Compares the on-screen slots with the saved sandbox and sends a change command when they
	/// differ. It returns whether a change was sent, and callers pass that on to the fight request.
	/// A slot changes when its card id differs or a card was added or removed. Friend slots are
	/// left out of the check and the card list. A leader move also counts. A friend move alone does
	/// not mark a change, but the new friend index is sent with any other change.
	/// </summary>
	bool ProcessSandbox(bool bIgnore)
	{
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
		
		PlayerPropertyMain mainPro = actor.m_property.m_mainPro;
		
		bool bChanged = false;
		
		Dictionary<int, long> cardIDs = new Dictionary<int, long>();
		
		int leader = mainPro.m_SandboxInfo.leader;
		
		int	friend = mainPro.m_SandboxInfo.friend;
		
		for(int i=0;i<6;i++)
		{
			// The proto is a child of the slot, so the info is found with GetComponentInChildren.
			BattleSandboxSlotInfo slotInfo = SandboxSlots[i].GetComponentInChildren<BattleSandboxSlotInfo>();
			
			if(slotInfo) 
			{
				if(!slotInfo.bFriend)
				{
					if(slotInfo.m_InstID != -1)
					{
						if(!mainPro.m_SandboxInfo.slots.ContainsKey(i))
						{
							bChanged = true;
						}
						else
						{
							if(mainPro.m_SandboxInfo.slots.ContainsKey(i)
								&& mainPro.m_SandboxInfo.slots[i] != slotInfo.m_InstID)
							{
								bChanged = true;
							}
						}
					}
					else if(mainPro.m_SandboxInfo.slots.ContainsKey(i))
					{
						bChanged = true;
					}
				}
				
			
				if(slotInfo.bFriend)
				{
					friend = i;
				}
				else
				{
					if(slotInfo.bLeader)
					{
						leader = i;
					}
					
					if(slotInfo.m_InstID != -1)
					{
						cardIDs.Add(i, slotInfo.m_InstID);
					}
				}
			}
			
		}
		
		if(leader != mainPro.m_SandboxInfo.leader)
		{
			bChanged = true;
		}
		
		if(bChanged)
		{
			NetSender.Instance.SendSandboxChangeCmd(cardIDs, leader, friend, bIgnore);	
		}
		
		return bChanged;
	}
	
	/// <summary>
	/// Single-token fight. It needs at least one token and saves sandbox edits first. It then sends
	/// the request that matches m_iOriginFrom. Without a token, it offers to buy one through
	/// DoConfirm.
	/// </summary>
	public void OnBattleBtnClick()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		
		PlayerPropertyMain mainPro = player.m_property.m_mainPro;
		
		PlayerPropertyPvp pvpProperty = player.m_property.m_PvpPro;
		
		if(pvpProperty.m_Token >= 1)
		{
			bool bIgnore = false;
			if(ProcessSandbox(bIgnore))
			{
				bIgnore = true;
			}
			
			if(m_iOriginFrom == 0)
			{
				NetSender.Instance.SendHegemonyOneTokenFight(m_Slot, bIgnore);
					
				//data analysis
				Globals.Instance.DataAnalysisManager.CollectPVPFlag(false);
			}
			else if(m_iOriginFrom == 1)
			{
				// The resistance request always passes false, ignoring the sandbox result.
				NetSender.Instance.SendBeachHeadResistance(1, false);
			}
			else if(m_iOriginFrom == 2)
			{
				NetSender.Instance.SendBeachHeadAttack(m_ConquerSlot, m_ConquerInstID, bIgnore);
			}
		}
		else
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.TokenNotEnough, null);
			
			Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = delegate {
				StartCoroutine(DoConfirm(m_Slot,1));
			};
		}
		
	}
	
	/// <summary>
	/// Runs after the buy confirmation, following a 0.1 s wait. Funds count gold plus 20 per held
	/// token against 20 per needed token. With num 3, one token and 40 gold, 40 + 20 = 60 meets 60.
	/// The token purchase is sent before the sandbox update and fight request.
	/// </summary>
	IEnumerator DoConfirm(int slot, int num)
	{
		yield return new WaitForSeconds(0.1f);
		
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
		
		PlayerPropertyMain pm = mainPlayer.m_property.m_mainPro;
		
		PlayerPropertyPvp pp = mainPlayer.m_property.m_PvpPro;
		
		if(pm.m_gold1 + pm.m_gold2 + pp.m_Token*20 >= 20*num)
		{
			NetSender.Instance.SendBuyToken(num);
			
			// Starts true here, so the fight request always carries true whether or not a sandbox
			// change was sent.
			bool bIgnore = true;
			if(ProcessSandbox(bIgnore))
			{
				bIgnore = true;
			}
			
			if(m_iOriginFrom == 0)
			{
				if(num == 1)
				{
					NetSender.Instance.SendHegemonyOneTokenFight(m_Slot, bIgnore);
				}
				else if(num == 3)
				{
					NetSender.Instance.SendHegemonyThreeTokenFight(m_Slot, bIgnore);
				}
				
			}
			else if(m_iOriginFrom == 1)
			{
				NetSender.Instance.SendBeachHeadResistance(num, bIgnore);
			}
			else if(m_iOriginFrom == 2)
			{
				NetSender.Instance.SendBeachHeadAttack(m_ConquerSlot, m_ConquerInstID, bIgnore);
			}
		}
		else
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.GoldNotEnough, null);
		}
		
	}
	
	/// <summary>
	/// Three-token fight for origins 0 and 1 only; with fewer than three tokens it offers to buy
	/// three through DoConfirm.
	/// </summary>
	public void OnStrengthBattleBtnClick()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		
		PlayerPropertyMain mainPro = player.m_property.m_mainPro;
		
		PlayerPropertyPvp pvpProperty = player.m_property.m_PvpPro;
		
		if(pvpProperty.m_Token >= 3)
		{
			bool bIgnore = false;
			if(ProcessSandbox(bIgnore))
			{
				bIgnore = true;
			}
			
			if(m_iOriginFrom == 0)
			{
				NetSender.Instance.SendHegemonyThreeTokenFight(m_Slot, bIgnore);
				
				//data analysis
				Globals.Instance.DataAnalysisManager.CollectPVPFlag(true);
			}
			else if(m_iOriginFrom == 1)
			{
				NetSender.Instance.SendBeachHeadResistance(3, false);
			}
		}
		else
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.TokenNotEnoughByStimulate, null);
			
			Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = delegate {
				StartCoroutine(DoConfirm(m_Slot,3));
			};
		}		
	}
	
	/// <summary>
	/// Returns to the screen matching m_iOriginFrom: the PvP main page via Init for 0, or the
	/// beachhead screens for 1 and 2.
	/// </summary>
	public void OnCancelBattleClick()
	{
		if(m_iOriginFrom == 0)
		{
			Init();
		}
		else if(m_iOriginFrom == 1)
		{
			Globals.Instance.GUIListener.OnBeachHeadOccupyUIShow(false);
			Globals.Instance.GUIListener.SetEnableFuncBtnUI(true);
			Globals.Instance.GUIListener.SetEnableMainInfoUI(true);
		}
		else if(m_iOriginFrom == 2)
		{
			Globals.Instance.GUIListener.OnBeachHeadConquerShow();
			Globals.Instance.GUIListener.SetEnableFuncBtnUI(true);
			Globals.Instance.GUIListener.SetEnableMainInfoUI(true);
		}
	}
	
	/// <summary>
	/// Gates the target refresh on the player level against the threshold stored in other-data
	/// entry 18. The refresh is sent with -1.
	/// </summary>
	public void OnPVPRankBtnClick()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain mainProperty = player.m_property.m_mainPro;
		
		OthersData other = Globals.Instance.OtherDataManager.GetOtherData(18);
		if(mainProperty.m_level<(int)other.m_Value)
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.PvPEnterLevelLimit, null);	
		}
		else
		{
			NetSender.Instance.SendHegemonyRefresh(-1);
		}
		
	}
	
	/// <summary>
	/// Target refresh. If every target has status 1, the player confirms a refresh with the current
	/// count. Otherwise up to 20 refreshes are allowed, with a free tip while the VIP buy limit
	/// exceeds the count and a cost tip after that. The confirm reads the price of refresh count +
	/// 1 and checks gold in DoPVPRefreshConfirm.
	/// </summary>
	public void OnRefreshBtnClick()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		
		PlayerPropertyPvp pvpProperty = player.m_property.m_PvpPro;
		
		PlayerPropertyMain mainProperty = player.m_property.m_mainPro;
		
		bool bRealTrue = true;
		int i = 0;
		for(i=0; i<pvpProperty.m_TargetList.Length; i++)
		{
			if(pvpProperty.m_TargetList[i].status != 1)
			{
				bRealTrue = false;
				break;
			}
			else
			{
				bRealTrue = bRealTrue && true;
			}
		}		
		
		if(bRealTrue)
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.PvPRefreshRealTrue, null);
			
			// The delegate reads pvpProperty when clicked, so it sends the count current at that
			// moment.
			Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = delegate {
				NetSender.Instance.SendHegemonyRefresh(pvpProperty.m_RefreshHegemonyCount);
			};
			
			//data analysis
			Globals.Instance.DataAnalysisManager.CollectPVPRefreshTimes(true);
			
			return;
		}
		
		if(pvpProperty.m_RefreshHegemonyCount < 20)
		{
			VipInfo vipInfo = mainProperty.m_VipInfo;
			
			int vipLevel = vipInfo.level;
			
			OtherDataManager mgr = Globals.Instance.OtherDataManager;
			AddValueData data = mgr.GetPvpCostData(vipLevel);
			// With VIP buy limit 5 and count 3, the PvPRefresh tip shows. At count 5 or more, the
			// cost tip shows instead.
			if(data.m_BuyTimes > pvpProperty.m_RefreshHegemonyCount)
				Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.PvPRefresh, null);
			else
				Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.PvPRefreshCost, null);
			
			Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = delegate {
				AddValueData costData = mgr.GetPvpCostDataByTimes(pvpProperty.m_RefreshHegemonyCount+1);
				StartCoroutine(DoPVPRefreshConfirm(costData.m_BuyPrice, pvpProperty.m_RefreshHegemonyCount));
				
				//data analysis
				Globals.Instance.DataAnalysisManager.CollectPVPRefreshTimes(false);
			};
		}
		else
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.PvPRefreshNoTimes, null);
			
			//data analysis
			Globals.Instance.DataAnalysisManager.CollectPVPRefreshTimes(false);
		}
	}
	
	/// <summary>
	/// After a 0.1 s wait, the refresh is sent only if combined gold covers the price. Otherwise
	/// the gold shortage tip shows.
	/// </summary>
	IEnumerator DoPVPRefreshConfirm(int goldRequired, int RefreshHegemonyCount)
	{
		yield return new WaitForSeconds(0.1f);
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
		
		PlayerPropertyMain pm = mainPlayer.m_property.m_mainPro;
		
		if(pm.m_gold1 + pm.m_gold2 >= goldRequired)
		{
			NetSender.Instance.SendHegemonyRefresh(RefreshHegemonyCount);
			
			//datarAnalysis
			Globals.Instance.DataAnalysisManager.CollectPVPBuyToken();
		}
		else
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.GoldNotEnough, null);
		}
		
	}
	
	public override void OnClose()
	{
		base.OnClose();
	}
	/// <summary>
	/// Pairs with Start's registration so the player stops notifying a destroyed UI, then releases
	/// assets no longer referenced.
	/// </summary>
	public void OnDestroy()
	{
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
		actor.Unregister(this);
		
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Opens the beachhead screen only when the player level reaches the threshold in other-data
	/// entry 19.
	/// </summary>
	public void OnBeachBtnClicked()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		
		PlayerPropertyMain mainPro = player.m_property.m_mainPro;
		
		OthersData other = Globals.Instance.OtherDataManager.GetOtherData(19);
		if(mainPro.m_level<other.m_Value)
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.BeachHeadFuncUnlock, null);
			return;
		}
		Globals.Instance.GUIListener.OnBeachHeadMainUIShow();
	}
	
	/// <summary>
	/// Enables or disables the button and tints every child sprite except one named "Background"
	/// with the button's default or disabled color.
	/// </summary>
	void SetBtnEnable(UIButton btn, bool flag)
	{
		Color rightColor = btn.defaultColor;
		Color wrongColor = btn.disabledColor;
		UISprite[] btnSprite = btn.GetComponentsInChildren<UISprite>();
		
		btn.isEnabled = flag;
		
		foreach(UISprite sprite in btnSprite)
		{
			if(sprite.name!="Background")
			{
				if(flag)
				{
					sprite.color = rightColor;
				}
				else
				{
					sprite.color = wrongColor;
				}				
			}
		}
	}
	
}
