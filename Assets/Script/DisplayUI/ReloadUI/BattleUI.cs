/*
 * Runs the battle selection screen as a series of stages: a section list, a stage list inside a
 * section, a helper list, and a six-slot team confirmation, each for normal or elite ("big")
 * stages, plus an entry path from activities. Each Init or On method sets m_battleStage and calls
 * UpdateLayout to switch windows. It then starts a coroutine that empties PanelScroll, waits, and
 * instantiates list rows that slide in from the right. m_SectionID, m_StageID, m_bBigStage,
 * m_ActID, m_ItemID and m_PlayerInfo carry earlier choices forward, so OnReturnBtnClick can step
 * back one screen and OnStartBattleClick can send the enter request. When AutoBattleManager
 * reports auto battle enabled, the list coroutines hand it their rows and trigger its next
 * selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleUI : CommonUI {
	/// <summary>
	/// The screen currently shown. UpdateLayout maps each value to the windows that are visible,
	/// and OnReturnBtnClick maps it to the screen one step back. BS_SelectNoFriendFromActive
	/// matches no case in UpdateLayout.
	/// </summary>
	public enum BattleStage{
		BS_SelectBattle1=0,
		BS_SelectBattle2,
		BS_SelectFriend,
		BS_SelectFriendFromActive,
		BS_SelectNoFriendFromActive,
		BS_BattleConfirm,
		BS_BattleConfirmActive,
		BS_SelectBigStage1,
		BS_SelectBigStage2
	};
	
	/// <summary>
	/// The top tab in use. The tab click handlers compare against it so that clicking the tab
	/// already shown does nothing.
	/// </summary>
	public enum BattleButtonType
	{
		BS_Normal=0,
		BS_Elite,
		BS_Activation,
		_NUM
	}
	
	private BattleUI.BattleStage m_battleStage=BattleStage.BS_SelectBattle1;
	private BattleUI.BattleButtonType m_battleButtonType=BattleButtonType.BS_Normal;
	
	public GameObject ItemMuPrefab;
	public GameObject ItemBattlePrefab;
	public GameObject ItemSelectFriendPrefab;
	public GameObject ItemSectionDescPrafab;
	public GameObject ItemBigStagePrefab;
	public GameObject ItemBigStageBattlePrefab;
	public UIAtlas CommonAtlas;
	
	public GameObject PanelScroll;
	public GameObject DraggablePanel;
	public UIScrollBar m_ScrollBar;
	

	public GameObject ParentWnd;
	public GameObject StateWnd2;
	public GameObject StateWnd3; // select friends
	public GameObject StateWnd4;
	public GameObject BigStageWnd2;
	public GameObject Background1;
	public GameObject SelectBattleTitle;
	public GameObject BigStageTitle;
	public GameObject TopFrameGroup;
	
	public GameObject[] BattleSlots;
	public UILabel mainSkillDesc;
	public UILabel helperSkillDesc;
	
	/// <summary>
	/// Set by InitBattleList and InitBigBattleList. RefreshBattleList and the return navigation
	/// reuse it to rebuild the same section's stage list.
	/// </summary>
	public int m_SectionID=-1;
	/// <summary>
	/// Set by OnSelectFriendShow and the confirm methods, and sent by OnStartBattleClick. It is -1
	/// when an activity entry has no helpers.
	/// </summary>
	public int m_StageID=-1;
	/// <summary>
	/// Set false at the end of DoBattleList and true at the end of DoBigBattleList. It decides
	/// whether return and enter treat the stage as elite.
	/// </summary>
	public bool m_bBigStage=false;
	
	/// <summary>
	/// The helper shown on the confirm screen, or null for none. OnStartBattleClick sends helper id
	/// 0 when it is null, and OnLevelChange reads its card level for the helper slot.
	/// </summary>
	private BriefPlayersInfo m_PlayerInfo=null;
	public List<ImageButtonController> m_BtnGroup =new List<ImageButtonController>();
	
	/// <summary>
	/// Becomes true when any listed stage needs more energy than the player has. It stays true
	/// until RefreshBattleList rebuilds the list once and clears it.
	/// </summary>
	private bool m_LessEnergy=false;
		
	/// <summary>
	/// Both fields are -1 unless the screen was entered through OnSelectFriendShowFromActive.
	/// OnStartBattleClick uses the activity enter request only when neither is -1.
	/// </summary>
	private int m_ActID=-1;
	private int m_ItemID=-1;
	/// <summary>
	/// True after an activity entry found no helper candidates. OnReturnBtnClick checks it before
	/// anything else, so Return leads to the activity list.
	/// </summary>
	private bool mIsSelectNoFriendFromActive = false;
	
	/// <summary>
	/// Stretches the root and the scroll content horizontally by WidthScale and widens the clip
	/// width (clipRange.z) by the same factor, so the visible area matches the content. For
	/// example, WidthScale 1.2 turns a clip width of 800 into 960.
	/// </summary>
	void Awake(){
		ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale,1.0f,1.0f);
		PanelScroll.transform.localScale = new Vector3(Globals.Instance.WidthScale,1.0f,1.0f);
		UIPanel panel = DraggablePanel.GetComponent<UIPanel>();
		Vector4 v = panel.clipRange;
		v.z *= Globals.Instance.WidthScale;
		panel.clipRange = v;
		Utility.DebugLog("battleui:"+Globals.Instance.WidthScale, this);
		
		StateWnd4.gameObject.SetActiveRecursively(false);
		mIsSelectNoFriendFromActive = false;
	}	
	
	void Start(){
		
	}
	
	void Update(){
		
	}
	
	/// <summary>
	/// When the confirm window (StateWnd4) is shown, it is enabled first and Background1 changes
	/// after 0.05s. Otherwise the background changes first, there is a 0.05s wait when the stage or
	/// helper list is shown, and then StateWnd4 is hidden. BigStageTitle shows when either
	/// big-stage flag is set.
	/// </summary>
	IEnumerator DoLayout(bool bBackground1,
						bool bSelectBattleTitle,
						bool bState1,
						bool bState2,
						bool bState3,
						bool bState4,
						bool bBigState1,
						bool bBigState2)
	{
		if(bState4){
			StateWnd4.active=bState4;
			StateWnd4.SetActiveRecursively(bState4);
			yield return new WaitForSeconds(0.05f);
			Background1.active=bBackground1;
		}else{
			Background1.active=bBackground1;
			if (bState2 || bState3) {
				yield return new WaitForSeconds (0.05f);
			}
			StateWnd4.active= bState4;
			StateWnd4.SetActiveRecursively(bState4);				
		}
		
		SelectBattleTitle.active=bSelectBattleTitle;
		
		StateWnd2.active=bState2;
		StateWnd2.SetActiveRecursively(bState2);
		
		StateWnd3.active=bState3;
		StateWnd3.SetActiveRecursively(bState3);			
		
		BigStageWnd2.active=bBigState2;
		BigStageWnd2.SetActiveRecursively(bBigState2);
		
		if(bBigState1 || bBigState2){
			BigStageTitle.active=true;
		}else{
			BigStageTitle.active=false;
		}
	}
	
	/// <summary>
	/// Shows or hides every tab button in m_BtnGroup together with its children.
	/// </summary>
	void TopBtnEnable(bool flag){
		for(int i=0;i < m_BtnGroup.Count;i++){
			m_BtnGroup[i].gameObject.SetActiveRecursively(flag);
		}
	}
	
	/// <summary>
	/// Only the two first-level lists show the tab buttons, hide TopFrameGroup and mark tab 0 or
	/// tab 1 as pressed. Those cases index m_BtnGroup[0..2], so the group must hold at least three
	/// buttons. DoLayout runs as a coroutine, so some window changes land a frame or more after
	/// this returns.
	/// </summary>
	void UpdateLayout(BattleUI.BattleStage bs)
	{
		switch(bs){
		case BattleStage.BS_SelectBattle1:
			StartCoroutine(DoLayout(true,true,true,false,false,false,false,false));
			TopFrameGroup.gameObject.SetActiveRecursively(false);
			
			TopBtnEnable(true);
			m_BtnGroup[0].isPressed = true;
			m_BtnGroup[1].isPressed = false;
			m_BtnGroup[2].isPressed = false;	
			break;
		case BattleStage.BS_SelectBattle2:
			TopFrameGroup.gameObject.SetActiveRecursively(true);
			StartCoroutine(DoLayout(true,true,false,true,false,false,false,false));
			
			TopBtnEnable(false);
			break;
		case BattleStage.BS_SelectFriend:
		case BattleStage.BS_SelectFriendFromActive:
			TopFrameGroup.gameObject.SetActiveRecursively(true);
			StartCoroutine(DoLayout(true,false,false,false,true,false,false,false));
			
			TopBtnEnable(false);
			break;
		case BattleStage.BS_BattleConfirm:
		case BattleStage.BS_BattleConfirmActive:
			TopFrameGroup.gameObject.SetActiveRecursively(true);
			StartCoroutine(DoLayout(false,false,false,false,false,true,false,false));
			
			TopBtnEnable(false);
			break;
		case BattleStage.BS_SelectBigStage1:
			StartCoroutine(DoLayout(true,false,false,false,false,false,true,false));
			TopFrameGroup.gameObject.SetActiveRecursively(false);
			
			TopBtnEnable(true);
			m_BtnGroup[0].isPressed = false;
			m_BtnGroup[1].isPressed = true;
			m_BtnGroup[2].isPressed = false;	
			break;
		case BattleStage.BS_SelectBigStage2:
			TopFrameGroup.gameObject.SetActiveRecursively(true);
			StartCoroutine(DoLayout(true,false,false,false,false,false,false,true));
			
			TopBtnEnable(false);
			break;
		}

	}
	
	/// <summary>
	/// Scrolls the list back to the top. It zeroes the clip offset while keeping the clip size,
	/// puts the draggable panel at y -66, clears drag momentum and sets the scrollbar to 0. The
	/// list coroutines call it before and after filling, so the rebuilt list starts at the top.
	/// </summary>
	void ResetPanel(){
		UIPanel panel = DraggablePanel.GetComponent<UIPanel>();
		if(panel != null)
		{
            panel.clipRange = new Vector4(0f, 0f, panel.clipRange.z, panel.clipRange.w);
		}
		
		DraggablePanel.transform.localPosition = new Vector3(0.0f,-66.0f,0.0f);
		UIDraggablePanel udp = DraggablePanel.GetComponent<UIDraggablePanel>();
		if(udp != null)
		{
			udp.Momentum = Vector3.zero;
		}
		
		m_ScrollBar.scrollValue = 0.0f;
	}
	
	/// <summary>
	/// Destroy is deferred to the end of the frame, so childCount does not shrink inside the loop
	/// and every child is visited. The 0.1s wait lets the destruction finish before the caller adds
	/// new rows under the same parent.
	/// </summary>
	IEnumerator DoClearPanelScrollList()
	{
		int count = PanelScroll.transform.GetChildCount();
		for(int i = 0; i < PanelScroll.transform.childCount; i++)
		{
			Transform t = PanelScroll.transform.GetChild(i);
			if(t)
			{
				Destroy( t.gameObject );
			}
		}
		
		ResetPanel();
		
		yield return new WaitForSeconds(0.1f);
	}
	
	/// <summary>
	/// stageType 0 looks up normal stages and 1 looks up elite stages; any other value leaves sd
	/// null and nothing happens. If the next stage id belongs to a later section, the finished
	/// stage was the last of its section, so the section list is shown. Example: stage 12 is in
	/// section 3 and stage 13 is in section 4, which gives the section list; if stage 13 were also
	/// in section 3, section 3's stage list would be rebuilt.
	/// </summary>
	public void BackToBattleUIFromStage(int stageID, int stageType){
		bool bend=false;
		StageData sd = null;
		StageData sdNext = null;
		if(stageType==0){
			sd = Globals.Instance.StageManager.GetStageData (stageID, out bend);
			sdNext = Globals.Instance.StageManager.GetStageData (stageID+1, out bend);
		}else if(stageType==1){
			sd = Globals.Instance.StageManager.GetBigStageData (stageID, out bend);
			sdNext = Globals.Instance.StageManager.GetBigStageData (stageID+1, out bend);
		}
		
		
		if(sd != null){
			if(stageType==0){
				if(sd.SectionID < sdNext.SectionID){
					InitFubenList (false);
				}else{
					InitBattleList (sd.SectionID, false);
				}				
			}else if(stageType==1){
				if(sd.SectionID < sdNext.SectionID){
					InitBigStage ();
				}else{
					InitBigBattleList (sd.SectionID);
				}		
			}
		}		
		
	}
	
	/// <summary>
	/// A stageID beyond the player's progress falls back to the section list. For example, current
	/// normal stage 20 and a request for 25 gives InitFubenList. Otherwise it opens the stage list
	/// of the section that holds stageID.
	/// </summary>
	public void LocateToBattleUI(int stageID, int stageType){
		Actor player=Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain prop=player.m_property.m_mainPro;
		
		if(stageType==0){
			int curNormalStageID=prop.m_StageInfo.currentNormalStageID;
			if(curNormalStageID < stageID){
				InitFubenList(false);
				return;
			}
		}else if(stageType==1){
			int curBigStageID=prop.m_StageInfo.currentBigStageID;
			if(curBigStageID < stageID){
				InitBigStage();
				return;
			}
		}
		
		bool bend=false;
		StageData cur = null;
		if(stageType==0){
			cur=Globals.Instance.StageManager.GetStageData(stageID,out bend);
		}else if(stageType==1){
			cur=Globals.Instance.StageManager.GetBigStageData(stageID,out bend);
		}
		
		if(cur!= null){
			if(stageType==0){
				InitBattleList(cur.SectionID, false);
			}else if(stageType==1){
				InitBigBattleList(cur.SectionID);
			}
		}
	}
	
	/// <summary>
	/// Opens the normal tab at the section list, built from the section of the player's current
	/// normal stage, and records the normal battle type with the analytics manager.
	/// </summary>
	public void InitFubenList(bool bNewGuide){
		m_battleButtonType=BattleButtonType.BS_Normal;
		m_battleStage=BattleStage.BS_SelectBattle1;
		UpdateLayout(m_battleStage);
		
		Actor player=Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain prop=player.m_property.m_mainPro;
		int curNormalStageID=prop.m_StageInfo.currentNormalStageID;
		StartCoroutine(DoFunbenList(curNormalStageID,false,bNewGuide));
		
		Globals.Instance.DataAnalysisManager.CollectBattleType(DataAnalysisManager.BattleType.Normal);
	}
	
	/// <summary>
	/// Builds one row per section, from the current section down to section 0, so the newest
	/// section is on top. Elite lists include section 0; normal lists skip it.
	/// </summary>
	IEnumerator DoFunbenList(int stageID, bool bBig, bool bNewGuide){
		yield return StartCoroutine(DoClearPanelScrollList());		
		
		yield return new WaitForSeconds (0.1f);
		
		ResetPanel();
		
		Actor playerself=Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm=playerself.m_property.m_mainPro;
		LangManager lMgr = Globals.Instance.LangManager;
		
		StageData cur = null;
		GameObject tempPrefab=null;
		bool bend=false;
		if(!bBig){
			cur = Globals.Instance.StageManager.GetStageData(stageID,out bend);
			tempPrefab=ItemMuPrefab;
		}else{
			cur = Globals.Instance.StageManager.GetBigStageData(stageID,out bend);
			tempPrefab=ItemBigStagePrefab;
		}
		
		if(cur != null){
			int sectionid = cur.SectionID;	
									
			// Example: normal list with current section 3 gives rows for sections 3, 2 and 1 at y
			// 0, -135 and -270, named Item0, Item1 and Item2. The loop's k++ also runs on the
			// skipped section 0, but that is the last pass.
			int i = sectionid;
			int k=0;
			for(; i >=0; i--, k++){
				if(!bBig){
					if (i == 0) {
						continue;
					}
				}
				
				bool finished = true;
				
				GameObject obj = Instantiate(tempPrefab) as GameObject;
				obj.name = "Item" + (sectionid - i);
				obj.transform.parent = PanelScroll.transform;
				obj.transform.localPosition = new Vector3(0.0f, (-k * 135), 0.0f);
				obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				
				// In new-guide mode rows appear in place, without the slide from x 600 and without
				// the 0.03s stagger between rows.
				if(!bNewGuide)
				{
					iTween.MoveFrom(obj, iTween.Hash("x",600,
				                                 "time",0.1f,
			                                  	"islocal",true));
					yield return new WaitForSeconds (0.03f);
				}
				
				ItemMu bg = obj.GetComponent<ItemMu>();
				if(bg == null)
				{
					bg = obj.AddComponent<ItemMu>();
				}
				
				bg.m_SectionID = i;
									
				// Only the top row, the section of the current stage, can be unfinished, and only
				// when the stage lookup's out flag bend is false. Every lower section is shown as
				// finished.
				if(!bend && i == sectionid){
					finished=false;
				}
				
				SectionData sdata=null;
				if(!bBig){
					sdata=Globals.Instance.StageManager.GetSectionData(i);
				}else{
					sdata=Globals.Instance.StageManager.GetBigSectionData(i);
				}
				
				if(sdata!=null){
					
					int state=0;
					string stateStr=string.Empty;
					string sectionName = sdata.SectionName;
					// The state passed to SetData is 0 for finished, 2 when the player meets the
					// current stage's levelLimit, and 1 when the level is too low. State 1 shows
					// string 45 in red, formatted with the required level.
					if(finished){
						stateStr = "[75f9ee]"+lMgr.GetString(4);
					} else {
						if(pm.m_level >= cur.levelLimit){
							stateStr = "[fff900]"+lMgr.GetString(5);
							state=2;
						} else {
							string[] arg = new string[1];
							arg[0]=cur.levelLimit.ToString();
							stateStr = "[ff0000]"+lMgr.GetStringWithArgs(45,arg);
							state=1;
						}
					}
					bg.SetData(sectionName, string.Empty, sdata.SectionIcon, stateStr, state, bBig);
				}	
				
				// The row whose section matches the auto battle target is handed to
				// AutoBattleManager so that selectSection can act on it.
				if(bg.m_SectionID == Globals.Instance.AutoBattleManager.sectionID)
				{
					Globals.Instance.AutoBattleManager.itemmu = bg;
				}
			}
			
			// UIGrid lays out the children on its next update, so the manual localPositions above
			// only set where the slide-in animation starts.
			PanelScroll.GetComponent<UIGrid>().repositionNow = true;
			
			ResetPanel();
		}
		// Button handling is unlocked 0.5s after the list is built. Auto battle picks a section
		// only on the normal list.
		yield return new WaitForSeconds (0.5f);
		Globals.Instance.GUIListener.BtnFuncLocked=false;
		if(!bBig && Globals.Instance.AutoBattleManager.isEnableAutoBattle())
		{
			Globals.Instance.AutoBattleManager.selectSection();
			Utility.DebugLog(">>>>>>>>>>auto battle secect Section:" + Globals.Instance.AutoBattleManager.sectionID, this);
		}
	}
	
	public void OnFubenListShow(int stageID, bool bBig){
		
	}
	
	/// <summary>
	/// Rebuilds the current stage list once after an energy shortage, so the rows can reflect the
	/// player's new energy. Only the two stage-list screens are rebuilt, but the flag is cleared in
	/// every case.
	/// </summary>
	public void RefreshBattleList(){
		if(m_LessEnergy){
			if(m_battleStage == BattleStage.BS_SelectBattle2){
				InitBattleList(m_SectionID);
			}else if(m_battleStage==BattleStage.BS_SelectBigStage2){
				InitBigBattleList(m_SectionID);
			}
			m_LessEnergy=false;
		}
	}
	
	/// <summary>
	/// Records the section for later return and refresh, switches to the stage-list layout, and
	/// fills the list in a coroutine.
	/// </summary>
	public void InitBattleList(int sectionid, bool bNewGuide = false){
		m_battleStage=BattleStage.BS_SelectBattle2;
		UpdateLayout(m_battleStage);
		
		m_SectionID=sectionid;
		StartCoroutine(DoBattleList(sectionid, bNewGuide));
	}
	
	/// <summary>
	/// Lists only unlocked stages (id not above the current normal stage), from the last one in the
	/// section to the first. The stage equal to the current id is the one marked unfinished.
	/// </summary>
	IEnumerator DoBattleList(int sectionid, bool bNewGuide){
		yield return StartCoroutine(DoClearPanelScrollList());		
		
		yield return new WaitForSeconds (0.1f);
		
		
		ResetPanel();
		
		
		Actor playerself = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm=playerself.m_property.m_mainPro;
		LangManager lMgr = Globals.Instance.LangManager;
		int curNormalStageID = pm.m_StageInfo.currentNormalStageID;
		
		List<StageData> stageData = Globals.Instance.StageManager.GetStageDataBySectionID(sectionid);
		int count = stageData.Count;
		
		int j = 0;
		// Example: section stages 10 to 14 with current stage 12 gives rows for 12 (unfinished),
		// 11 and 10, named Battle2, Battle3 and Battle4, since count-1-i with count 5 maps index 2
		// to 2.
		for(int i = count-1; i >=0 ; i--)
		{
			if(stageData[i].StageID <= curNormalStageID)
			{
				GameObject obj = Instantiate(ItemBattlePrefab) as GameObject;
				obj.name = "Battle" + (count-1-i);
				obj.transform.parent = PanelScroll.transform;
				obj.transform.localPosition = new Vector3(0.0f, ( -j * 135), 0.0f);
				obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	
				if(!bNewGuide)
				{
					iTween.MoveFrom(obj, iTween.Hash("x",600,
			                                 "time",0.1f,
		                                  	"islocal",true));
					yield return new WaitForSeconds (0.03f);
				}
				bool bFinsish = true;
				if(stageData[i].StageID == curNormalStageID){
					bFinsish = false;
				}
				ItemBattle ba = obj.GetComponent<ItemBattle>();
				if(ba == null)
				{
					ba = obj.AddComponent<ItemBattle>();
				}
				
				ba.m_StageID = stageData[i].StageID;
				ba.SetData(stageData[i], bFinsish, -1, false);
				// Any single stage the player cannot afford sets the flag. Nothing here clears it;
				// only RefreshBattleList does.
				if(pm.m_energy < stageData[i].needEnergy){
					m_LessEnergy=true;
				}
				
				j++;
				
				// The row for the auto battle target stage is handed to AutoBattleManager for
				// selectStage.
				if(ba.m_StageID == Globals.Instance.AutoBattleManager.battleStageID)
				{
					Globals.Instance.AutoBattleManager.itembattle = ba;
				}
			}
		}
		
		// The section title and description row is added at the origin. Its final place comes from
		// the UIGrid reposition below.
		GameObject objSecDesc = Instantiate(ItemSectionDescPrafab) as GameObject;
		objSecDesc.name = "ItemSectionDescPrafab";
		objSecDesc.transform.parent = PanelScroll.transform;
		objSecDesc.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		objSecDesc.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		ItemSectionDesc sb = objSecDesc.GetComponent<ItemSectionDesc>();
		// GetSectionData is used without a null check, so sectionid must have section data.
		sb.title.text = Globals.Instance.StageManager.GetSectionData(sectionid).SectionName;
		sb.desc.text = Globals.Instance.StageManager.GetSectionData(sectionid).SectionDesc;
		
		PanelScroll.GetComponent<UIGrid>().repositionNow = true;
			
		ResetPanel();
		m_bBigStage=false;
		if(Globals.Instance.AutoBattleManager.isEnableAutoBattle())
		{
			Globals.Instance.AutoBattleManager.selectStage();
			Utility.DebugLog(">>>>>>>>>>auto battle secect battle stage:" + Globals.Instance.AutoBattleManager.battleStageID, this);
		}
	}
	
	/// <summary>
	/// Opens the elite tab at its section list, built from the player's current elite stage, with
	/// animation always on, and records the elite battle type with the analytics manager.
	/// </summary>
	private void InitBigStage(){
		m_battleButtonType=BattleButtonType.BS_Elite;
		m_battleStage=BattleStage.BS_SelectBigStage1;
		UpdateLayout(m_battleStage);
		
		Actor player=Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain prop=player.m_property.m_mainPro;
		int curBigStageID=prop.m_StageInfo.currentBigStageID;
		StartCoroutine(DoFunbenList(curBigStageID, true, false));
		
		Globals.Instance.DataAnalysisManager.CollectBattleType(DataAnalysisManager.BattleType.Elite);
	}
	
	/// <summary>
	/// Records the elite section for return and refresh, switches to the elite stage-list layout,
	/// and fills it in a coroutine.
	/// </summary>
	public void InitBigBattleList(int sectionid){
		m_battleStage=BattleStage.BS_SelectBigStage2;
		UpdateLayout(m_battleStage);
		
		m_SectionID=sectionid;
		StartCoroutine(DoBigBattleList(sectionid));
	}
	
	/// <summary>
	/// Works like DoBattleList against elite progress, with three differences: rows always slide
	/// in, each row gets the remaining attempts from GetBigStageLeftTimes, and there is no
	/// description row or auto battle hook.
	/// </summary>
	IEnumerator DoBigBattleList(int sectionid){
		
		yield return StartCoroutine(DoClearPanelScrollList());		
		
		yield return new WaitForSeconds (0.1f);
		
		
		ResetPanel();
		
		Actor player=Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm=player.m_property.m_mainPro;
		int curBigStageID=pm.m_StageInfo.currentBigStageID;
		
		List<StageData> stageData = Globals.Instance.StageManager.GetBigStageDataBySectionID(sectionid);
		int count = stageData.Count;
		int index=0;
		
		int j = 0;
		for(int i = count-1; i >=0 ; i--)
		{
			if(stageData[i].StageID <= curBigStageID){
				GameObject obj = Instantiate(ItemBigStageBattlePrefab) as GameObject;
				obj.name = "Battle" + (count-1-i);
				obj.transform.parent = PanelScroll.transform;
				obj.transform.localPosition = new Vector3(0.0f, ( -j * 135), 0.0f);
				obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				
				iTween.MoveFrom(obj, iTween.Hash("x",600,
		                                 "time",0.1f,
	                                  	"islocal",true));
				
				yield return new WaitForSeconds (0.03f);
				bool bFinsish = true;
				if(stageData[i].StageID == curBigStageID){
					bFinsish = false;
				}
				ItemBattle ba = obj.GetComponent<ItemBattle>();
				if(ba == null)
				{
					ba = obj.AddComponent<ItemBattle>();
				}
				
				ba.m_StageID = stageData[i].StageID;
				int times=pm.GetBigStageLeftTimes(ba.m_StageID);
				ba.SetData(stageData[i], bFinsish, times, true);
				
				if(pm.m_energy < stageData[i].needEnergy){
					m_LessEnergy=true;
				}
				
				j++;
			}
		}
		
		PanelScroll.GetComponent<UIGrid>().repositionNow = true;
		
		m_bBigStage=true;
		
		ResetPanel();
	}
	
	/// <summary>
	/// Activity entry: stores the activity and item ids used by OnStartBattleClick. With no helper
	/// candidates it goes straight to the confirm screen with stage -1 and no helper.
	/// OnBattleConfirm then overwrites m_battleStage with BS_BattleConfirm, which is why the
	/// separate flag is needed to route Return.
	/// </summary>
	public void OnSelectFriendShowFromActive(int actid, int itemid)
	{
		m_ActID = actid;
		m_ItemID = itemid;
		List<BriefPlayersInfo> friendInfo = SelectFriendList();
		int count = friendInfo.Count;
		if(count <= 0)
		{
			m_battleStage=BattleStage.BS_SelectNoFriendFromActive;
			TopFrameGroup.SetActiveRecursively(false);
			mIsSelectNoFriendFromActive = true;
			OnBattleConfirm(-1, null);
		}
		else
		{
			
			m_battleStage=BattleStage.BS_SelectFriendFromActive;
			UpdateLayout(m_battleStage);
			
			StartCoroutine(DoSelectFriend(-1, friendInfo, false));
		}
	}
	
	/// <summary>
	/// Normal entry: clears the activity ids so that start sends the plain stage request. With no
	/// candidates outside new-guide mode, bRet true (the call made by Return on the confirm screen)
	/// goes back to the normal stage list. bRet false goes straight to confirm with no helper and,
	/// under auto battle, starts the battle at once.
	/// </summary>
	public void OnSelectFriendShow(int stageid, bool bRet, bool bNewGuide = false){
		m_ActID = -1;
		m_ItemID = -1;
		List<BriefPlayersInfo> friendInfo = SelectFriendList();
		
		int count = friendInfo.Count;
		if(count <= 0 && !bNewGuide)
		{
			if(bRet){
				InitBattleList(m_SectionID, false);
			}else {
				OnBattleConfirm(stageid,null);
				
				if(Globals.Instance.AutoBattleManager.isEnableAutoBattle())
				{
					OnStartBattleClick();
				}
			}
			return;
		}
		
		m_battleStage=BattleStage.BS_SelectFriend;
		UpdateLayout(m_battleStage);
		
		m_StageID=stageid;
		
		StartCoroutine(DoSelectFriend(stageid, friendInfo, bNewGuide));
	}
	
	/// <summary>
	/// Collects friends whose key has no cooldown, then every stranger. The order follows the two
	/// dictionaries' enumeration, and an empty result sends callers down their no-helper path.
	/// </summary>
	private List<BriefPlayersInfo> SelectFriendList()
	{
		LangManager lMgr = Globals.Instance.LangManager;
		Actor mainPlayer=Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyFriend pf = mainPlayer.m_property.m_FriendPro;
		
		List<BriefPlayersInfo> friendInfo=new List<BriefPlayersInfo>();
		foreach(KeyValuePair<int,BriefPlayersInfo> item in pf.m_FriendList){
			if(pf.HasCoolDown(item.Key)){
				continue;
			}
			
			friendInfo.Add(item.Value);
		}
		
		foreach(KeyValuePair<int,BriefPlayersInfo> item in pf.m_Strangers){
			friendInfo.Add(item.Value);
		}		
		
		return friendInfo;
	}
	
	/// <summary>
	/// Builds one helper row per candidate at 135-unit spacing. The current m_battleStage is passed
	/// to each row, so a row can tell a normal selection from an activity selection.
	/// </summary>
	IEnumerator DoSelectFriend(int stageid, List<BriefPlayersInfo> friendInfo, bool bNewGuide){
		yield return StartCoroutine(DoClearPanelScrollList());		
		
		yield return new WaitForSeconds (0.1f);
		
		ResetPanel();
		
		LangManager lMgr = Globals.Instance.LangManager;
		
		Actor mainPlayer=Globals.Instance.PlayerManager.GetMainPlayer();
		
		PlayerPropertyFriend pf = mainPlayer.m_property.m_FriendPro;
		
		int count = friendInfo.Count;
		for(int i = 0; i < count; i++)
		{
			GameObject obj = Instantiate(ItemSelectFriendPrefab) as GameObject;
			obj.name = "Friend" + i;
			obj.transform.parent = PanelScroll.transform;
			obj.transform.localPosition = new Vector3(0.0f, (-i * 135), 0.0f);
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			if(!bNewGuide)
			{
				iTween.MoveFrom(obj, iTween.Hash("x",600,
				                                 "time",0.1f,
			                                  	"islocal",true));
				yield return new WaitForSeconds (0.03f);
			}
			
			ItemSelectFriend slot = obj.GetComponent<ItemSelectFriend>();
			
			// A candidate whose leader card has no card data still gets a row, but SetData is not
			// called for it.
			CardData cdata=Globals.Instance.CardManager.GetCardData(friendInfo[i].leaderCardID);
			if(cdata!= null){
				string sDesc = "[fff9b3]"+Globals.Instance.LangManager.GetString(2);
				sDesc += ": ";
				sDesc += cdata.m_MainSkillName;
				sDesc += "  \n";
				sDesc = sDesc+ "[ffffff]"+cdata.m_MainSkillDesc;

				string relation=string.Empty;
				// The relation label comes from string 39 for a friend, 41 for a concern, and 40
				// for anyone else.
				if(pf.IsFriend(friendInfo[i].id)){
					relation = lMgr.GetString(39);
				}else if(pf.IsConcern(friendInfo[i].id)){
					relation = lMgr.GetString(41);
				}else{
					relation = lMgr.GetString(40);
				}
				slot.SetData(friendInfo[i], cdata, sDesc, stageid, relation, friendInfo[i].leaderCardLevel, m_battleStage, false);
				
				// The first row is handed to AutoBattleManager, and selectFriend runs after a
				// further 0.1s.
				if(i == 0){
					Globals.Instance.AutoBattleManager.itemfriend = slot;
				}
			}
		}	

		yield return new WaitForSeconds (0.1f);
		if(Globals.Instance.AutoBattleManager.isEnableAutoBattle())
		{
			Globals.Instance.AutoBattleManager.selectFriend();
			Utility.DebugLog(">>>>>>>>>>>auto battle select friend:" + Globals.Instance.AutoBattleManager.friendID, this);
		}
	}
	
	/// <summary>
	/// OnBattleConfirm and OnBattleConfirmByActive differ only in the stage value they store. That
	/// value decides where Return leads from the confirm screen.
	/// </summary>
	public void OnBattleConfirm(int stageid, BriefPlayersInfo playerInfo)
	{
		m_battleStage=BattleStage.BS_BattleConfirm;
		m_StageID=stageid;
		StartCoroutine(OnCardShow(playerInfo));
	}
	
	public void OnBattleConfirmByActive(int stageid, BriefPlayersInfo playerInfo)
	{
		m_battleStage=BattleStage.BS_BattleConfirmActive;
		m_StageID=stageid;
		StartCoroutine(OnCardShow(playerInfo));
	}
	
	/// <summary>
	/// Uses DestroyImmediate so that the Find calls in OnCardShow in the same frame do not return
	/// the old ActorProto. It also hides each slot's level label and sprite. BattleSlots must hold
	/// at least six entries.
	/// </summary>
	void ClearCard(){
		for(int i=0;i<6;i++){
			Transform t=BattleSlots[i].transform.Find("ActorProto");
			if(t){
				DestroyImmediate(t.gameObject);
			}
			
			t=BattleSlots[i].transform.Find("SpriteLevel");
			if(t){
				t.gameObject.SetActiveRecursively(false);
			}
			
			t=BattleSlots[i].transform.Find("Level");
			if(t){
				t.gameObject.SetActiveRecursively(false);
			}
		}		
	}
	
	/// <summary>
	/// Builds the confirm screen in three passes. First it makes six ActorProto placeholders, each
	/// with slot info, drag and drop, and a 120x160 collider. Then it fills them from the saved
	/// sandbox layout. Finally it places the helper card in the sandbox friend slot.
	/// </summary>
	IEnumerator OnCardShow(BriefPlayersInfo playerInfo){
		yield return StartCoroutine(DoClearPanelScrollList());
		
		yield return new WaitForSeconds (0.1f);
		
		UpdateLayout(m_battleStage);
		
		ClearCard();
		
		LangManager lMgr = Globals.Instance.LangManager;
		
		Actor mainPlayer=Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm=mainPlayer.m_property.m_mainPro;
		PlayerPropertyCard pc=mainPlayer.m_property.m_CardPro;

		int helpslot=pm.m_SandboxInfo.friend;
		
		// The prototype is loaded once and instantiated for each of the six slots.
		UnityEngine.Object obj=Globals.Instance.BundleManager.LoadActorProto();
		
		int numSlot=6;
		for(int i = 0; i < numSlot; i++){
			GameObject go=Instantiate(obj) as GameObject;
			if(go){
				go.name="ActorProto";
				go.transform.parent = BattleSlots[i].transform;
				go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				
				BattleSandboxSlotInfo si = go.AddComponent<BattleSandboxSlotInfo>();
				// The saved helper slot is flagged as the friend slot before any card is placed,
				// so ProcessSandbox treats it as the helper even if no helper is shown.
				if(i == helpslot){
					si.bFriend=true;
				}
				
				DragAndDrop dnd = go.AddComponent<DragAndDrop>();
				if(dnd!=null){
					dnd.m_Slot = i;
					// After a drop, both affected slots get their level labels refreshed through
					// OnDragAndDrop.
					dnd.m_OnDragDrop=(slot1, slot2) => {
										OnDragAndDrop(slot1,slot2);
									};
				}
				
				BoxCollider bc = go.AddComponent<BoxCollider>();
				bc.size = new Vector3(120.0f, 160.0f, 0.0f);
			}
		}
			
		// Keys are slot indices 0 to 5 and values are card instance ids, narrowed to int for the
		// slot info.
		foreach(KeyValuePair<int, long> item in pm.m_SandboxInfo.slots){
			Transform t=BattleSlots[item.Key].transform.Find("ActorProto");
			if(t){
				BattleSandboxSlotInfo si = t.GetComponent<BattleSandboxSlotInfo>();
				if(si == null)
				{
					si = t.gameObject.AddComponent<BattleSandboxSlotInfo>();
				}	
				
				si.m_InstID=(int)item.Value;
				
				// The leader slot gets sprite 13 from CommonAtlas as a badge at (-50, 60), drawn
				// in front at z -2. The helper slot gets sprite 12 in the same place.
				if(item.Key == pm.m_SandboxInfo.leader){
					si.bLeader = true;
					si.bFriend = false;			
					UISprite sp = NGUITools.AddSprite(t.gameObject,CommonAtlas,CommonAtlas.spriteList[13].name);
					if(sp){
						sp.MakePixelPerfect();
						sp.transform.localPosition=new Vector3(-50.0f, 60.0f, -2.0f);
					}		
				}else{
					si.bFriend = false;
					si.bLeader = false;
				}
				
				int cardID = -1;
				CardInfo ci = pc.GetCard((int)item.Value);
				if(ci != null)
				{
					cardID = ci.id;
				}		
				
				// When the instance id matches no owned card, the slot keeps the id but shows no
				// card image and no level.
				if(cardID == -1)
					continue;
				
				CardData cdata=Globals.Instance.CardManager.GetCardData(ci.id);
				if(cdata != null){
					si.m_armID = cdata.m_CardTypeID;
					
					Globals.Instance.GUIListener.InstantiateRoleCard(cdata.m_CardIcon,
				                                          cdata.m_StarLevel,
				                                          cdata.m_CardTypeName,
				                                          "CardIcon",
				                                          t,
				                                          new Vector3(0.0f, 0.0f,-1.0f),
				                                          new Vector3(0.58f, 0.58f, 1.0f),
														  true);
					
					Transform tLvl=BattleSlots[item.Key].transform.Find("Level");
					if(tLvl){
						tLvl.gameObject.SetActiveRecursively(true);

						UILabel ul = tLvl.GetComponent<UILabel>();
						if(ul){
							ul.text = ci.level.ToString();
						}
						ul.MarkAsChanged();
					}
					
					tLvl=BattleSlots[item.Key].transform.Find("SpriteLevel");
					if(tLvl){
						tLvl.gameObject.SetActiveRecursively(true);
					}					

					// The leader's main skill fills mainSkillDesc. If the leader slot has no card
					// data, the label keeps its earlier text.
					if(item.Key == pm.m_SandboxInfo.leader){
						string sDesc = "[fff900]"+lMgr.GetString(2);
						sDesc += ": ";
						sDesc = sDesc+ "[ffffff]"+cdata.m_MainSkillName;
						sDesc = sDesc+ "\n";
						sDesc = sDesc+ cdata.m_MainSkillDesc;
						mainSkillDesc.text = sDesc;						
					}
				}
			}
		}

		// With no helper, the helper text and m_PlayerInfo are cleared and the coroutine ends
		// before the auto battle start. On that path the callers start the battle themselves.
		if(playerInfo==null){
			m_PlayerInfo=null;
			helperSkillDesc.text = string.Empty;
			yield break;
		}

		// The helper goes into the saved friend slot. Its m_InstID holds the helper player's id,
		// not a card instance id.
		int helperslot=pm.m_SandboxInfo.friend;
		
		{
			Transform t=BattleSlots[helperslot].transform.Find("ActorProto");
			if(t){
				
				BattleSandboxSlotInfo si = t.GetComponent<BattleSandboxSlotInfo>();
				if(si == null)
				{
					si = t.gameObject.AddComponent<BattleSandboxSlotInfo>();
				}
				
				si.m_InstID=playerInfo.id;
				si.bFriend=true;		
				si.bLeader = false;
				UISprite sp = NGUITools.AddSprite(t.gameObject,CommonAtlas,CommonAtlas.spriteList[12].name);
				if(sp){
					sp.MakePixelPerfect();
					sp.transform.localPosition=new Vector3(-50.0f, 60.0f, -2.0f);
				}
				
					CardData cdata=Globals.Instance.CardManager.GetCardData(playerInfo.leaderCardID);
					if(cdata!=null){
						si.m_armID = cdata.m_CardTypeID;
						
						Globals.Instance.GUIListener.InstantiateRoleCard(cdata.m_CardIcon,
					                                          cdata.m_StarLevel,
					                                          cdata.m_CardTypeName,
					                                          "CardIcon",
					                                          t,
					                                          new Vector3(0.0f, 0.0f,-1.0f),
					                                          new Vector3(0.58f, 0.58f, 1.0f),
															  true);
		
						Transform tLvl=BattleSlots[helperslot].transform.Find("Level");
						if(tLvl){
							tLvl.gameObject.SetActiveRecursively(true);
							UILabel ul = tLvl.GetComponent<UILabel>();
							if(ul){
								ul.text = playerInfo.leaderCardLevel.ToString();
							}
						}
						
						tLvl=BattleSlots[helperslot].transform.Find("SpriteLevel");
						if(tLvl){
							tLvl.gameObject.SetActiveRecursively(true);
						}						
						
						string sDesc = "[fff900]"+lMgr.GetString(6);
						sDesc += ": ";
						sDesc = sDesc+ "[ffffff]"+cdata.m_MainSkillName;
						sDesc = sDesc+ "\n";
						sDesc += cdata.m_MainSkillDesc;
						helperSkillDesc.text = sDesc;	
						
						//save this player info for olny sending
						m_PlayerInfo=playerInfo;
					}
			}
		}
		// Under auto battle, the battle starts as soon as the team and helper are shown.
		if(Globals.Instance.AutoBattleManager.isEnableAutoBattle())
		{
			Utility.DebugLog(">>>>>.OnStartBattleClick()", null);
			OnStartBattleClick();
		}
	}
	
	/// <summary>
	/// Swaps the ActorProto objects of two slots by reparenting them and recentering both. The slot
	/// info travels with each object, so ProcessSandbox later reads the new positions. Both slots
	/// must already hold an ActorProto. The icons are marked changed so that they redraw under
	/// their new parent.
	/// </summary>
	private void CardChangeEachother(int srcSlot, int dstSlot){
		Transform t1 = BattleSlots[srcSlot].transform.Find("ActorProto");
		Transform t2 = BattleSlots[dstSlot].transform.Find("ActorProto");

		t1.transform.parent = BattleSlots[dstSlot].transform;
		t2.transform.parent = BattleSlots[srcSlot].transform;
		t1.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		t2.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		
		t1 = t1.transform.Find("CardIcon");
		if(t1)
		{
			UISprite sp=t1.GetComponentInChildren<UISprite>();
			sp.MarkAsChanged();				
		}
		
		t2 = t2.transform.Find("CardIcon");
		if(t2)
		{
			UISprite sp=t2.GetComponentInChildren<UISprite>();
			sp.MarkAsChanged();				
		}
	}
	
	/// <summary>
	/// The new-guide step swaps the cards in slots 1 and 4.
	/// </summary>
	public void NewGuideSandboxChange()
	{
		CardChangeEachother(1,4);
	}
	
	/// <summary>
	/// The second new-guide step swaps the cards in slots 0 and 3.
	/// </summary>
	public void NewGuideSandboxChange2()
	{
		CardChangeEachother(0,3);
	}
	
	/// <summary>
	/// Refreshes the level display of both slots after a drag swap.
	/// </summary>
	public void OnDragAndDrop(int slot1, int slot2)
	{
		OnLevelChange(slot1);
		OnLevelChange(slot2);
	}
	
	/// <summary>
	/// The level comes from the helper's leader card when the slot is the friend slot, otherwise
	/// from the player's own card instance. A level of 0 means no card was found, for example an
	/// empty slot, and it hides both the label and the level sprite.
	/// </summary>
	void OnLevelChange(int slot){
		Actor mainPlayer=Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyCard pc=mainPlayer.m_property.m_CardPro;
		
		Transform t=BattleSlots[slot].transform.Find("ActorProto");
		if(t){
			BattleSandboxSlotInfo si = t.GetComponent<BattleSandboxSlotInfo>();
			
			if(si != null){
				int level=0;
				if(si.bFriend){
					if(m_PlayerInfo!=null){
						level=m_PlayerInfo.leaderCardLevel;
					}
				}else{
					CardInfo ci=pc.GetCard(si.m_InstID);
					if(ci!=null){
						level=ci.level;
					}
				}
			
				Transform tLvl=BattleSlots[slot].transform.Find("Level");
				if(tLvl){
					tLvl.gameObject.SetActiveRecursively(level == 0 ? false : true);
					UILabel ul = tLvl.GetComponent<UILabel>();
					if(ul){
						ul.text = level.ToString();
					}
				}
						
				tLvl=BattleSlots[slot].transform.Find("SpriteLevel");
				if(tLvl){
					tLvl.gameObject.SetActiveRecursively(level == 0 ? false : true);
				}
			}
		}		
		
	}
	
	/// <summary>
	/// Steps back one screen based on m_battleStage. The activity-without-helpers flag is checked
	/// first and is cleared once used. From the confirm screen, Return calls OnSelectFriendShow
	/// with bRet true, so an empty helper list leads back to the stage list.
	/// </summary>
	public void OnReturnBtnClick()
	{
		if (mIsSelectNoFriendFromActive) {
			Globals.Instance.GUIListener.OnCallNormalActivityItemListInside();
			mIsSelectNoFriendFromActive = false;
		} else if(m_battleStage == BattleStage.BS_SelectBattle1 
			|| m_battleStage==BattleStage.BS_SelectBigStage1){
			StartCoroutine(DoClose());
		}else if(m_battleStage==BattleStage.BS_SelectBattle2){
			InitFubenList(false);
		}else if(m_battleStage==BattleStage.BS_SelectFriend){
			if(m_bBigStage){
				InitBigBattleList(m_SectionID);
			}else{
				InitBattleList(m_SectionID, false);
			}
		}else if(m_battleStage==BattleStage.BS_BattleConfirm){
			OnSelectFriendShow(m_StageID, true, false);
		}else if(m_battleStage==BattleStage.BS_BattleConfirmActive)
		{
			OnSelectFriendShowFromActive(m_ActID, m_ItemID);
		}else if(m_battleStage==BattleStage.BS_SelectBigStage2){
			InitBigStage();
		}else if(m_battleStage==BattleStage.BS_SelectFriendFromActive || 
				m_battleStage==BattleStage.BS_SelectNoFriendFromActive)
		{
			// Leaving an activity helper screen requests the activity list again and unlocks
			// button handling.
			NetSender.Instance.SendNormalActGetCmd();
			Globals.Instance.GUIListener.BtnFuncLocked=false;
		}
		
	}
	
	/// <summary>
	/// Switches to the elite section list unless the elite tab is already active.
	/// </summary>
	public void OnBossBtnClick()
	{
		if(m_battleButtonType==BattleButtonType.BS_Elite){
			return;
		}
		
		InitBigStage();
	}
	
	/// <summary>
	/// Switches to the normal section list unless the normal tab is already active.
	/// </summary>
	public void OnSimpleBtnClick()
	{
		if(m_battleButtonType==BattleButtonType.BS_Normal){
			return;
		}
		
		InitFubenList(false);
	}
	
	/// <summary>
	/// Marks the activity tab as active and requests activity data only when no activity UI exists
	/// yet. It makes no layout change itself.
	/// </summary>
	public void OnActivationBtnClick()
	{
		if(m_battleButtonType == BattleButtonType.BS_Activation)
		{
			return;
		}
		
		m_battleButtonType = BattleButtonType.BS_Activation;
		if(Globals.Instance.GUIListener.activeUI == null)
		{
			NetSender.Instance.SendNormalActGetCmd();
		}
		
		Globals.Instance.GUIListener.BtnFuncLocked=false;
	}
	
	/// <summary>
	/// Reads the slot info now under each of the six slots, which drags may have moved, and
	/// compares it with the saved sandbox. It builds the new own-card map and the leader and helper
	/// indices, and sends a change only when something differs. A slot triggers the send when it
	/// holds a new or different card, or when it is now empty but had a saved card. A leader move
	/// also triggers it; a helper index change alone does not. Example: swapping cards A and B
	/// between slots 1 and 4 puts B in slot 1, which differs, so the change is sent.
	/// </summary>
	bool ProcessSandbox(){
		Actor mainplayer=Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm=mainplayer.m_property.m_mainPro;
		
		bool bSendReq=false;
		
		Dictionary<int, long> sandboxslot = new Dictionary<int, long>();
		int leader=pm.m_SandboxInfo.leader;
		int helper=pm.m_SandboxInfo.friend;
		for(int i=0;i<6;i++){
			BattleSandboxSlotInfo si=BattleSlots[i].GetComponentInChildren<BattleSandboxSlotInfo>();
			if(si!=null){
				if(!si.bFriend && si.m_InstID != -1){
					if(!pm.m_SandboxInfo.slots.ContainsKey(i) ||
						(pm.m_SandboxInfo.slots.ContainsKey(i) && pm.m_SandboxInfo.slots[i] != si.m_InstID)){
						bSendReq=true;
					}
				}else if(!si.bFriend && pm.m_SandboxInfo.slots.ContainsKey(i)){
					bSendReq=true;
				}
				
				if(si.bFriend){
					helper=i;
				}else{
					if(si.bLeader){
						leader=i;
					}
					
					if(si.m_InstID!=-1){
						sandboxslot.Add(i, si.m_InstID);
					}
				}
			}
		}
		
		if(leader != pm.m_SandboxInfo.leader){
			bSendReq=true;
		}
		
		if(bSendReq){
			NetSender.Instance.SendSandboxChangeCmd(sandboxslot,leader,helper,false);
		}
		
		// The result tells the enter-stage request whether a sandbox change was sent just before
		// it.
		return bSendReq;
	}
	
	/// <summary>
	/// Saves any team change first, then enters the stage. The activity request is used when both
	/// activity ids are set, otherwise the normal or elite stage request. The helper id is 0 when
	/// no helper was chosen.
	/// </summary>
	public void OnStartBattleClick()
	{
		bool bSendSand=false;
		if(ProcessSandbox()){
			bSendSand=true;
		}
		
		int helperid=0;
		if(m_PlayerInfo!=null){
			helperid=m_PlayerInfo.id;
		}
		
		if(m_ActID != -1 && m_ItemID != -1)
		{
			NetSender.Instance.SendNormalActEnterStageCmd(m_ActID, m_ItemID, helperid, bSendSand);
		}
		else
		{
			NetSender.Instance.SendEnterStageCmd(m_StageID,m_bBigStage,helperid,bSendSand);
		}	
	}
	
	/// <summary>
	/// Clears the list before the close callback runs with true.
	/// </summary>
	public override void OnClose()
	{
		StartCoroutine(DoOnClose());
	}
	
	IEnumerator DoOnClose()
	{
		yield return StartCoroutine(DoClearPanelScrollList());
		if(m_OnCommonUIClose!= null)
		{
			m_OnCommonUIClose(true);
		}	
	}
	
	/// <summary>
	/// Return from a first-level list clears the rows and then shows the main page.
	/// </summary>
	IEnumerator DoClose(){
		yield return StartCoroutine(DoClearPanelScrollList());
		
		Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
	}
	
	/// <summary>
	/// Asks Unity to unload assets that are no longer referenced once this screen is destroyed.
	/// </summary>
	public void OnDestroy(){
		Resources.UnloadUnusedAssets ();
	}
}
