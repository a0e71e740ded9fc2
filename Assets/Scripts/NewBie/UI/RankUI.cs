/*
 * Shows a ranking list. Init writes the player's own rank from the first entry of the incoming
 * list. It then starts DoInit, which clears old rows, shifts the panel and starts FillContent.
 * FillContent creates one row per remaining entry and ends with ResetPanel. Start scales the
 * window to the screen width and registers this object as an observer of the main actor, and
 * OnDestroy removes that registration. Touch swipes and the arrow buttons share the page handlers.
 * The PvP and beach buttons check the player level against configured thresholds before opening
 * their screens.
 */
using UnityEngine;
using System.Collections;

public class RankUI : CommonUI, IObserver
{
	///////////////////////////////////////////////////////
    // atts
    public GameObject CardScrollList;
	public GameObject DragPanel;
	public GameObject ParentWnd;
	public UIScrollBar m_ScrollBar;
	public GameObject ItemRankPrefab;
    public GameObject ItemRankAdvancePrefab;
	public UIButton LeftArrow;
	public UIButton RightArrow;
    public UILabel m_youRank;
	private Vector2 vecBegin;
	private Vector2 vecEnd;
    private int m_TotalPage = 1;
    private int m_Page = 0;
	private UIPanel m_Panel;
	private UIDraggablePanel m_DragPanel;
    private bool bFirst = true;

	///////////////////////////////////////////////////////
    // funcs
	void Start() 
	{
		Actor mainActor = Globals.Instance.PlayerManager.GetMainPlayer();
		mainActor.Register(this);

		ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
		CardScrollList.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
		m_Panel = DragPanel.GetComponent<UIPanel>();
		// Only the width is stretched, so the clip width (z) is multiplied by the same factor to
		// keep the visible area in step with the list; a clip width of 800 at scale 1.2 becomes
		// 960.
		Vector4 ret = m_Panel.clipRange;
		ret.z = ret.z * Globals.Instance.WidthScale;
		m_Panel.clipRange = ret;

		m_DragPanel = DragPanel.GetComponent<UIDraggablePanel>() as UIDraggablePanel;
		// With an empty callback, finishing a drag starts nothing by itself.
		m_DragPanel.onDragFinished = ()=>{return;};
	}

    // Update is called once per frame
    void Update() 
	{
		// Only the first touch is read: its position is kept on Began and compared with the
		// position on Ended.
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
				
				// Atan2 gives the swipe direction in degrees, from -180 to 180 with 0 pointing
				// right, and a swipe must travel more than 200 pixels to count. A move of (+250,
				// +30) gives about 7 degrees and pages back; a move of (-250, +20) gives about 175
				// degrees and pages forward.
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
	
	////////////////////////////////////////////////////////////////////
    // button function
	public void OnRightArrowBtnClick()
	{
        if (m_Page + 1 < m_TotalPage)
		{
			ClearPanelScrollList();
			bFirst = false;
		}

	}
	
	public void OnLeftArrowBtnClick()
	{
        if (m_Page > 0)
		{
            ClearPanelScrollList();
			bFirst = false;
		}
	}

    /////////////////////////////////////////////////////////
    // interface from IObserver
    public ObserverType GetType()
	{
		return ObserverType.OT_CardBagUI;
	}

	public void Refresh(IObservable obs, int id)
	{
	}

	public void Init(myth.BriefPlayersProto info)
	{
        // The first entry of concerns describes the player and is read without a count check, so
        // the list must hold at least one entry. A level of 3001 is shown as ">3000"; any other
        // value is prefixed with language string 215.
        myth.BriefPlayerProto meInfo = info.concerns[0];
        if (meInfo.level == 3001)
        {
            m_youRank.text = ">3000";
        }
        else
        {
            m_youRank.text = Globals.Instance.LangManager.GetString(215) + meInfo.level.ToString();
        }
        
        // Both arrows are hidden whenever a new list arrives.
        LeftArrow.active = false;
        RightArrow.active = false;
		StartCoroutine(DoInit(info));
	}
	
    /// <summary>
    /// Returns the list to its resting state so a refilled list starts at its first row: clip
    /// offset back to zero, panel at y -138, drag momentum stopped and the scroll bar at the top.
    /// </summary>
    private void ResetPanel()
    {
        UIPanel panel = DragPanel.GetComponent<UIPanel>() as UIPanel;
        if (panel != null)
        {
            panel.clipRange = new Vector4(0, 0, panel.clipRange.z, panel.clipRange.w);
        }

		DragPanel.transform.localPosition = new Vector3(0, -138, 0);
		if(m_DragPanel != null)
		{
			m_DragPanel.Momentum = Vector3.zero;
		}
		
		m_ScrollBar.scrollValue = 0.0f;  
    }
	
	// 清除滚动列表
	private void ClearPanelScrollList()
	{
		StartCoroutine(DoClearPanelScrollList());
	}

    /// <summary>
    /// Destroy only takes effect at the end of the frame, so the child count stays stable while
    /// iterating by index. The final yield lets that frame end, so a caller yielding on this
    /// coroutine continues with an empty list.
    /// </summary>
    IEnumerator DoClearPanelScrollList()
    {
        //清空列表
        int count = CardScrollList.transform.GetChildCount();
        for (int i = 0; i < count; ++i)
        {
            Transform tf = CardScrollList.transform.GetChild(i);
            if (tf)
            {
                Destroy(tf.gameObject);
            }
        }
        ResetPanel();
        yield return 0;
    }
	
    /// <summary>
    /// Waits for the clear to finish, pauses 0.1 s, then places the panel at y 22 with clip y -104
    /// before filling. FillContent later calls ResetPanel, which moves the panel to y -138.
    /// </summary>
    IEnumerator DoInit(myth.BriefPlayersProto info)
    {
        yield return StartCoroutine(DoClearPanelScrollList());

        yield return new WaitForSeconds(0.1f);
        DragPanel.transform.localPosition = new Vector3(0, 22, 0);
        m_Panel.clipRange = new Vector4(0, -104, m_Panel.clipRange.z, m_Panel.clipRange.w);

        StartCoroutine(FillContent(info));
        yield return 0;
    }
	

	
	//display hero order
	private IEnumerator FillContent(myth.BriefPlayersProto info)
	{
		// Entry 0 is the player and is skipped. Entries 1 to 3 use the advanced prefab and the
		// rest use the plain one. Rows are 135 units apart starting at -270: entry 1 sits at -270
		// and entry 4 at -675.
		int num = info.concerns.Count;
		for (int i = 1; i < num; i++)
		{
            GameObject go;
            if (i < 4)
            {
                go = Instantiate(ItemRankAdvancePrefab) as GameObject;
            }
            else
            {
                go = Instantiate(ItemRankPrefab) as GameObject;
            }
		
			go.transform.parent = CardScrollList.transform;
			go.transform.localPosition = new Vector3(0, -i * 135 - 135, 0);
			go.transform.localScale = new Vector3(1, 1, 1);
		
			// Each prefab is expected to carry an ItemRank component, and the row index i is
			// passed on as its place in the list.
			ItemRank slot = go.GetComponent<ItemRank>() as ItemRank;
            myth.BriefPlayerProto proto = info.concerns[i];
			CardData cd = Globals.Instance.CardManager.GetCardData(proto.leaderCardId);
			slot.SetData(proto.level, proto.leaderCardLevel, proto.name, cd, false, i);
		}

		// Pauses 0.1 s after creating the rows before the panel is reset.
		yield return new WaitForSeconds(0.1f);
        
		ResetPanel();
	}

    /// <summary>
    /// Clears the list fully before telling the GUI listener to show the main page.
    /// </summary>
    IEnumerator DoClose()
    {
        yield return StartCoroutine(DoClearPanelScrollList());

        Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
    }
	//////////////////////////////////////
    //点击关闭按钮后调用的函数
	public override void OnClose()
	{
		// Passes true to the close callback when one is set; otherwise nothing happens.
		if(m_OnCommonUIClose != null)
			m_OnCommonUIClose(true);
	}

    /// <summary>
    /// Pairs with the registration in Start, so the main actor stops notifying this destroyed
    /// object.
    /// </summary>
    public void OnDestroy()
    {
		Actor mainActor = Globals.Instance.PlayerManager.GetMainPlayer();
		mainActor.Unregister(this);

    }

    public void OnPVPBtnClicked()
    {
		Actor mainActor = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pro=mainActor.m_property.m_mainPro;
		
		// The player's level must reach the value of other-data entry 18. Below it, the PvP level
		// tip is shown and the PvP screen is not opened.
		OthersData d=Globals.Instance.OtherDataManager.GetOtherData(18);
		if(pro.m_level<(int)d.m_Value)
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.PvPEnterLevelLimit, null);
			return;
		}
		
        Globals.Instance.GUIListener.OnPvpUIShow(false);
    
    }

    public void OnBeachBtnClicked()
    {
		Actor mainActor = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pro=mainActor.m_property.m_mainPro;
		// Applies the same gate as the PvP button, using other-data entry 19 and the beach-head
		// unlock tip.
		OthersData d=Globals.Instance.OtherDataManager.GetOtherData(19);
		if(pro.m_level<d.m_Value)
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.BeachHeadFuncUnlock, null);
			return;
		}
		

        Globals.Instance.GUIListener.OnBeachHeadMainUIShow();
    
    }
}
