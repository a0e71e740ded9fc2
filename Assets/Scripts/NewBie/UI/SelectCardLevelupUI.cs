/*
 * Lets the player pick a card for levelling up or for transforming, showing the owned cards 20 per
 * page. Init builds SortCardList, optionally filtered by star level, then starts DoInit. DoInit
 * clears the old rows, updates the page labels and arrows through ShowPage, and creates one row
 * per card on the page. The six quality slots and the arrow buttons or swipes rerun this path with
 * a new filter or page. m_CardQuality holds the active filter, with -1 meaning none, and m_Page
 * holds the page last shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectCardLevelupUI : CommonUI
{
    /// <summary>
    /// CardUpgrade has the same value as CardLevelup, so every comparison against CardLevelup also
    /// matches it.
    /// </summary>
    public enum SelectCardFromType
    {
        CardLevelup = 0, //升级
        CardUpgrade = CardLevelup, //升级 (the name ItemCardLevelup uses)
        CardZhuan = 1  //转换
    };
    //entry ui type
	private SelectCardFromType m_type = SelectCardFromType.CardLevelup;
	// object to drag and drop to the camera
	public GameObject PanelScrollList;
    public GameObject DragPanel;
    public GameObject ParentWnd; 
    public UIScrollBar m_ScrollBar;
	//select item prefab
    public GameObject ItemCardLevelupPrefab;
    public GameObject TitleLevelup;
    public GameObject TitleTansform;
	
	private UIPanel m_Panel;
	private UIDraggablePanel m_DragPanel;
	private int m_InstID = -1; //卡牌实例id
    /// <summary>
    /// Serves as both the index of the marked slot and the quality filter; -1 means no slot is
    /// marked and no filter applies.
    /// </summary>
    public int m_CardQuality = -1;
	private Vector2 vecBegin;
	private Vector2 vecEnd;
    //显示的总卡牌数/背包容量
    public UILabel TotalCardNumLabel;
    //显示当前页
    public UILabel PageLabel;

    public UIButton LeftArrowBtn;
    public UIButton RightArrowBtn;
    public GameObject[] m_Slots;
    public UIAtlas m_Atlas;
    private int m_TotalPage = 1;      //总共的页数
    private int m_Page = 0;           //当前页数
    /// <summary>
    /// Holds the cards in display order; Init rebuilds it and DoInit reads it by position.
    /// </summary>
    private List<CardInfo> SortCardList = new List<CardInfo>();

    // Use this for initialization
    void Start()
    {
        /////////////layout begin/////////////////
        ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
        PanelScrollList.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
        m_DragPanel = DragPanel.GetComponent<UIDraggablePanel>() as UIDraggablePanel;
        m_Panel = DragPanel.GetComponent<UIPanel>();
        // The clip width is scaled by the same factor as the window, so the visible area stays in
        // proportion.
        Vector4 ret = m_Panel.clipRange;
        ret.z = ret.z * Globals.Instance.WidthScale;
        m_Panel.clipRange = ret;
        /////////////layout end//////////////////
        m_DragPanel = DragPanel.GetComponent<UIDraggablePanel>() as UIDraggablePanel;
        // With an empty callback, finishing a drag starts nothing by itself.
        m_DragPanel.onDragFinished = ()=>{return;};
    }

    // Update is called once per frame
    void Update() 
	{
		if(Input.touchCount > 0)    //remote control by touch
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began) 
			{
				vecBegin = touch.position;
            } 
			else if (touch.phase == TouchPhase.Ended) 
			{
				vecEnd = touch.position;

				float x = vecEnd.x - vecBegin.x;
				float y = vecEnd.y - vecBegin.y;
				
				// A swipe of more than 200 pixels within 45 degrees of rightward pages back; one
				// within 45 degrees of leftward pages forward.
				float z = Mathf.Atan2(y,x);
				float angle = z *(180/ Mathf.PI);
				float radius = Mathf.Sqrt(x * x +y * y);

				if (angle < 45 && angle > -45 && radius > 200) 
				{
					OnLeftArrowBtnClick();
				} 
				else if ( (angle < 180 && angle > 135 && radius > 200) || (angle > -180 && angle < -135 && radius > 200) )
				{
					OnRightArrowBtnClick();
				}
			}
		}
    }
	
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
	
	
	private IEnumerator ClearPanelList()
	{
		float sliderVal = m_ScrollBar.scrollValue;
		
		//清空列表
		int count = PanelScrollList.transform.GetChildCount();
		for(int i = 0; i < count; ++i)
		{
			Transform tf = PanelScrollList.transform.GetChild(i);
            // The child named Item0 is kept. All others are destroyed at the end of this frame,
            // and the yield below lets that happen before DoInit goes on.
            if (tf && tf.name != "Item0")
			{
				Destroy(tf.gameObject);
			}

		}
		
		//force stop panel dragmomentum
		if(m_DragPanel != null)
		{
			// Stopping the momentum keeps the panel from drifting while the list is rebuilt.
			m_DragPanel.Momentum = Vector3.zero;
		} 
		
		yield return 0;
	}

    private void ResetPanel()
    {
		//move panel
		UIPanel panel = DragPanel.GetComponent<UIPanel>() as UIPanel;
        if (panel != null)
        {
            // Puts the clip offset at y -82 (-180 + 98) and the panel at the origin, with the
            // scroll bar at its top.
            panel.clipRange = new Vector4(0, -180 + 98, panel.clipRange.z, panel.clipRange.w);
        }
		DragPanel.transform.localPosition = new Vector3(0,0,0);
		if(m_DragPanel != null)
		{
			m_DragPanel.Momentum = Vector3.zero;
		}
		
		m_ScrollBar.scrollValue = 0.0f;
    }
    
	
    IEnumerator DoInit(int quality, int instID, SelectCardFromType type, int page, bool bNewGuide) // 开始显示所有卡牌
    {
		yield return StartCoroutine(ClearPanelList());

        ResetPanel();

        //计算要显示的卡牌及页数
        int count = SortCardList.Count;
        // ShowPage runs again here so that m_Page, the labels and the arrows match the page this
        // coroutine draws.
        ShowPage(page, count);
		
		// Restricting within the panel is switched off while rows are added and turned back on
		// after the last one.
		UIDraggablePanel dpanel = DragPanel.GetComponent<UIDraggablePanel>() as UIDraggablePanel;
		if(dpanel != null)
			dpanel.restrictWithinPanel = false;

        int index = 1;
        // Page p covers list positions p*20 to p*20+19; for example, page 2 of 45 cards reads
        // positions 40 to 44.
        int i = page * 20;
        int j = 0;
        for (; i < count && j < 20; ++i, ++j)
        {
            int st = SortCardList[i].id;
            CardData cd = Globals.Instance.CardManager.GetCardData(st);
            // With a filter set, cards without CardData, or whose star level differs from quality
            // + 2, are skipped; quality 1 keeps only 3-star cards. index grows only for placed
            // rows, so skipped cards leave no gap.
            if (quality != -1)
            {
                if (cd == null)
                    continue;
                if (cd.m_StarLevel != quality + 2)
                    continue;
            }

            GameObject go = Instantiate(ItemCardLevelupPrefab) as GameObject;
            if (go)
            {
                go.transform.parent = PanelScrollList.transform;
                // The first placed row sits at y -135, and each further row 135 lower.
                go.transform.localPosition = new Vector3(0, -index * 135, 0);
                go.transform.localScale = new Vector3(1, 1, 1);

                // Outside the new-player guide, each row slides in from local x 600 over 0.1 s,
                // with 0.03 s between rows. In guide mode the rows appear at once.
                if (!bNewGuide)
                {
                    iTween.MoveFrom(go, iTween.Hash("x", 600, "time", 0.1f, "islocal", true));
                    yield return new WaitForSeconds(0.03f);
                }

                if (cd != null)
                {
                    ItemCardLevelup stmp = go.GetComponent<ItemCardLevelup>() as ItemCardLevelup;
                    if (stmp != null)
                    {
                        // The row receives the card's level, data and instance id, plus the
                        // current entry type.
                        stmp.SetData(SortCardList[i].level, cd, SortCardList[i].instId, m_type, false);
                    }
                }

                index++;
            }
        }

		yield return new WaitForSeconds(0.03f);
		if(dpanel != null)
			dpanel.restrictWithinPanel = true;
        //reposition
        UIGrid grid = PanelScrollList.GetComponent<UIGrid>() as UIGrid;
		// Asks the UIGrid, if present, to lay out its children again once all rows exist.
		if(grid!=null)
		{
        	grid.repositionNow = true;
		}
    }
    
    /// <summary>
    /// Picks the title for the entry type, rebuilds SortCardList, and shows the page labels before
    /// the rows are drawn.
    /// </summary>
    public void Init(int quality, int instID, SelectCardFromType type, int page, bool bNewGuide)
    {
        m_type = type;
        m_InstID = instID;
		
		Actor mainActor=Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pro=mainActor.m_property.m_mainPro;
		PlayerPropertyCard cardPro=mainActor.m_property.m_CardPro;

        if (m_type == SelectCardFromType.CardLevelup)
        {
            TitleLevelup.active = true;
            TitleTansform.active = false;
        }
        else if (m_type == SelectCardFromType.CardZhuan)
        {
            TitleLevelup.active = false;
            TitleTansform.active = true;
        }

        SortCardList.Clear();

		List<CardInfo> nTmpList=new List<CardInfo>();
		//遍历卡片
		foreach(KeyValuePair<int,CardInfo> info in cardPro.m_CardList)
		{
			// Cards for which HasCard is true go straight into SortCardList in dictionary order.
			// The others are collected separately and appended after them.
			if(pro.HasCard(info.Key))
			{
				// With a filter, a card must have CardData whose star level equals quality + 2;
				// cards lacking CardData are dropped.
				if (quality != -1)
				{
	                CardData cd = Globals.Instance.CardManager.GetCardData(info.Value.id);
	                if (cd != null)
	                {
	                    if (cd.m_StarLevel != quality + 2)
	                        continue;
	                    else
	                        SortCardList.Add(info.Value);
	                }
				}
	            else
	            {
	                SortCardList.Add(info.Value);
	            }
			}
			else
			{
				//非出站卡
				if (quality != -1)
				{
	                CardData cd = Globals.Instance.CardManager.GetCardData(info.Value.id);
	                if (cd != null)
	                {
	                    if (cd.m_StarLevel != quality + 2)
	                        continue;
	                    else
	                        nTmpList.Add(info.Value);
	                }
				}
	            else
	            {
	                nTmpList.Add(info.Value);
	            }
			}
		}
        if (m_type == SelectCardFromType.CardLevelup)
        {
            if (nTmpList.Count > 0)
            {
				//仓库卡片
				nTmpList.Sort(new CompareByLevelup());
                // The remaining cards are sorted with the comparer for the entry type and then
                // reversed, which inverts the comparer's order, before being appended.
                nTmpList.Reverse();
                SortCardList.AddRange(nTmpList);
            }
        }
        else if (m_type == SelectCardFromType.CardZhuan)
        {
            if (nTmpList.Count > 0)
            {
				//仓库卡片
				nTmpList.Sort(new CompareByTransform());
                nTmpList.Reverse();
                SortCardList.AddRange(nTmpList);
            }
		}
        
        ShowPage(page, SortCardList.Count);
        
        StartCoroutine(DoInit(quality, instID, type, page, bNewGuide));
    }
	
	/// <summary>
	/// Splits count into pages of 20, rounding up, with at least one page: 45 cards give 3 pages,
	/// 40 give 2 and 0 give 1. A page beyond the last is clamped to the last.
	/// </summary>
	private void ShowPage(int page, int count)
    {
		Actor mainActor=Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pro=mainActor.m_property.m_mainPro;
		
        m_Page = page;

        if (count > 0)
        {
            m_TotalPage = count % 20 == 0 ? (count / 20) : (count / 20 + 1);
        }
        else
        {
            m_TotalPage = 1;
        }

        if (m_Page > m_TotalPage - 1)
        {
            m_Page = m_TotalPage - 1;
        }

        string numStr = count.ToString();
		// The capacity after the slash is the VIP max slots plus the base slots of the level data
		// at index m_level - 1. Without VIP data, only the count is shown.
		LevelData _ld = Globals.Instance.LevelManager.GetLevelData(pro.m_level-1);
		VipData vd=Globals.Instance.OtherDataManager.GetVipData(pro.m_VipInfo.level);
		if(vd!=null)
		{
			numStr = numStr + "/" + (vd.m_MaxSlot+_ld.baseSlots).ToString();;
		}
        // The page label is 1-based, e.g. "1/3" for m_Page 0.
        PageLabel.text = (m_Page + 1) + "/" + m_TotalPage;
        TotalCardNumLabel.text = numStr;
        // The left arrow shows only after the first page, and the right arrow only before the
        // last.
        if (m_Page > 0)
        {
            LeftArrowBtn.gameObject.SetActiveRecursively(true);
        }
        else
        {
            LeftArrowBtn.gameObject.SetActiveRecursively(false);
        }

        if (m_Page + 1 < m_TotalPage)
        {
            RightArrowBtn.gameObject.SetActiveRecursively(true);
        }
        else
        {
            RightArrowBtn.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Clicking a new slot moves the existing mark sprite onto it, or creates one from the atlas's
    /// third sprite when none is marked, then filters by that slot. Clicking the marked slot again
    /// removes the mark and clears the filter. Either change reruns Init from page 0.
    /// </summary>
    void UpdateSlotMark(int slot)
    {
        if (m_CardQuality != slot)
        { 
            //move mark      
            if (m_CardQuality != -1)
            {
                Transform mark = m_Slots[m_CardQuality].transform.Find("mark");
                if (mark)
                {
                    mark.parent = m_Slots[slot].transform;
                    // A z of -1 places the mark in front of the slot.
                    mark.localPosition = new Vector3(0, 0, -1);
                    UISprite sp = mark.GetComponent<UISprite>() as UISprite;
                    if (sp)
                    {
                        sp.MarkAsChanged();
                    }
                }
            }
            else
            {
                UISprite SpMark = NGUITools.AddSprite(m_Slots[slot], m_Atlas, m_Atlas.spriteList[2].name);
                if (SpMark)
                {
                    SpMark.name = "mark";
                    SpMark.MakePixelPerfect();
                    SpMark.transform.localPosition = new Vector3(0, 0, -1);
                }
            }

            m_CardQuality = slot;

            // Slot 1, for example, filters to 3-star cards, because the filter compares star level
            // with quality + 2.
            Init(m_CardQuality,m_InstID,m_type,0, false);
        }
        else
        {
            if (m_CardQuality != -1)
            {
                Transform mark = m_Slots[m_CardQuality].transform.Find("mark");
                if (mark)
                {
                    Destroy(mark.gameObject);
                }

                m_CardQuality = -1;

                Init(m_CardQuality, m_InstID, m_type, 0, false);
            }
        }
    }
	
	/////////////////////////////////////////////
    //delegate funcs
	// left arrow
	public void OnLeftArrowBtnClick()
	{
        if (m_Page > 0)
		{
            // The arrows redraw through DoInit only, keeping the current filter and SortCardList.
            StartCoroutine(DoInit(m_CardQuality, m_InstID, m_type, m_Page - 1, false));
		}
	}
	//right arrow
	public void OnRightArrowBtnClick()
	{
        if (m_Page + 1 < m_TotalPage)
		{
            StartCoroutine(DoInit(m_CardQuality, m_InstID, m_type, m_Page + 1, false));
		}
	}

    public void OnSlot0Click()
    {
        UpdateSlotMark(0);
    }

    public void OnSlot1Click()
    {
        UpdateSlotMark(1);
    }

    public void OnSlot2Click()
    {
        UpdateSlotMark(2);
    }

    public void OnSlot3Click()
    {
        UpdateSlotMark(3);
    }

    public void OnSlot4Click()
    {
        UpdateSlotMark(4);
    }

    public void OnSlot5Click()
    {
        UpdateSlotMark(5);
    }
	
    public void OnReturnBtnClick()
    {
        // Returns to the levelup screen or the transform screen with the instance id that Init
        // received.
        if (m_type == SelectCardFromType.CardLevelup)
            Globals.Instance.GUIListener.OnCardLevelupUIShow(m_InstID, null);
        else
            Globals.Instance.GUIListener.OnCardZhuanUIShow(m_InstID);
    }
	
	
	//点击关闭按钮后调用的函数
	public override void OnClose()
	{
		// Passes true to the close callback when one is set; otherwise nothing happens.
		if(m_OnCommonUIClose != null)
			m_OnCommonUIClose(true);
	}
	
}
