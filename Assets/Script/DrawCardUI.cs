/*
 * Builds a vertical, scrolling list of card-draw entries and removes it again with a slide-out
 * animation. Init sets the three tab buttons and starts DoInit. DoInit adds the activities from
 * the received proto, sorted by CompareDrawCard, then one entry for each CardManager card bag
 * whose ID was not already added, pausing briefly between entries. FillData places each entry and
 * routes its draw callback to OnDrawCard, which stores the chosen bag ID and type on the main
 * player. DoInit clears GUIListener.BtnFuncLocked half a second after the list is built, and
 * DoClose clears the list before returning to the main page.
 */
using UnityEngine;
using System.Collections;

public class DrawCardUI : CommonUI 
{	
	public System.Collections.Generic.List<ImageButtonController> m_BtnGroup = new System.Collections.Generic.List<ImageButtonController>();
    public GameObject PanelScrollList;
    public GameObject DraggablePanel;
    public GameObject ItemDrawCardPrefab;
    public GameObject ParentWnd;
    public UIScrollBar m_ScrollBar;
    // Use this for initialization
    void Start()
    {
        ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
        PanelScrollList.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
		
		UIPanel clipPanel = DraggablePanel.GetComponent<UIPanel>();
		Vector4 clipRange = clipPanel.clipRange;
		// The clip width (z) is multiplied by the same width factor as the list, so the visible
		// area matches the stretched content; for example, a width of 600 at scale 1.2 becomes
		// 720.
		clipRange.z = clipRange.z * Globals.Instance.WidthScale;
		clipPanel.clipRange = clipRange;
    }

    // Update is called once per frame
    void Update()
    {
    }	

	IEnumerator DoClearPanelList()
	{
		// The child count is read once. The first loop starts a slide to local x 620 for each
		// child, 0.03 s apart. The second loop then destroys the child at each of those indices.
		// Unity's Destroy takes effect after the frame, so the indices stay valid during the loop.
		int count = PanelScrollList.transform.GetChildCount();
		for(int i = 0; i < count; ++i)
		{
			Transform child = PanelScrollList.transform.GetChild(i);
			if(child)
			{
				iTween.MoveTo(child.gameObject, iTween.Hash("x", 620, "time", 0.3f, "islocal", true));
				yield return new WaitForSeconds(0.03f);
			}
		}
		for(int i = 0; i < count; ++i)
		{
			Transform child = PanelScrollList.transform.GetChild(i);
			if(child)
			{
				Destroy(child.gameObject);
			}
		}			
	}
	
	public void Init(myth.CardDrawActivitiesProto info, bool bNewGuide)
	{			
		// Tab 1 shows as pressed and tabs 0 and 2 as released, so m_BtnGroup needs at least three
		// entries.
		m_BtnGroup[0].isPressed = false;
		m_BtnGroup[1].isPressed = true;
		m_BtnGroup[2].isPressed = false;
		
		StartCoroutine(DoInit(info, bNewGuide));
	}
	
	IEnumerator DoInit(myth.CardDrawActivitiesProto info, bool bNewGuide)
	{
		CardManager cMgr = Globals.Instance.CardManager;
		
		UIDraggablePanel dpanel = DraggablePanel.GetComponent<UIDraggablePanel>();
		if(dpanel != null)
		{
			// Restriction is turned off while entries are added one by one and turned back on once
			// all are placed.
			dpanel.restrictWithinPanel = false;
		}		
		
		// tempList holds the activity card-draw IDs so the bag loop can skip bags already shown.
		// index carries over across both loops, so two activities take indices 0 and 1 and the
		// first remaining bag lands at index 2.
		System.Collections.Generic.List<int> tempList = new System.Collections.Generic.List<int>();
		int index = 0;
		if(info != null)
		{
			System.Collections.Generic.List<CardDrawActivityInfo> actvitiyList = new System.Collections.Generic.List<CardDrawActivityInfo>();
			int count1 = info.cardDrawActivities.Count;
			for(int i = 0; i < count1; ++i)
			{
				CardDrawActivityInfo activityInfo = new CardDrawActivityInfo();
				activityInfo.SetActivityInfo(info.cardDrawActivities[i]);
				
				actvitiyList.Add(activityInfo);
			}
			if(actvitiyList.Count > 0)
			{
				actvitiyList.Sort(new CompareDrawCard());
			}
			for(int i = 0; i < count1; ++i)				
			{			
				tempList.Add(actvitiyList[i].cardDrawID);
				FillData(actvitiyList[i].cardDrawID, actvitiyList[i], index, bNewGuide);
				index++;
				yield return new WaitForSeconds(0.03f);
			}
		}
		
		// This variable refers to the manager's own list, so the sort reorders CardManager's data
		// in place.
		System.Collections.Generic.List<CardBagData> m_CardBagDatas = cMgr.m_CardBagDatas;
		m_CardBagDatas.Sort(new CompareCardBag());
		
		int count = m_CardBagDatas.Count;
		for(int i = 0; i < count; ++i)
		{
			if(tempList.Contains(m_CardBagDatas[i].m_ID))
			{
				continue;					
			}
			FillData(m_CardBagDatas[i].m_ID, null, index, bNewGuide);
			yield return new WaitForSeconds(0.03f);			
			index++;
		}
		
		if(dpanel != null)
		{
			dpanel.restrictWithinPanel = true;
		}
		
		UIGrid grid = PanelScrollList.GetComponent<UIGrid>();
		if(grid)
		{
			grid.repositionNow = true;
		}
		
		// In new-guide mode the scroll bar is reset to its start 0.1 s later, after the grid has
		// been repositioned.
		if(bNewGuide)
		{
			StartCoroutine(OnNewGuideScrollBarSet());
		}
		
        yield return new WaitForSeconds(0.5f);
        // FuncBtn handlers return early while this flag is set, so menu buttons stay blocked until
        // the list has finished loading.
        Globals.Instance.GUIListener.BtnFuncLocked = false;
	}
	
	IEnumerator OnNewGuideScrollBarSet()
	{
		yield return new WaitForSeconds(0.1f);	
		m_ScrollBar.scrollValue = 0.0f;
	}
	
	/// <summary>
	/// Each entry sits at local y = -index * 230; for example, index 3 goes to -690. Outside
	/// new-guide mode it also slides in from x 600. Data and the draw callback are set only when
	/// CardManager has a bag for the ID. info is null for bags with no activity.
	/// </summary>
	void FillData(int cardDrawID, CardDrawActivityInfo info, int index, bool bNewGuide)
	{
		CardManager cMgr = Globals.Instance.CardManager;
		
		GameObject Item = Instantiate(ItemDrawCardPrefab) as GameObject;
		if(Item)
		{
			Item.transform.parent = PanelScrollList.transform;
			Item.transform.localPosition = new Vector3(0.0f, (float)(-index * 230),  0.0f);
			Item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			if(bNewGuide == false)
			{
				iTween.MoveFrom(Item, iTween.Hash("x", 600, "time", 0.1f, "islocal", true));
			}

			CardBagData cardBagInfo = cMgr.GetCardBagData(cardDrawID);
			if(cardBagInfo != null)
			{			
				ItemDrawCard draw = Item.GetComponent<ItemDrawCard>();
				if(draw)
				{
					draw.SetData(cardBagInfo, info);
					draw.m_OnDrawCard = (id, type)=>
					{
						OnDrawCard(id, type);
					};
				}
			}			
		}		
	}
	
	/// <summary>
	/// Only records the selection on the main player's card property; nothing is sent from here.
	/// </summary>
	public void OnDrawCard(int id, int type)
	{
		Actor Main = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyCard CardPro = Main.m_property.m_CardPro;		
		CardPro.m_CardBagID = id;
		CardPro.m_CardType = type;
	}
				
	IEnumerator DoClose()
	{
		// Waits until the entries have been destroyed before switching back to the main page.
		yield return StartCoroutine(DoClearPanelList());			
		Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
	}
	
	public void OnReturnBtnClick()
	{
		StartCoroutine(DoClose());
	}
	
	public override void OnClose()
	{
		// Reports the close with true, but only when a listener is attached.
		if(m_OnCommonUIClose != null)
		{
			m_OnCommonUIClose(true);
		}
	}
	
	public void OnVipBtnClick()
	{			
		Globals.Instance.GUIListener.OnShopUIShow();
	}
	
	public void OnRewardBtnClick()
	{
		StartCoroutine(DoOnVipGiftBtnClick());
	}
	
	/// <summary>
	/// Asks GUIListener to show the active UI, then polls once per frame until activeUI exists
	/// before calling InitVipGift on it.
	/// </summary>
	IEnumerator DoOnVipGiftBtnClick()
	{
		Globals.Instance.GUIListener.OnActiveUIShow(null, false);
		
		while(true)
		{
			if(Globals.Instance.GUIListener.activeUI != null)			
			{				
				break;
			}
			yield return 0;
		}
		
		Globals.Instance.GUIListener.activeUI.InitVipGift();
	}	
}
