/*
 * Displays a paged grid of head icons for every card in CardManager.m_CardData1, 20 per page.
 * Sideways drags change the page. Start scales the windows, widens the panel's clip width by the
 * screen width scale and hooks the drag-finished event. OnShow clears the grid, records the page
 * and, after a short delay, has ShowIcon build that page's icons and recompute the page count.
 * OnDragFinish reads the clip offset to move one page forward or back and resets the panel's
 * position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AllCardHeadUI : CommonUI
{
    public GameObject PanelScrollList;
    public GameObject PanelDraggable;
    public GameObject ParentWnd;
    public UILabel PageLabel;
    public UILabel TotalNumLabel;
    public List<ImageButtonController> m_BtnGroup = new List<ImageButtonController>();
    private UIPanel m_Panel;
    private UIDraggablePanel m_DragPanel;

    /// <summary>
    /// Starts at 1, so no forward page flip is possible until ShowIcon recomputes it from the card
    /// count.
    /// </summary>
    private int m_TotalPage = 1;
    private int m_Page;

    // Use this for initialization
    void Start()
    {
        ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1); 
        PanelScrollList.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);
        m_Panel = PanelDraggable.GetComponent<UIPanel>();
        Vector4 clipRange = m_Panel.clipRange;
        // Only the clip width (z) is scaled; the clip center and height stay as authored.
        clipRange.z *= Globals.Instance.WidthScale;
        m_Panel.clipRange = clipRange;

        m_DragPanel = PanelDraggable.GetComponent<UIDraggablePanel>();
        m_DragPanel.onDragFinished = () => 
        {
            OnDragFinish();
        };

        StartCoroutine(DoRestrictWithinBounds());
    }

    IEnumerator DoRestrictWithinBounds()
    {
        // Pulls the draggable panel back inside its content bounds 0.2 seconds after Start.
        yield return new WaitForSeconds(0.2f);
        m_DragPanel.RestrictWithinBounds(false);
    }

    void Update()
    {
    }

    void OnDragFinish()
    {
        // A drag that leaves the clip center more than 100 units right moves to the next page if
        // one exists; more than 100 units left moves to the previous page. Anything in between
        // changes nothing. For example, with 45 cards (3 pages), a forward drag on page index 2
        // does nothing. Before a page change, the panel position and clip center are reset and the
        // clip size is kept.
        if (m_Panel.clipRange.x > 100)
        {
            int total = m_TotalPage;
            if (m_Page + 1 < total)
            {
                PanelDraggable.transform.localPosition = new Vector3(0, 22, 0);
                m_Panel.clipRange = new Vector4(0, -70, m_Panel.clipRange.z, m_Panel.clipRange.w);
                OnShow(m_Page + 1);
            }
        }
        else if (m_Panel.clipRange.x < -100)
        {
            if (m_Page > 0)
            {
                PanelDraggable.transform.localPosition = new Vector3(0, 22, 0);
                m_Panel.clipRange = new Vector4(0, -70, m_Panel.clipRange.z, m_Panel.clipRange.w);
                OnShow(m_Page - 1);
            }
        }
    }

    public void Init()
    {
        // Needs at least three buttons in m_BtnGroup; only the second is shown pressed.
        m_BtnGroup[0].isPressed = false;
        m_BtnGroup[1].isPressed = true;
        m_BtnGroup[2].isPressed = false;

        OnShow(0);
        m_Page = 0;
    }

    void ClearScrollList()
    {
        // Destroy takes effect at the end of the frame, so the old icons remain children during
        // this loop. DoShow's 0.1 second wait lets them go before ShowIcon adds the new ones.
        int total = PanelScrollList.transform.GetChildCount();
        for (int i = 0; i < total; ++i)
        {
            Transform tf = PanelScrollList.transform.GetChild(i);
            if (tf)
            {
                Object.Destroy(tf.gameObject);
            }
        }
    }

    void OnShow(int page)
    {
        ClearScrollList();
        m_Page = page;
        StartCoroutine(DoShow(page));
    }

    IEnumerator DoShow(int page)
    {
        yield return new WaitForSeconds(0.1f);
        ShowIcon(page);
    }

    void ShowIcon(int page)
    {
        IconManager mgr = Globals.Instance.IconManager;
		List<CardData> cardList = Globals.Instance.CardManager.m_CardData1;
        int num = cardList.Count;
        // The owned and total counts are both the full card count, so the label always reads
        // num/num (100%).
        TotalNumLabel.text = num + "/" + num + "(100%)";

        // Rounds up to whole pages, e.g. 45 cards give 3 pages and 40 give 2; an empty list gives
        // 0, so the page label reads 1/0.
        m_TotalPage = ((num % 20) == 0) ? num / 20 : num / 20 + 1;
        PageLabel.text = (m_Page + 1) + "/" + m_TotalPage;
        string path = "Common/HeadIcon/";
        // Walks at most 20 cards starting at page*20, e.g. page index 2 of 45 cards shows entries
        // 40 to 44.
        for (int i = page * 20, j = 0; i < num && j < 20; ++i, ++j)
        {
			GameObject go = Globals.Instance.CreateCardHelper.CreateCardHeadIcon(cardList[i].m_CardIcon, cardList[i].m_StarLevel);
            // Prefixes the card's 1-based position in the list to the icon's name.
            go.name = (i + 1).ToString() + go.name;
            // A 120x120 collider lets the icon receive touches, and UIDragPanelContents forwards
            // drags on it to the draggable panel.
            BoxCollider bxCollider = go.AddComponent<BoxCollider>();
            if (bxCollider)
            {
                bxCollider.size = new Vector3(120, 120, 1);
            }

            UIDragPanelContents dragContents = go.AddComponent<UIDragPanelContents>();
            go.transform.parent = PanelScrollList.transform;
            go.transform.localPosition = new Vector3(0, 0, 0);
            go.transform.localScale = new Vector3(1, 1, 1);

			// Stores the card id on the icon with level fixed at 1 and an empty head icon name.
			CardHeadInfo info = go.AddComponent<CardHeadInfo>();
			info.m_HeadIcon = string.Empty;
			info.m_CardID = cardList[i].m_CardID;
			info.m_Level = 1;
        }
        UIGrid grid = PanelScrollList.GetComponent<UIGrid>();
        if (grid)
        {
            // Asks the grid to lay out the new children on its next update.
            grid.repositionNow = true;
        }
    }

    public void OnReturnBtnClick()
    {
        Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
    }

    public override void OnClose()
    {
        if (m_OnCommonUIClose != null)
        {
            m_OnCommonUIClose(true);
        }
    }

    public void OnHelpBtnClick()
    {
        Globals.Instance.GUIListener.OnHelpUIShow();
    }

    public void OnGalleryBtnClick()
    {
    }

    public void OnSettingBtnClick()
    {
        Globals.Instance.GUIListener.OnSettingsShow();
    }
}
