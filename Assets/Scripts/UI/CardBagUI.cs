/*
 * Drives a paged card-bag screen with five modes: choosing the leader card, choosing team members,
 * a plain Jiangxin card list, selling cards and exploding cards. Init shows the window for the
 * mode and then takes one of three coroutine paths: DoInit followed by FillContent,
 * DoSellCardListShow, or DoExplodeCardListShow. Each path clears the scroll list, sorts the
 * player's cards into groups and instantiates up to 20 row prefabs for the requested page, while
 * ShowPage updates the page labels and arrows. Row callbacks, OnCardSelect and RefreshInfo keep
 * shared running totals (selectCardNum, curLeadship, the item counters) and the tempCardList of
 * chosen instance ids; these survive page turns and are cleared when a sell or explode list is
 * shown with bClear. OnOkBtnClick sends the chosen ids as a sell, explode or team change, and the
 * player's observer Refresh then redraws the list or leaves the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardBagUI : CommonUI, IObserver
{
	/// <summary>
	/// BT_SandBox shares its value with BT_SelectMainCard, so any check against one also matches
	/// the other.
	/// </summary>
	public enum BagType
	{
		BT_SelectMainCard,
		BT_SelectMember,
		BT_Jiangxin,
		BT_SellCard,
        BT_ExplodeCard, BT_SandBox = BT_SelectMainCard
	}
	
	public GameObject  CardScrollList;
	public GameObject  DragPanel;
    public GameObject ParentWnd;

    public UIScrollBar m_ScrollBar;

    public GameObject ItemSelectCardPrefab;
	public GameObject ItemJiangxinPerfab;
	public GameObject ItemSellCardPrefab;
    public GameObject ItemExplodeCardPrefab;
	
	public GameObject SelectMainCardWnd;
	public GameObject SelectSubCardWnd;
	public GameObject JiangxinWnd;
	public GameObject SellCardWnd;
    public GameObject ExplodeCardWnd;
    public UIButton LeftArrow;
    public UIButton RightArrow;

    public UILabel SelectCardNumLabel;
    public UILabel TotalLeadershipLabel;
    public UILabel SelectSellCardNumLabel;
    public UILabel TotalSellPriceLabel;
    public UILabel TotalCardNumLabel;
    public UILabel PageLabel;

    /// <summary>
    /// Per-item running totals for explode mode, one for each of the item ids 1000 to 1003;
    /// OnCardSelect adds or subtracts each row's price here.
    /// </summary>
    public int item1Selected;
    public int item2Selected;
    public int item3Selected;
    public int item4Selected;

    public UILabel item1SelectedLabel;
    public UILabel item2SelectedLabel;
    public UILabel item3SelectedLabel;
    public UILabel item4SelectedLabel;

    //label
    public UILabel m_SellCardTotalLabel;
    public UILabel m_SellCardSelectedLabel;
    public UILabel m_SubTotalLabel;
    public UILabel m_SubSelectedLabel;
    public UILabel m_ExplodeCardSelectedLabel;

    /// <summary>
    /// Screen positions where the first touch begins and ends, which Update compares to detect a
    /// swipe.
    /// </summary>
    Vector2 vecBegin;
    Vector2 vecEnd;

    public BagType m_CardBagType = BagType.BT_SelectMainCard;
	/// <summary>
	/// In team selection this is the summed leadership of the chosen cards; in sell and explode
	/// modes OnCardSelect reuses it as the summed price of the selected cards.
	/// </summary>
	int curLeadship = 0;
	/// <summary>
	/// Leadership cap for the player's level, stored by FillContent and RefreshInfo and read by
	/// NotifySelect.
	/// </summary>
	int totalLeaderShip = 0;
	int selectCardNum = 0;
    /// <summary>
    /// Page count and zero-based current page, both set by ShowPage; the arrow handlers compare
    /// against them.
    /// </summary>
    int m_TotalPage = 1;
    int totalSellPrice = 0;
    int m_Page = 0;
    /// <summary>
    /// True until an arrow or swipe turns the page. While it is true, FillContent seeds
    /// tempCardList and curLeadship from the cards the player already has.
    /// </summary>
    bool bFirst = true;
    /// <summary>
    /// Cards of the current mode in display order; a page shows entries page*20 to page*20+19.
    /// </summary>
    List<CardInfo> SortCardList = new List<CardInfo>();
    /// <summary>
    /// Instance ids currently selected. They are kept across page turns, so rows re-created on
    /// another page show their earlier selection.
    /// </summary>
    public List<int> tempCardList = new List<int>();

    UIPanel m_Panel;
    UIDraggablePanel m_DragPanel;

    /// <summary>
    /// Registers with the main player so Refresh is called on changes (OnDestroy unregisters). It
    /// stretches the windows horizontally by WidthScale and widens the drag panel's clip width
    /// (clipRange.z) by the same factor, so the visible area matches the scaled content.
    /// </summary>
    void Start()
    {
      
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        player.Register(this);

        ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale,1,1);
        CardScrollList.transform.localScale = new Vector3(Globals.Instance.WidthScale,1,1);

        m_Panel = DragPanel.GetComponent<UIPanel>();
        Vector4 v4 = m_Panel.clipRange;
        v4.z *= Globals.Instance.WidthScale;
        m_Panel.clipRange = v4;

        m_DragPanel = DragPanel.GetComponent<UIDraggablePanel>();

        m_DragPanel.onDragFinished = () =>
        {
        };

    }
    /// <summary>
    /// Treats a single touch as a swipe when its begin and end points are more than 200 screen
    /// pixels apart. Example: start (100,300) and end (400,320) give x=300 and y=20, an angle of
    /// about 3.8 degrees and d of about 301, so OnLeftArrowBtnClick goes to the previous page. A
    /// swipe pointing left (angle above 135 or below -135 degrees) goes to the next page.
    /// </summary>
    void Update()
    {
        if(Input.touchCount>0)
        {
            Touch t = Input.GetTouch(0);
            if(t.phase == TouchPhase.Began)
            {
                vecBegin = t.position;
            }

            if(t.phase == TouchPhase.Ended)
            {
                vecEnd = t.position;
                float x = vecEnd.x - vecBegin.x;
                float y = vecEnd.y - vecBegin.y;
                float angle = Mathf.Atan2(y,x);
                float angle2 = angle * Mathf.Rad2Deg;
                float d = Mathf.Sqrt(x*x+y*y);
                if(angle2 < 45 && angle2 > -45 && d > 200)
                {
                    OnLeftArrowBtnClick();
                }
                else if(angle2 < 180 && angle2 > 135 && d > 200 || angle2 > -180  && angle2 < -135 && d > 200)
                {
                    OnRightArrowBtnClick();
                }
                                
            }
            
        }
    }
    /// <summary>
    /// Turns the page when the panel's clip offset has moved more than 100 units: a positive x goes
    /// forward and a negative x goes back.
    /// </summary>
    void OnDragFinish()
    {
        Utility.DebugLog("OnDragFinish clipRange.x:" + m_Panel.clipRange.x, this);
        if (m_Panel.clipRange.x > 100)
        {
            OnRightArrowBtnClick();
        }
        else if (m_Panel.clipRange.x < -100)
        {
            OnLeftArrowBtnClick();
        }
    }
    /// <summary>
    /// Does nothing on the last page. Otherwise it clears the rows and sets bFirst false, so
    /// FillContent restores the selection from tempCardList instead of reseeding it. It then
    /// re-runs Init for the next page in the same mode.
    /// </summary>
    public void OnRightArrowBtnClick()//右键
    {
        if (m_Page + 1 < m_TotalPage)
        {
            ClearPanelScrollList();
            bFirst = false;
            Init(m_CardBagType, m_Page + 1, false);
        }
    }

    /// <summary>
    /// Mirror of the right arrow for the previous page; does nothing on page 0.
    /// </summary>
    public void OnLeftArrowBtnClick()//左键
    {
        if (m_Page > 0)
        {
            ClearPanelScrollList();
            bFirst = false;
            Init(m_CardBagType, m_Page - 1, false);
        }
    }
	
	/// <summary>
	/// Hides System.Object.GetType on this type; it returns the observer category, not a runtime
	/// Type.
	/// </summary>
	public ObserverType GetType()
    {
        return ObserverType.OT_CardBagUI;
    }
    /// <summary>
    /// Observer callback from the player. Sell and explode modes redraw the current page with
    /// bClear set, which resets the running selection and totals. Other modes return to the main
    /// page and pass the new-guide flag when the guide step is nonzero.
    /// </summary>
    public void Refresh(IObservable obs, int id)
    {
		if(m_CardBagType == BagType.BT_SellCard)
		{
			OnSellCardListShow(m_Page,true);
		}
        else if (m_CardBagType == BagType.BT_ExplodeCard)
        {
            OnExplodeCardListShow(m_Page, true);
        }
		else
		{
			Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
			bool bNewGuide = false;
            if (player.m_property.m_mainPro.m_NewGuideStep != 0)
            {
                bNewGuide = true;
            }
            Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, bNewGuide);
		}
    }

    /// <summary>
    /// Shows the window for the mode, hides both arrows until ShowPage decides, and records the
    /// mode before dispatching. Sell and explode modes build their lists in their own coroutines
    /// without clearing the selection; the other modes go through DoInit. bNewGuide is used only on
    /// the DoInit path.
    /// </summary>
    public void Init(BagType type,int page,bool bNewGuide)
    {
		if(type == BagType.BT_SelectMainCard)
		{
			LayoutShow(true,false,false,false,false);
		}
		else if(type == BagType.BT_SelectMember)
		{
			LayoutShow(false,true,false,false,false);
		}
		else if(type == BagType.BT_Jiangxin)
		{
			LayoutShow(false,false,true,false,false);
		}
		else if(type == BagType.BT_SellCard)
		{
			LayoutShow(false,false,false,true,false);
			// Entering sell mode also clears the analytics record of chosen sell cards, which the
			// sell row callback adds to.
			Globals.Instance.DataAnalysisManager.ClearSellCardList();
		}
        else if (type == BagType.BT_ExplodeCard)
        {
            LayoutShow(false, false, false, false, true);
        }
       
        LeftArrow.active = false;
        RightArrow.active = false;

        m_CardBagType = type;

		if(type == BagType.BT_SellCard)
		{
			OnSellCardListShow(page, false);
		}
		else if(type == BagType.BT_ExplodeCard)
		{
			OnExplodeCardListShow(page, false);
		}
		else
		{
			StartCoroutine(DoInit(type,page,bNewGuide));
		}
    }

	/// <summary>
	/// Sets each mode window and all its children active or inactive, and fills fixed text from
	/// LangManager for the member and sell windows. Every call in this class passes a single true
	/// flag, so one mode window is visible at a time.
	/// </summary>
	void LayoutShow(bool selMainCard,bool selSubCard,bool bJiangxin,bool bSellCard,bool bExplodeCard)
	{
		SelectMainCardWnd.gameObject.active = selMainCard;
		SelectMainCardWnd.SetActiveRecursively(selMainCard);
		SelectSubCardWnd.gameObject.active = selSubCard;
		SelectSubCardWnd.SetActiveRecursively(selSubCard);
		if(selSubCard)
		{
			m_SubTotalLabel.text = Globals.Instance.LangManager.GetString(158);	
			m_SubSelectedLabel.text = Globals.Instance.LangManager.GetString(159);
			
			// Frame1 is looked up by name; if it is missing, the resize and collider step is
			// skipped.
			Transform obj = SelectSubCardWnd.transform.FindChild("Frame1");
			if(obj)
			{
				UISprite cp_sp = obj.GetComponent<UISprite>();
				if(cp_sp)
				{
					cp_sp.transform.localScale = new Vector3(640,150,1);
				}
				obj.gameObject.AddComponent<BoxCollider>();
			}
		}
		JiangxinWnd.gameObject.active = bJiangxin;
		JiangxinWnd.SetActiveRecursively(bJiangxin);
		SellCardWnd.gameObject.active = bSellCard;
		SellCardWnd.SetActiveRecursively(bSellCard);
        ExplodeCardWnd.gameObject.active = bExplodeCard;
        ExplodeCardWnd.SetActiveRecursively(bExplodeCard);
		if(bSellCard)
		{
			m_SellCardTotalLabel.text = Globals.Instance.LangManager.GetString(154);
			m_SellCardSelectedLabel.text = Globals.Instance.LangManager.GetString(157);
		}
	}
    /// <summary>
    /// Returns the drag panel to its top. It zeroes the clip offset while keeping the clip size,
    /// moves the panel to local (0,-80), stops leftover drag momentum and sets the scroll bar to 0.
    /// Callers run it after building rows so the list starts at its first row.
    /// </summary>
    void ResetPanel()
    {
        UIPanel panel = DragPanel.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipRange = new Vector4(0, 0, panel.clipRange.z, panel.clipRange.w);
        }
        DragPanel.transform.localPosition = new Vector3(0, -80, 0);
        if (m_DragPanel != null)
        {
            m_DragPanel.Momentum = Vector3.zero;
        }
        m_ScrollBar.scrollValue = 0;
    }
    void ClearPanelScrollList()
    {
        StartCoroutine(DoClearPanelScrollList());
    }
    /// <summary>
    /// Unity defers Destroy to the end of the frame, so the child count and indices stay valid
    /// while the loop runs. The final yield lets callers waiting on this coroutine resume on a
    /// later frame, after the objects are gone.
    /// </summary>
    IEnumerator DoClearPanelScrollList()
    {
        int count = CardScrollList.transform.GetChildCount();
        for (int i = 0; i < count; ++i)
        {
            
            Transform t = CardScrollList.transform.GetChild(i);
            if (t)
            {
                Destroy(t.gameObject);
            }
        }
        ResetPanel();
        yield return 0;
    }
	/// <summary>
	/// With bClear, the selection count, the summed price in curLeadship, the four item counters,
	/// their labels and tempCardList are all reset for a fresh explode session. Without bClear, the
	/// selection survives a page turn.
	/// </summary>
	void OnExplodeCardListShow(int page,bool bClear)
	{
		LayoutShow(false,false,false,false,true);
		m_CardBagType = BagType.BT_ExplodeCard;
        if (bClear)
        {
            selectCardNum = 0;
            curLeadship = 0;
            m_ExplodeCardSelectedLabel.text = "0";
            item1Selected = 0;
            item2Selected = 0;
            item3Selected = 0;
            item4Selected = 0;
            item1SelectedLabel.text = item1Selected.ToString();
            item2SelectedLabel.text = item2Selected.ToString();
            item3SelectedLabel.text = item3Selected.ToString();
            item4SelectedLabel.text = item4Selected.ToString();
            tempCardList.Clear();
        }
		
		SortCardList.Clear();
		StartCoroutine(DoExplodeCardListShow(page));
	}
	/// <summary>
	/// Waits for the old rows to be destroyed plus 0.3 seconds, then groups the cards, builds at
	/// most 20 rows for the page and wires each row to OnCardSelect.
	/// </summary>
	IEnumerator DoExplodeCardListShow(int page)
	{
		yield return StartCoroutine(DoClearPanelScrollList());
		yield return new WaitForSeconds(0.3f);
		
		ResetPanel();
		
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyCard pbag = player.m_property.m_CardPro;
		PlayerPropertyBeachHead pbh = player.m_property.m_BeachHeadPro;
		PlayerPropertyMain pm = player.m_property.m_mainPro;
		

        List<CardInfo> TempList = new List<CardInfo>();
        List<CardInfo> TempList1 = new List<CardInfo>();
		List<CardInfo> TempList2 = new List<CardInfo>();
		foreach (KeyValuePair<int, CardInfo> card in pbag.m_CardList)
        {
			CardData data = Globals.Instance.CardManager.GetCardData(card.Value.id);
			// Cards whose data lists no needed items are left out of this list.
			if(data.m_NeedItems.Count == 0)
			{
				continue;
			}
			
			// The cards fall into three groups, shown in this order. First come cards in neither
			// other group, sorted by CompareCardByScariface. Next come cards for which
			// pbh.HasCardInBuild is true. Last come cards that pm.HasCard reports, which is
			// checked first.
			if(pm.HasCard(card.Value.instId))
			{
                TempList2.Add(card.Value);
			}
			else if (pbh.HasCardInBuild(card.Key))
            {
                TempList1.Add(card.Value);
            }
			else
            {
                TempList.Add(card.Value);
            }
        }

        if (TempList.Count > 0)
        {
            TempList.Sort(new CompareCardByScariface());
            SortCardList.AddRange(TempList);
        }

        if (TempList1.Count > 0)
        {
            SortCardList.AddRange(TempList1);
        }
        
		if(TempList2.Count > 0)
        {
            SortCardList.AddRange(TempList2);
        }
		
		UIDraggablePanel dpanel = DragPanel.GetComponent<UIDraggablePanel>();
		// Restriction is turned off while rows are added and sliding in, and switched back on
		// after the loop.
		if(dpanel != null)
		{
			dpanel.restrictWithinPanel = false;
		}
        
        int count = SortCardList.Count;
        // The page count rounds up: 45 cards give 45/20+1 = 3 pages and 40 cards give 2. A
        // requested page past the end is clamped to the last page, and an empty list gives page 0.
        int page1 = (count % 20 == 0) ? (count / 20) : (count / 20 + 1);
        if (page1 - 1 < page)
        {
            page = Mathf.Max(page1 - 1, 0);
        }
        ShowPage(page,count);
		
        int beginIndex = 0;
        // Rows for the page's entries are stacked 135 units apart going down. On page 2 with 45
        // cards, entries 40 to 44 fill rows 0 to 4.
        for (int i = page * 20, j = 0; i < count && j < 20; ++i, j++)
        {
			GameObject go =  Instantiate(ItemExplodeCardPrefab) as GameObject;
            go.transform.parent = CardScrollList.transform;
            go.transform.localPosition = new Vector3(20,-j*135,0);
            go.transform.localScale = new Vector3(1, 1, 1);
			
			// Because beginIndex is 0, the first six rows slide in from x=600 over 0.1 seconds,
			// with a 0.03-second pause before the next row is made.
			if (j >= beginIndex && j < beginIndex + 6)
			{
				iTween.MoveFrom(go, iTween.Hash("x", 600, "time", 0.1f,"islocal",true));
				yield return new WaitForSeconds(0.03f);
			}
			
			CardData cardData = Globals.Instance.CardManager.GetCardData(SortCardList[i].id);
			if (cardData != null)
            {
				ItemExplodeCardInfo info =  go.GetComponent<ItemExplodeCardInfo>();
                int cardInstID = SortCardList[i].instId;
                // Row state is 0 when pm.HasCard is true, 1 when the card is in a build, and -1
                // otherwise. The last argument marks the row as selected if its id is already in
                // tempCardList.
                int state = -1;
                if (pm.HasCard(cardInstID))
                {
                    state = 0;
                }
                else if (pbh.HasCardInBuild(cardInstID))
                {
                    state = 1;
                }
				
				info.SetData(cardData,SortCardList[i].level, cardInstID, state, tempCardList.Contains(cardInstID));
				// The row reports (instID, bAdd, itemid, price); the arguments are reordered to
				// match OnCardSelect's (instID, bAdd, price, itemid).
				info.m_OnCardSelect = (instID,bAdd,itemid,price) =>
				{
					OnCardSelect(instID,bAdd,price,itemid);
				};
            }
			
			yield return new WaitForSeconds(0.03f);
        }
		if(dpanel != null)
		{
			dpanel.restrictWithinPanel = true;
		}
		yield return new WaitForSeconds(0.1f);
		ResetPanel();
        yield return 0;
	}
    /// <summary>
    /// Sell counterpart of OnExplodeCardListShow. bClear resets the count, the price total and
    /// tempCardList, but not the four item counters.
    /// </summary>
    void OnSellCardListShow(int page,bool bClear)
    {
		
		LayoutShow(false,false,false,true,false);
		m_CardBagType = BagType.BT_SellCard;
		
		if(bClear)
		{
			selectCardNum = 0;
			curLeadship = 0;
			SelectSellCardNumLabel.text = "0";
			TotalSellPriceLabel.text = "0";
			tempCardList.Clear();
		}
		
		SortCardList.Clear();
		StartCoroutine(DoSellCardListShow(page));
	}
	/// <summary>
	/// Builds the sell page the same way as DoExplodeCardListShow, but lists every card with no
	/// filter on needed items.
	/// </summary>
	IEnumerator DoSellCardListShow(int page)
	{
		yield return StartCoroutine(DoClearPanelScrollList());
		yield return new WaitForSeconds(0.3f);
		
		ResetPanel();
		
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyCard pbag = player.m_property.m_CardPro;
		PlayerPropertyBeachHead pbh = player.m_property.m_BeachHeadPro;
		PlayerPropertyMain pm = player.m_property.m_mainPro;
		
        List<CardInfo> TempList = new List<CardInfo>();
        List<CardInfo> TempList1 = new List<CardInfo>();
		List<CardInfo> TempList2 = new List<CardInfo>();
		foreach (KeyValuePair<int, CardInfo> card in pbag.m_CardList)
        {
			if(pm.HasCard(card.Value.instId))
			{
                TempList2.Add(card.Value);
			}
			else if (pbh.HasCardInBuild(card.Key))
            {
                TempList1.Add(card.Value);
            }
			else
            {
                TempList.Add(card.Value);
            }
        }

        if (TempList.Count > 0)
        {
            TempList.Sort(new CompareCardByScariface());
            SortCardList.AddRange(TempList);
        }

        if (TempList1.Count > 0)
        {
            SortCardList.AddRange(TempList1);
        }
        
		if(TempList2.Count > 0)
        {
            SortCardList.AddRange(TempList2);
        }
		
		UIDraggablePanel dpanel = DragPanel.GetComponent<UIDraggablePanel>();
		if(dpanel != null)
		{
			dpanel.restrictWithinPanel = false;
		}
        
        int count = SortCardList.Count;
        int page1 = (count % 20 == 0) ? (count / 20) : (count / 20 + 1);
        if (page1 - 1 < page)
        {
            page = Mathf.Max(page1 - 1, 0);
        }
        ShowPage(page,count);
		
        int beginIndex = 0;
		for (int i = page * 20, j = 0; i < count && j < 20; ++i, j++)
        {
			GameObject go =  Instantiate(ItemSellCardPrefab) as GameObject;
            go.transform.parent = CardScrollList.transform;
            go.transform.localPosition = new Vector3(20,-j*135,0);
            go.transform.localScale = new Vector3(1, 1, 1);
			
			if (j >= beginIndex && j < beginIndex + 6)
			{
				iTween.MoveFrom(go, iTween.Hash("x", 600, "time", 0.1f,"islocal",true));
				yield return new WaitForSeconds(0.03f);
			}
			
			CardData cd = Globals.Instance.CardManager.GetCardData(SortCardList[i].id);
			if (cd != null)
            {
				ItemSellCardInfo info =  go.GetComponent<ItemSellCardInfo>();
                int cardInstID = SortCardList[i].instId;
                int state = -1;
                if (pm.HasCard(cardInstID))
                {
                    state = 0;
                }
                else if (pbh.HasCardInBuild(cardInstID))
                {
                    state = 1;
                }
				
				info.SetData(cd,SortCardList[i].level, cardInstID, state, tempCardList.Contains(cardInstID));
				// Besides updating the totals, each toggle is reported to DataAnalysisManager with
				// the card's type id; Init clears that record on entering sell mode.
				info.m_OnCardSelect = (instID,bAdd,price) =>
				{
					OnCardSelect(instID,bAdd,price);
					Globals.Instance.DataAnalysisManager.CollectSellCardID(cd.m_CardID,bAdd);
				};
            }
			
			yield return new WaitForSeconds(0.03f);
        }
		if(dpanel != null)
		{
			dpanel.restrictWithinPanel = true;
		}
		yield return new WaitForSeconds(0.1f);
		ResetPanel();
        yield return 0;
	}
	/// <summary>
	/// Shared by sell and explode rows. A select adds one to the count, the price to curLeadship
	/// and the id to tempCardList; a deselect undoes each step. An itemid from 1000 to 1003 also
	/// moves the matching item counter, while any other id, such as the default -1 from sell rows,
	/// leaves the counters alone. Example: selecting two rows with price 5 and itemid 1001 gives a
	/// count of 2, a total of 10 and item2Selected of 10.
	/// </summary>
	void OnCardSelect(int instID,bool bAdd,int price,int itemid = -1)
	{
		if (bAdd)
        {
			selectCardNum++;
			curLeadship += price;
            tempCardList.Add(instID);
            if (itemid == 1000)
                item1Selected += price;
            else if (itemid == 1001)
                item2Selected += price;
            else if (itemid == 1002)
                item3Selected += price;
            else if (itemid == 1003)
                item4Selected += price;
        }
		else
        {
			selectCardNum--;
			curLeadship -= price;
            tempCardList.Remove(instID);
            if (itemid == 1000)
                item1Selected -= price;
            else if (itemid == 1001)
                item2Selected -= price;
            else if (itemid == 1002)
                item3Selected -= price;
            else if (itemid == 1003)
                item4Selected -= price;
        }

		// Labels of both the sell and the explode windows are written, whatever the mode.
		SelectSellCardNumLabel.text = selectCardNum.ToString();
		TotalSellPriceLabel.text = curLeadship.ToString();
		m_ExplodeCardSelectedLabel.text = selectCardNum.ToString();
		m_ScrollBar.scrollValue += 0.001f;
		
		item1SelectedLabel.text = item1Selected.ToString();
		item2SelectedLabel.text = item2Selected.ToString();
		item3SelectedLabel.text = item3Selected.ToString();
		item4SelectedLabel.text = item4Selected.ToString();
	}

	/// <summary>
	/// Records the page, sets the page label to page+1 over the total, and shows each arrow only
	/// where a next or previous page exists. The card-count label reads count/capacity, where
	/// capacity is the VIP level's m_MaxSlot plus the level's baseSlots. Without VIP data it shows
	/// only the count.
	/// </summary>
	void ShowPage(int page,int count)
    {
		
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain pm = player.m_property.m_mainPro;
        string count1 = count.ToString();

        LevelData data = Globals.Instance.LevelManager.GetLevelData(pm.m_level - 1);
        VipData maxData = Globals.Instance.OtherDataManager.GetVipData(pm.m_VipInfo.level);
        if (maxData != null)
        {
            count1 = count1 + "/" + (maxData.m_MaxSlot + data.baseSlots);
        }
		m_Page = page;
		// With no cards, the previous m_TotalPage value stays in place.
		if(count > 0)
        {
            m_TotalPage = (count % 20 == 0) ? (count / 20) : (count / 20 + 1);
        }
        PageLabel.text = (m_Page + 1) + "/" + m_TotalPage;
		
        TotalCardNumLabel.text = count1;
		
        if (m_Page + 1 < m_TotalPage)
        {
            RightArrow.gameObject.SetActiveRecursively(true);
        }
        else
        {
            RightArrow.gameObject.SetActiveRecursively(false);
        }
        
        if (m_Page > 0)
        {
            LeftArrow.gameObject.SetActiveRecursively(true);
        }
        else
        {
            LeftArrow.gameObject.SetActiveRecursively(false);
        }
    }
	
	/// <summary>
	/// Builds the list for the leader, member and Jiangxin modes. Cards that pm.HasCard reports
	/// come first, in dictionary order. The other cards follow, sorted by CompareCardByJiangxin and
	/// then reversed. In leader and member modes, cards in a build come last; in Jiangxin mode,
	/// build cards are not separated and are sorted with the rest.
	/// </summary>
	IEnumerator DoInit(BagType type,int page,bool bNewGuide)
	{
		yield return StartCoroutine(DoClearPanelScrollList());

        yield return new WaitForSeconds(0.1f);

        DragPanel.transform.localPosition = new Vector3(0, 22, 0);
        m_Panel.clipRange = new Vector4(0, -104, m_Panel.clipRange.z, m_Panel.clipRange.w);

       
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyCard pbag = player.m_property.m_CardPro;
		PlayerPropertyBeachHead pbh = player.m_property.m_BeachHeadPro;
		PlayerPropertyMain pm = player.m_property.m_mainPro;
		int leader = pm.m_SandboxInfo.leader;
		int mainInstID = (int)pm.m_SandboxInfo.slots[leader];
		SortCardList.Clear();
        List<CardInfo> TempList = new List<CardInfo>();
        List<CardInfo> TempList1 = null;
        if (type == BagType.BT_SelectMainCard
            || type == BagType.BT_SelectMember)
        {
            TempList1 = new List<CardInfo>();
        }
        foreach (KeyValuePair<int, CardInfo> card in pbag.m_CardList)
        {
			if(pm.HasCard(card.Value.instId))
			{
                SortCardList.Add(card.Value);
				continue;
			}
			
			if (type == BagType.BT_SelectMainCard
                || type == BagType.BT_SelectMember)
            {
                if (pbh.HasCardInBuild(card.Key))
                {
                    TempList1.Add(card.Value);
                    continue;
                }
            }
            TempList.Add(card.Value);
        }

        if (TempList.Count > 0)
        {
            TempList.Sort(new CompareCardByJiangxin());
            TempList.Reverse();
            SortCardList.AddRange(TempList);
        }

        if (type == BagType.BT_SelectMainCard
            || type == BagType.BT_SelectMember)
        {
            if (TempList1.Count > 0)
            {
                SortCardList.AddRange(TempList1);
            }
        }
		
		ShowPage(page,SortCardList.Count);
        // FillContent runs as a separate coroutine, so DoInit finishes before the rows are built.
        StartCoroutine(FillContent(SortCardList, page, type, bNewGuide));
		

        yield return 0;
	}
	//填充卡牌
    IEnumerator FillContent(List<CardInfo> cards, int page, BagType type, bool bNewGuide)
    {
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyCard pbag = player.m_property.m_CardPro;
		PlayerPropertyMain pm = player.m_property.m_mainPro;
		
        ResetPanel();
		
        int leader = pm.m_SandboxInfo.leader;
        int mainInstID = (int)pm.m_SandboxInfo.slots[leader];
        GameObject tempPrefab = null;
		
        if (type == BagType.BT_Jiangxin)
        {
            tempPrefab = ItemJiangxinPerfab;
        }
        else
        {
            tempPrefab = ItemSelectCardPrefab;
        }

        int count = cards.Count;

        int beginIndex = 0;
        for (int i = page * 20, j = 0; i < count && j < 20; ++i, j++)
        {
            GameObject go =  Instantiate(tempPrefab) as GameObject;
            go.transform.parent = CardScrollList.transform;
            go.transform.localPosition = new Vector3(0,-j*135,0);
            go.transform.localScale = new Vector3(1, 1, 1);
            
            CardData cd = Globals.Instance.CardManager.GetCardData(cards[i].id);
            if (type == BagType.BT_Jiangxin)
            {
                ItemJiangxinCard slot =  go.GetComponent<ItemJiangxinCard>();
                slot.InitData(cd, cards[i].level);
            }
            else
            {
                ItemSelectCard slot =  go.GetComponent<ItemSelectCard>();

                bool bHas = pm.HasCard(cards[i].instId);

                slot.m_InstID = cards[i].instId;
				slot.type = m_CardBagType;
				if(type == BagType.BT_SelectMainCard)
				{
					if (cards[i].instId == mainInstID)
                    {
						slot.EnabelBackground(false);
                        slot.SetData(cards[i].instId, cards[i].level, cd, true, true,false);
                    }
                    else
                    {
						slot.EnabelBackground(true);
                        slot.SetData(cards[i].instId, cards[i].level, cd, false, false,false);
                    }
				}
				else if(type == BagType.BT_SelectMember)
				{
					bool bLeader = false;
                    if (cards[i].instId == mainInstID)
                    {
						slot.EnabelBackground(false);
                        slot.isLeader = true;
                        bLeader = true;
                    }
                    else
                    {
						slot.EnabelBackground(true);
                    }

					#region 是否为新手引导下的队员选择卡组
					// Sets which rows start selected in member mode. During the new-player guide
					// every row is selected. On the first display, the rows for cards pm.HasCard
					// reports are selected. After a page turn, the rows whose ids are in
					// tempCardList are selected.
					if (bNewGuide)
					{
						bHas = true;
					}
					//是否为刚进入卡组界面
					else if(!bFirst)
					{
						if(tempCardList.Contains(cards[i].instId))
						{
							bHas = true;
						}
						else
						{
							bHas = false;
						}
					}
					#endregion
					
					slot.SetData(cards[i].instId, cards[i].level, cd, bHas, bLeader,false);
					//计算队员上阵数
					if(bHas && bFirst && !tempCardList.Contains(cards[i].instId))
					{
						curLeadship += cd.m_LeaderShip;
						tempCardList.Add(cards[i].instId);
					}
				}
            }
            // During the guide, rows appear in place without the slide-in animation or the per-row
            // delay.
            if (j >= beginIndex && j < beginIndex + 6 && !bNewGuide)
            {
                    iTween.MoveFrom(go, iTween.Hash("x", 600, "time", 0.1f,"islocal",true));
                    yield return new WaitForSeconds(0.03f);
            }
        }

        LevelData maxData = Globals.Instance.LevelManager.GetLevelData(pm.m_level - 1);
        if (type == BagType.BT_SelectMember)
        {
			// The shown member count is one less than the number of ids in tempCardList, so 4 ids
			// show 3. The leadership figure is wrapped in a red colour tag when curLeadship goes
			// over the level's cap.
			selectCardNum = tempCardList.Count - 1;
            SelectCardNumLabel.text = selectCardNum.ToString();
            TotalLeadershipLabel.text = (curLeadship > maxData.leaderShip) ? "[ff0000]" +curLeadship + "[ffffff]/"+ maxData.leaderShip : curLeadship + "[ffffff]/" + maxData.leaderShip;
			totalLeaderShip = maxData.leaderShip;
        }

        if (type == BagType.BT_SelectMember)
        {
                        // Once 4 members are chosen or the cap is reached, NotifySelect greys out
                        // the unselected rows. Otherwise those rows are enabled, unless a row's
                        // own leadership would push the total over the cap.
                        if (selectCardNum >= 4 || curLeadship >= maxData.leaderShip)
                        {
                            NotifySelect(false);
                        }
                        else
                        {
                            NotifySelect(true);
                        }
        }
        yield return new WaitForSeconds(0.1f);
		ResetPanel();
		m_ScrollBar.scrollValue += 0.001f;
    }
	
	/// <summary>
	/// Asks the UIGrid on the scroll list, if there is one, to lay out its children again.
	/// </summary>
	public void RefreshScrollList()
	{
		UIGrid grid = CardScrollList.GetComponent<UIGrid>();
		if(grid != null)
		{
			grid.repositionNow = true;
		}
	}
	
	/// <summary>
	/// Checks and applies a change of num cards and leadership points from a row. It returns false
	/// and changes nothing if the count would pass 4 or the leadership would pass the level cap.
	/// Example: with 3 chosen, 40 points and a cap of 50, adding one card worth 12 gives 52 and is
	/// refused. On success it updates the labels and tempCardList (a negative num removes the id, a
	/// positive num adds it once) and, in member mode, re-enables or greys out the other rows.
	/// </summary>
	public bool RefreshInfo(int num,int leadership,int instID)
	{
		
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain pm = player.m_property.m_mainPro;
        LevelData ld = Globals.Instance.LevelManager.GetLevelData(pm.m_level - 1);
		// totalLeaderShip is refreshed here, before NotifySelect reads it.
		totalLeaderShip = ld.leaderShip;
		if((selectCardNum + num) > 4 || (curLeadship + leadership) > ld.leaderShip)
        {
            return false;
        }
		
		
		selectCardNum += num;
		curLeadship += leadership;
		SelectCardNumLabel.text = selectCardNum.ToString();
		TotalLeadershipLabel.text = (curLeadship > ld.leaderShip) ? "[ff0000]" +curLeadship + "[ffffff]/"+ ld.leaderShip : curLeadship + "[ffffff]/" + ld.leaderShip;
		
		if(num < 0)
        {
			tempCardList.Remove(instID);
        }
		else if (num > 0 && !tempCardList.Contains(instID))
        {
			tempCardList.Add(instID);
		}
		
		if(m_CardBagType == BagType.BT_SelectMember)
        {
			if(selectCardNum >= 4 || curLeadship >= ld.leaderShip)
            {
				NotifySelect(false);
            }
			else
            {
				NotifySelect(true);
			}
        }
		
		m_ScrollBar.scrollValue += 0.001f;
		
		return true;
	}
	
	/// <summary>
	/// Walks the rows and touches only those with a card id below 100000, not flagged isInBeachHead
	/// and not selected. Such a row is disabled when its leadership added to curLeadship would pass
	/// totalLeaderShip; otherwise it is set to bEnable. Example: with a cap of 50 and a current
	/// total of 40, a 12-point row is disabled and an 8-point row follows bEnable.
	/// </summary>
	void NotifySelect(bool bEnable)
	{
		int count = CardScrollList.transform.GetChildCount();
		for(int i = 0 ;i < count;++i)
		{
			Transform tChild = CardScrollList.transform.GetChild(i);
			if(tChild)
			{
				ItemSelectCard slot = tChild.GetComponent<ItemSelectCard>();
				if(slot && slot.m_CardID < 100000 && !slot.isInBeachHead && !tempCardList.Contains(slot.m_InstID))
				{
					if(slot.m_LeaderShip + curLeadship > totalLeaderShip)
					{
						slot.EnabelBackground(false);
					}
					else
					{
						slot.EnabelBackground(bEnable);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// In sell or explode mode, calls OnClick on every row of the current page, so each row reports
	/// through its own callback. Other modes only nudge the scroll bar.
	/// </summary>
	public void onSelectAllBtnClick()
    {
		if(m_CardBagType == BagType.BT_SellCard)
		{
			ItemSellCardInfo[] infos = CardScrollList.GetComponentsInChildren<ItemSellCardInfo>();
	        foreach (ItemSellCardInfo info in infos)
	        {
				info.OnClick();
	        }
		}
		else if(m_CardBagType == BagType.BT_ExplodeCard)
		{
			ItemExplodeCardInfo[] infos1 = CardScrollList.GetComponentsInChildren<ItemExplodeCardInfo>();
	        foreach (ItemExplodeCardInfo info in infos1)
	        {
				info.OnClick();
	        }
		}
		
		m_ScrollBar.scrollValue += 0.0001f;
    }
	
    /// <summary>
    /// Commits the selection. Sell and explode modes show a confirmation tip with the totals and
    /// send the ids in tempCardList, or show a warning if nothing is selected. The other modes
    /// rebuild the sandbox team.
    /// </summary>
    public void OnOkBtnClick()
    {
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain pm = player.m_property.m_mainPro;

		if(m_CardBagType == BagType.BT_SellCard)
		{
			// The tip receives the count and the summed price, which curLeadship holds in sell
			// mode.
			string[] data = {selectCardNum.ToString(), curLeadship.ToString()};
			if(tempCardList.Count > 0)
	        {
				Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.SellCards,data);
				NetSender.Instance.SendSellCardCmd(tempCardList);
				Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.SellCard, null);
	        }
			else
			{
				Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.WarningSelectSellCards, null);
			}
		}
        else if (m_CardBagType == BagType.BT_ExplodeCard)
        {
            string[] data = { selectCardNum.ToString(), item1Selected.ToString(),item2Selected.ToString(),
                item3Selected.ToString(),item4Selected.ToString()};
            if(tempCardList.Count > 0)
            {
                Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.ExplodeCards, data);
                NetSender.Instance.SendExplodeCardCmd(tempCardList);
            }
            else
            {
                Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.WarningSelectExplodeCards, null);
            }
        }
        else
        {
			
			// A team change is sent when the number of chosen ids differs from the number of
			// filled slots, or when any chosen id is given a new slot below.
			bool bNewSandbox = false;
			if(pm.m_SandboxInfo.slots.Count != tempCardList.Count)
            {
				bNewSandbox = true;
			}
			
			#region 处理数量不变化的情况
			// Cards that are still chosen keep their slot index and are removed from tempCardList,
			// leaving only the newly chosen ids. Example: with slots {0:A, 1:B, 2:C}, friend index
			// 5 and chosen {A, C, D}, the counts match and slots become {0:A, 2:C}. D remains and
			// takes free index 1, which marks the team as changed.
			Dictionary<int,long> slots = new Dictionary<int, long>();
			foreach (var card in pm.m_SandboxInfo.slots)
            {
				if (tempCardList.Contains((int)card.Value))
                {
                    slots.Add(card.Key, card.Value);
					tempCardList.Remove((int)card.Value);
                }
            }
			
			if (tempCardList.Count > 0)
            {
                int temp = 0;
                // Free indices 0 to 5 are filled in order, skipping the friend index. This step
                // consumes tempCardList, which is not restored afterwards.
                for (int index = 0; index < 6; ++index)
                {
                    if (index == pm.m_SandboxInfo.friend)
                    {
                        continue;
                    }
                    if (!slots.ContainsKey(index) && tempCardList.Count > temp)
                    {
                        bNewSandbox = true;
						slots.Add(index, tempCardList[temp++]);
                    }
                }
            }
			#endregion
			
			if(bNewSandbox)
			{
				NetSender.Instance.SendSandboxChangeCmd(slots, pm.m_SandboxInfo.leader, pm.m_SandboxInfo.friend, false);
			}
			else
			{
				// Nothing changed, so the screen returns to the main page without a server call.
				Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
			}
			
			// Member mode re-enables the function buttons, as OnSubReturnBtnClick also does on its
			// exit path.
			if(m_CardBagType == BagType.BT_SelectMember)
			{
				Globals.Instance.GUIListener.SetEnableFuncBtnUI(true);
			}
		}
    }
    /// <summary>
    /// 卡牌界面大背包返回按钮
    /// </summary>
    public void OnReturnBtnClick()
    {
		// Select and Jiangxin modes close to the main page. Sell mode goes back to the Jiangxin
		// list at the current page. Explode mode hands over to the CardZhuan screen with -1.
		if(m_CardBagType == BagType.BT_Jiangxin || m_CardBagType == BagType.BT_SelectMainCard
            || m_CardBagType == BagType.BT_SelectMember)
		{
        	StartCoroutine(DoClose());
		}
		else if(m_CardBagType == BagType.BT_SellCard)
		{
			Init(BagType.BT_Jiangxin,m_Page,false);
		}
        else if (m_CardBagType == BagType.BT_ExplodeCard)
        {
            Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
            PlayerPropertyMain pm = player.m_property.m_mainPro;
            Globals.Instance.GUIListener.OnCardZhuanUIShow(-1);
        }
		
    }
    /// <summary>
    /// 卡牌选择界面小背包返回按钮
    /// </summary>
    public void OnSubReturnBtnClick()
    {
		if(m_CardBagType == BagType.BT_SelectMember)
		{
			Globals.Instance.GUIListener.SetEnableFuncBtnUI(true);
		}
		StartCoroutine(DoClose());
    }

    /// <summary>
    /// 卡牌界面刑返回按钮
    /// </summary>
    public void OnJiangxinReturnBtnClick()
    {
        StartCoroutine(DoClose());
    }

    /// <summary>
    /// Switches into sell mode at page 0 with a cleared selection, unless the screen is already in
    /// sell mode.
    /// </summary>
    public void OnJiangxinSellBtnClick()
    {
		if(m_CardBagType != BagType.BT_SellCard)
		{
        	OnSellCardListShow(0, true);
		}
    }

    /// <summary>
    /// Waits for the rows to be destroyed before showing the main page.
    /// </summary>
    IEnumerator DoClose()
    {
        yield return StartCoroutine(DoClearPanelScrollList());
        Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
    }
	
	/// <summary>
	/// Informs the owner through m_OnCommonUIClose, if one is set, passing true.
	/// </summary>
	public override void OnClose()
    {
        if (m_OnCommonUIClose != null)
        {
            m_OnCommonUIClose(true);
        }
    }	
	
	/// <summary>
	/// Unregisters from the main player, pairing with the Register call in Start.
	/// </summary>
	public void OnDestroy()
    {
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        player.Unregister(this);
    }

	/// <summary>
	/// Shows the add-slots tip and sets its confirm action, which clears the rows and then opens
	/// the shop.
	/// </summary>
	public void OnAddSlotBtnClick()
	{
		Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.AddCardSlots, null);
		Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = () => { StartCoroutine(DoClose2Shop()); };
		
	}
	
	IEnumerator DoClose2Shop()
    {
        yield return StartCoroutine(DoClearPanelScrollList());
		Globals.Instance.GUIListener.OnShopUIShow();
    }
}
