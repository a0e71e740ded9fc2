/*
 * Lets the player choose which of their cards to deploy into one beach-head building (barrack,
 * ordnance, council, training or mine), shown as pages of 20 scrolling rows. Init builds
 * SortCardList once and shows a page, FillContent and DoFillContent rebuild the rows for a page
 * and recompute the bonus total, and each row reports clicks back through OnSlotClick.
 * SelectCardList is the pending selection that all of these share: the first fill seeds it from
 * the building's stored cards and clicks edit it after that. OnOkBtnClick sends the selection only
 * when it differs from the stored list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BeachHeadSelectCard : CommonUI
{
	public UILabel		SelectCardNumLabel;
	public UILabel		TotalUpgradeLabel;
	public UILabel 		TotalCardNumLabel;
	public UILabel		PageLabel;
	public UILabel		UpgradeLabel;

	public GameObject 	ItemBeachHeadSelectCardPrefab;
	public GameObject 	PanelScrollList;
	public GameObject		DragPanel;
	public GameObject		ParentWnd;
	public UIButton		LeftArrowBtn;
	public UIButton		RightArrowBtn;
	public UIScrollBar	scrollBar;

	private UIPanel		m_Panel;
	private UIDraggablePanel m_DragPanel;
	/// <summary>
	/// Zero-based index of the page now shown.
	/// </summary>
	private int			m_Page;
	/// <summary>
	/// Number of pages; it keeps its previous value when ShowPage gets an empty list.
	/// </summary>
	private int 		m_TotalPage = 1;
	/// <summary>
	/// Slots unlocked for this building at the player's level; once SelectCardList reaches this
	/// count, the unselected free rows are disabled.
	/// </summary>
	private int			unLockSlot;
	/// <summary>
	/// Running bonus total. It is a percentage for barrack and ordnance and a whole number for the
	/// others, and OnSlotClick adjusts it by each row's value without recomputing it.
	/// </summary>
	private float m_UpVal;
	private BeachHeadBuildUI.BuildType m_BuildType;
	/// <summary>
	/// Every card in display order, built by Init; each page is a window of 20 entries.
	/// </summary>
	private List<CardInfo> SortCardList = new List<CardInfo>();
	/// <summary>
	/// Instance IDs of the pending selection, kept across page turns.
	/// </summary>
	private List<int> SelectCardList = new List<int>();
	/// <summary>
	/// True until the first page turn; while it is true, rows take their selected state from the
	/// building's stored list and seed SelectCardList.
	/// </summary>
	private bool bFirst = true;

	void Start ()
	{	
		// Stretches the window horizontally and scales the clip width by the same factor, so the
		// visible area covers the stretched rows.
		ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
		PanelScrollList.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
		m_Panel = DragPanel.GetComponent<UIPanel>();
		Vector4 vClipRange = m_Panel.clipRange;
		vClipRange.z = vClipRange.z * Globals.Instance.WidthScale;
		m_Panel.clipRange = vClipRange;
		m_DragPanel = DragPanel.GetComponent<UIDraggablePanel>();
	}

	void Update ()
	{
		
	}

	/// <summary>
	/// Returns the scroll view to a fixed start: zero clip offset, a fixed local position and no
	/// momentum. It also removes any SpringPanel so a running spring cannot pull the view away
	/// again.
	/// </summary>
	void ResetPanel()
	{
		if (m_Panel != null)
		{
			Vector4 vClipRange = m_Panel.clipRange;
			vClipRange.x = 0;
			vClipRange.y = 0;
			m_Panel.clipRange = vClipRange;
		}

		DragPanel.transform.localPosition = new Vector3(-6.0f, -80.0f, 0.0f);
		if (m_DragPanel != null)
		{
			m_DragPanel.Momentum = Vector3.zero;
		}

		if (m_Panel != null)
		{
			SpringPanel spring = m_Panel.GetComponent<SpringPanel>();
			if (spring != null)
			{
				Destroy(spring);
			}
		}
	}

	void ClearPanelList()
	{
		// Destroy takes effect at the end of the frame, so these children still count as children
		// until then.
		int iChildCount = PanelScrollList.transform.childCount;

		for (int i = 0; i < iChildCount; ++i)
		{
			Transform trans = PanelScrollList.transform.GetChild(i);
			if (trans)
			{
				Destroy(trans.gameObject);
			}
		}
	}

	/// <summary>
	/// Builds SortCardList for the building and shows the requested page. The order is cards
	/// already in this building (in stored order), then free cards, then special cards (in the
	/// team, in another building, or with a card ID above 100000); the last two groups are sorted
	/// by the building's stat comparer. If the type matches none of the five buildings, nothing is
	/// built.
	/// </summary>
	public void Init(BeachHeadBuildUI.BuildType type, int page)
	{
		LangManager lMgr = Globals.Instance.LangManager;
		Actor player = (Actor)Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyBeachHead beachHeadPro = player.m_property.m_BeachHeadPro;
		PlayerPropertyCard cardPro = player.m_property.m_CardPro;
		PlayerPropertyMain mainPro = player.m_property.m_mainPro;
		List<int> cardList = null;
		if (type == BeachHeadBuildUI.BuildType.BT_Barrack)
		{
			cardList = beachHeadPro.m_Barrack;
		}
		else if (type == BeachHeadBuildUI.BuildType.BT_Ordnance)
		{
			cardList = beachHeadPro.m_Ordnance;
		}
		else if (type == BeachHeadBuildUI.BuildType.BT_Council)
		{
			cardList = beachHeadPro.m_Council;
		}
		else if (type == BeachHeadBuildUI.BuildType.BT_Training)
		{
			cardList = beachHeadPro.m_Training;
		}
		else if (type == BeachHeadBuildUI.BuildType.BT_Mine)
		{
			cardList = beachHeadPro.m_Mines;
		}
		if (cardList == null)
		{
			return;
		}
		m_BuildType = type;
		List<CardInfo> upCardlist = new List<CardInfo>();
		List<CardInfo> specialCardList = new List<CardInfo>();
		int cardCount = cardList.Count;
		for (int i = 0; i < cardCount; i++)
		{
			CardInfo upCard = cardPro.GetCard(cardList[i]);
			if (upCard != null)
			{
				SortCardList.Add(upCard);
			}
		}

		foreach (KeyValuePair<int, CardInfo> data in cardPro.m_CardList)
		{
			// Cards already in this building were added above and are skipped here.
			if (cardList.Contains(data.Key))
			{
			}
			else if (mainPro.HasCard(data.Value.instId) || beachHeadPro.HasCardInBuild(data.Value.instId))
			{
				specialCardList.Add(data.Value);
			}
			else
			{
				CardData card = Globals.Instance.CardManager.GetCardData(data.Value.id);

				if (card != null && card.m_CardID > 100000)
				{
					specialCardList.Add(data.Value);
				}
				else
				{
					upCardlist.Add(data.Value);
				}
			}
		}
       
		if (upCardlist.Count > 0)
		{
			if (type == BeachHeadBuildUI.BuildType.BT_Barrack)
			{
				upCardlist.Sort(new CompareBySta());
			}
			else if (type == BeachHeadBuildUI.BuildType.BT_Ordnance)
			{
				upCardlist.Sort(new CompareByStr());
			}
			else if (type == BeachHeadBuildUI.BuildType.BT_Council)
			{
				upCardlist.Sort(new CompareByInt());
			}
			else if (type == BeachHeadBuildUI.BuildType.BT_Training)
			{
				upCardlist.Sort(new CompareBySta());
			}
			else if (type == BeachHeadBuildUI.BuildType.BT_Mine)
			{
				upCardlist.Sort(new CompareByLevelAndLeaderpoint());
			}
		}
		if (specialCardList.Count > 0)
		{
			if (type == BeachHeadBuildUI.BuildType.BT_Barrack)
			{
				specialCardList.Sort(new CompareBySta());
			}
			else if (type == BeachHeadBuildUI.BuildType.BT_Ordnance)
			{
				specialCardList.Sort(new CompareByStr());
			}
			else if (type == BeachHeadBuildUI.BuildType.BT_Council)
			{
				specialCardList.Sort(new CompareByInt());
			}
			else if (type == BeachHeadBuildUI.BuildType.BT_Training)
			{
				specialCardList.Sort(new CompareBySta());
			}
			else if (type == BeachHeadBuildUI.BuildType.BT_Mine)
			{
				specialCardList.Sort(new CompareByLevelAndLeaderpoint());
			}
		}
		SortCardList.AddRange(upCardlist);
		SortCardList.AddRange(specialCardList);
		// The rows appear only after DoFillContent's 0.1 s wait, so the labels below are set
		// first; DoFillContent later overwrites SelectCardNumLabel with the selection count.
		FillContent(page);
		ShowPage(page, SortCardList.Count);
		// Reads level entry m_level - 1, the same index ShowPage uses for base slots.
		LevelData oldLevelData = Globals.Instance.LevelManager.GetLevelData(mainPro.m_level - 1);
		string type_desc = string.Empty;
		if (type == BeachHeadBuildUI.BuildType.BT_Barrack)
		{
			type_desc = lMgr.GetString((int)LangTable.LK.TH_BarrackText1);
			unLockSlot = oldLevelData.barrackSlotNum;
		}
		else if (type == BeachHeadBuildUI.BuildType.BT_Ordnance)
		{
			type_desc = lMgr.GetString((int)LangTable.LK.TH_OrdnanceText1);
			unLockSlot = oldLevelData.ordnanceSlotNum;
		}
		else if (type == BeachHeadBuildUI.BuildType.BT_Council)
		{
			type_desc = lMgr.GetString((int)LangTable.LK.TH_CouncilText1);
			unLockSlot = oldLevelData.councilSlotNum;
		}
		else if (type == BeachHeadBuildUI.BuildType.BT_Training)
		{
			type_desc = lMgr.GetString((int)LangTable.LK.TH_WallText1);
			unLockSlot = oldLevelData.wallSlotNum;
		}
		else if (type == BeachHeadBuildUI.BuildType.BT_Mine)
		{
			type_desc = lMgr.GetString((int)LangTable.LK.Desc_Mine_Select);
			unLockSlot = oldLevelData.mineSlotNum;
		}
		this.UpgradeLabel.text = type_desc;
		this.SelectCardNumLabel.text = cardList.Count.ToString() + "/" + unLockSlot;
	}

	/// <summary>
	/// Shows "count/max" in the total label only when VIP data is found, with max = VIP slots +
	/// base slots for the level. Pages hold 20 and round up: 45 cards gives 45 / 20 = 2 with
	/// remainder 5, so 3 pages and "1/3" on page 0.
	/// </summary>
	void ShowPage(int page, int count)
	{
        Actor player = (Actor)Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain mainPro = player.m_property.m_mainPro;
		string strTotalCardNum = count.ToString();
        LevelData levelData = Globals.Instance.LevelManager.GetLevelData(mainPro.m_level - 1);
        VipData vipData = Globals.Instance.OtherDataManager.GetVipData(mainPro.m_VipInfo.level);
        if(vipData != null)
        {
            int MaxNum = vipData.m_MaxSlot + levelData.baseSlots;
            strTotalCardNum = strTotalCardNum + "/" + MaxNum;
        }
        
		m_Page = page;
		if (count > 0)
		{
			m_TotalPage = count % 20 == 0 ? count / 20 : count / 20 + 1 ;
		}
		PageLabel.text = (m_Page + 1) + "/" + m_TotalPage;
		TotalCardNumLabel.text = strTotalCardNum;
		// Each arrow is shown only when a page exists on that side.
		if (m_Page + 1 < m_TotalPage)
		{
			RightArrowBtn.gameObject.SetActiveRecursively(true);
		}
		else
		{
			RightArrowBtn.gameObject.SetActiveRecursively(false);
		}
		if (m_Page > 0)
		{
			LeftArrowBtn.gameObject.SetActiveRecursively(true);
		}
		else
		{
			LeftArrowBtn.gameObject.SetActiveRecursively(false);
		}
	}


	void FillContent(int page)
	{
		// Stops a fill still in progress so it cannot keep adding rows after the list is cleared
		// for the new page.
		StopCoroutine("DoFillContent");
		ClearPanelList();
		StartCoroutine("DoFillContent", page);
	}

	IEnumerator DoFillContent(int page)
	{
		ResetPanel();
		// Besides letting ResetPanel settle, this wait lets the deferred Destroy calls from
		// ClearPanelList finish, so later walks over the children see only the new rows.
		yield return new WaitForSeconds(0.1f);

        LangManager lMgr = Globals.Instance.LangManager;
        Actor player = (Actor)Globals.Instance.PlayerManager.GetMainPlayer();

        PlayerPropertyBeachHead beachHeadPro = player.m_property.m_BeachHeadPro;
        PlayerPropertyCard cardPro = player.m_property.m_CardPro;
        PlayerPropertyMain mainPro = player.m_property.m_mainPro;

		List<int> cardList = null;
		if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Barrack)
		{
			cardList = beachHeadPro.m_Barrack;
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Ordnance)
		{
			cardList = beachHeadPro.m_Ordnance;
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Council)
		{
			cardList = beachHeadPro.m_Council;
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Mine)
		{
			cardList = beachHeadPro.m_Mines;
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Training)
        {
            cardList = beachHeadPro.m_Training;
        }

		if (cardList == null)
		{
			yield break;
		}

		UIDraggablePanel dpanel = DragPanel.GetComponent<UIDraggablePanel>();
		if (dpanel != null)
		{
			// Restriction is off while rows are added and is turned back on once the loop ends.
			dpanel.restrictWithinPanel = false;
		}
		
		float fUpVal = 0;
		int iUpVal = 0;
		int count = SortCardList.Count;
		ShowPage(page, count);
		// Window of the page: page 2 of 45 cards covers SortCardList[40..44], with j running 0..4.
		int iCur = 20 * page;
		int j = 0;
        while (iCur < count && j < 20)
        {
            GameObject obj = Instantiate(ItemBeachHeadSelectCardPrefab) as GameObject;
            if (obj != null)
            {
                obj.transform.parent = PanelScrollList.transform;
                // Rows are stacked 135 units apart. Each one slides in from x = 600 over 0.1 s,
                // with 0.03 s between rows.
                obj.transform.localPosition = new Vector3(0.0f, (float)(-j * 135), 0.0f);
                obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                iTween.MoveFrom(obj, iTween.Hash("x", 600, "time", 0.1f, "islocal", true));

                yield return new WaitForSeconds(0.03f);

                CardInfo cardInfo = SortCardList[iCur];
                if (cardInfo != null)
                {
                    CardData cd = Globals.Instance.CardManager.GetCardData(cardInfo.id);
                    if (cd != null)
                    {
                        bool bHas = false;
                        int state = -1;
                        // Priority: in the team, then in this building (selected), then in another
                        // building, then free cards with ID below 100000; any other card keeps
                        // state -1.
                        if (mainPro.HasCard(cardInfo.instId))
                        {
                            state = (int)ItemBeachHeadSelectCard.ItemState.IS_InTeam;
                        }
                        else if (cardList.Contains(cardInfo.instId))
                        {
                            state = (int)ItemBeachHeadSelectCard.ItemState.IS_Selected;
                            bHas = true;
                        }
                        else if (beachHeadPro.HasCardInBuild(cardInfo.instId))
                        {
                            state = (int)ItemBeachHeadSelectCard.ItemState.IS_CanNotSelect;
                        }
                        else if (cd.m_CardID < 100000)
                        {
                            state = (int)ItemBeachHeadSelectCard.ItemState.IS_CanSelect;
                        }

                        // After a page turn, the pending selection overrides the stored list, in
                        // both directions.
                        if (!bFirst)
                        {
                            if (SelectCardList.Contains(cardInfo.instId))
                            {
                                bHas = true;
                                state = (int)ItemBeachHeadSelectCard.ItemState.IS_Selected;
                            }
                            else
                            {
                                bHas = false;
                                if (state == (int)ItemBeachHeadSelectCard.ItemState.IS_Selected)
                                {
                                    state = (int)ItemBeachHeadSelectCard.ItemState.IS_CanSelect;
                                }
                            }
                        }
                        ItemBeachHeadSelectCard comp = obj.GetComponent<ItemBeachHeadSelectCard>();
                        comp.SetData(cardInfo.instId, cardInfo.level, cd, state, m_BuildType);
                        comp.m_OnSlotClick = OnSlotClick;
                        // Only the first fill seeds the selection, and only from cards on the page
                        // being filled.
                        if (bHas && bFirst && !SelectCardList.Contains(cardInfo.instId))
                        {
                            SelectCardList.Add(cardInfo.instId);
                        }
                    }
                }
            }
            iCur++;
            j++;
        }

		if (dpanel != null)
		{
			dpanel.restrictWithinPanel = true;
		}

		// Recomputes the total from the whole selection, including cards on other pages.
		foreach (int selId in SelectCardList)
		{
			CardInfo selInfo = cardPro.GetCard(selId);
			if (selInfo == null)
			{
				continue;
			}
			CardData selData = Globals.Instance.CardManager.GetCardData(selInfo.id);
			if (selData == null)
			{
				continue;
			}
			if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Barrack)
			{
				// For example, level 10, m_Ti 50 and leadership 20 give 10 * 50 * 20 * 0.00001 =
				// 0.1, shown below as "+10.00%".
				fUpVal += selInfo.level * selData.m_Ti * selData.m_LeaderShip * 0.00001f;
			}
			else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Ordnance)
			{
				fUpVal += selInfo.level * selData.m_Wu * selData.m_LeaderShip * 0.00001f;
			}
			else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Council)
			{
				// With the same numbers, 10000 * 0.003 = 30 and CeilToInt keeps 30, shown as
				// "+30".
				iUpVal += Mathf.CeilToInt(selInfo.level * selData.m_Int * selData.m_LeaderShip * 0.003f);
			}
			else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Training)
			{
				iUpVal += Mathf.CeilToInt(selInfo.level * selData.m_Ti * selData.m_LeaderShip * 0.003f);
			}
			else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Mine)
			{
				// Mine uses no scaling: level 10 with leadership 20 adds 200.
				iUpVal += selInfo.level * selData.m_LeaderShip;
			}
		}
		
		
		string desc = string.Empty;
		if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Barrack)
		{
			desc += lMgr.GetString((int)LangTable.LK.TH_BarrackText2);
			m_UpVal = fUpVal * 100;
			TotalUpgradeLabel.text = "+" + string.Format("{0:F2}", m_UpVal) + "%";
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Ordnance)
		{
			desc += lMgr.GetString((int)LangTable.LK.TH_OrdnanceText2);
			m_UpVal = fUpVal * 100;
			TotalUpgradeLabel.text = "+" + string.Format("{0:F2}", m_UpVal) + "%";
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Council)
		{
			desc += lMgr.GetString((int)LangTable.LK.TH_CouncilText2);
			m_UpVal = iUpVal;
			TotalUpgradeLabel.text = "+" + (int)m_UpVal;
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Training)
		{
			desc += lMgr.GetString((int)LangTable.LK.TH_WallText2);
			m_UpVal = iUpVal;
			TotalUpgradeLabel.text = "+" + (int)m_UpVal;
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Mine)
		{
			desc += lMgr.GetString((int)LangTable.LK.Desc_Mine_Select2);
			m_UpVal = iUpVal;
			TotalUpgradeLabel.text = "+" + (int)m_UpVal;
		}
		
		this.SelectCardNumLabel.text = SelectCardList.Count.ToString() + "/" + unLockSlot;
		// When the slots are full, unselected free rows are disabled; below the limit they are
		// enabled again.
		if (SelectCardList.Count >= unLockSlot)
		{
			UpdateCardListState(false);
		}
		else
		{
			UpdateCardListState(true);
		}
		
		// After a second wait, any spring is removed and the view is reset again.
		yield return new WaitForSeconds(0.1f);
		if (m_Panel != null)
		{
			SpringPanel spring = m_Panel.GetComponent<SpringPanel>();
			if (spring != null)
			{
				Destroy(spring);
			}
		}
		
		ResetPanel();
	}

	/// <summary>
	/// istate is the row's new state: IS_CanSelect means it was just deselected and IS_Selected
	/// that it was just picked. val is the row's contribution in the same unit as m_UpVal, so the
	/// total is adjusted and not recomputed.
	/// </summary>
	void OnSlotClick(int instID, int istate, float val)
	{
		if (istate == (int)ItemBeachHeadSelectCard.ItemState.IS_CanSelect)
		{
			SelectCardList.Remove(instID);
			m_UpVal = m_UpVal - val;
		}
		else if (istate == (int)ItemBeachHeadSelectCard.ItemState.IS_Selected)
		{
			SelectCardList.Add(instID);
			m_UpVal = m_UpVal + val;
		}
		
		this.SelectCardNumLabel.text = SelectCardList.Count.ToString() + "/" + unLockSlot;
		if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Barrack || m_BuildType == BeachHeadBuildUI.BuildType.BT_Ordnance)
		{
			TotalUpgradeLabel.text = "+" + string.Format("{0:F2}", m_UpVal) + "%";
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Council || m_BuildType == BeachHeadBuildUI.BuildType.BT_Training || m_BuildType == BeachHeadBuildUI.BuildType.BT_Mine)
		{
			TotalUpgradeLabel.text = "+" + (int)m_UpVal;
		}
		if (SelectCardList.Count >= unLockSlot)
		{
			UpdateCardListState(false);
		}
		else
		{
			UpdateCardListState(true);
		}
		scrollBar.scrollValue = scrollBar.scrollValue + 0.001f;
	}
	
	/// <summary>
	/// Affects only rows in the IS_CanSelect state that are not in SelectCardList; selected rows
	/// and rows in other states keep their look.
	/// </summary>
	void UpdateCardListState(bool bEnable)
	{
		int iChildCount = PanelScrollList.transform.GetChildCount();
		for (int i = 0; i < iChildCount; ++i)
		{
			Transform trans = PanelScrollList.transform.GetChild(i);
			if (trans)
			{
				ItemBeachHeadSelectCard comSelectCard = trans.GetComponent<ItemBeachHeadSelectCard>();
				if (comSelectCard && comSelectCard.m_ItemState == (int)ItemBeachHeadSelectCard.ItemState.IS_CanSelect 
					&& !SelectCardList.Contains(comSelectCard.m_CardInstID))
				{
					comSelectCard.EnabelBackground(bEnable);
				}
			}
		}
	}

	

	public void OnLeftArrowBtnClick()
	{
		if (m_Page > 0)
		{
			// Clearing bFirst makes the next fill keep the pending selection and stop reading the
			// stored list.
			bFirst = false;
			FillContent(m_Page - 1);
		}
	}

	public void OnRightArrowBtnClick()
	{
		if (m_Page + 1 < m_TotalPage)
		{
			bFirst = false;
			FillContent(m_Page + 1);
		}
	}
	

	/// <summary>
	/// Goes back to the building (or mine) view without sending the selection.
	/// </summary>
	void OnReturnBtnClick()
	{
		if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Mine)
        {
			Globals.Instance.GUIListener.OnBeachHeadMineUIShow();
        }
        else
        {
        	Globals.Instance.GUIListener.OnBeachHeadBuildUIShow(m_BuildType);
        }
	}

	/// <summary>
	/// Compares the selection with the stored list as sets: stored [3,5] and selected [5,3] have
	/// equal counts with every ID present, so nothing is sent and the building view is shown again.
	/// When they differ, the matching deploy request goes out, and the analytics event is recorded
	/// only in that case.
	/// </summary>
	public void OnOkBtnClick()
	{
		Actor player = (Actor)Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyBeachHead beachHeadPro = player.m_property.m_BeachHeadPro;
		List<int> cardList = null;
		if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Barrack)
		{
			cardList = beachHeadPro.m_Barrack;
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Ordnance)
		{
			cardList = beachHeadPro.m_Ordnance;
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Council)
		{
			cardList = beachHeadPro.m_Council;
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Training)
		{
			cardList = beachHeadPro.m_Training;
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Mine)
		{
			cardList = beachHeadPro.m_Mines;
		}
		bool bSend = false;
		int iCount = SelectCardList.Count;
		if (iCount != cardList.Count)
		{
			bSend = true;
		}
		else
		{
			for (int i = 0; i < iCount; ++i)
			{
				if (!cardList.Contains(SelectCardList[i]))
				{
					bSend = true;
					break;
				}
			}
		}
		
		if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Barrack)
		{
			if (bSend)
			{
				NetSender.Instance.SendBarrackDeploy(SelectCardList);
			}
			else
			{
				Globals.Instance.GUIListener.OnBeachHeadBuildUIShow(m_BuildType);
			}
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Ordnance)
		{
			if (bSend)
			{
				NetSender.Instance.SendOrdnanceDeploy(SelectCardList);
			}
			else
			{
				Globals.Instance.GUIListener.OnBeachHeadBuildUIShow(m_BuildType);
			}
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Council)
		{
			if (bSend)
			{
				NetSender.Instance.SendCouncilDeploy(SelectCardList);
			}
			else
			{
				Globals.Instance.GUIListener.OnBeachHeadBuildUIShow(m_BuildType);
			}
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Training)
		{
			if (bSend)
			{
				NetSender.Instance.SendWallDeploy(SelectCardList);
			}
			else
			{
				Globals.Instance.GUIListener.OnBeachHeadBuildUIShow(m_BuildType);
			}
		}
		else if (m_BuildType == BeachHeadBuildUI.BuildType.BT_Mine)
		{
			if (bSend)
			{
				NetSender.Instance.SendMineDeploy(SelectCardList);
			}
			else
			{
				Globals.Instance.GUIListener.OnBeachHeadMineUIShow();
			}
		}
		if (bSend)
		{
			Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.BeachHeadManage, null);
		}
	}

	public override void OnClose()
	{
		base.OnClose();
	}
}
