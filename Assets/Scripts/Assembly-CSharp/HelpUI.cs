/*
 * Shows a help screen with two modes: a scrolling list of entries built from
 * HelpManager.m_HelpDatas, and a content view for one entry. Init and DoInit build the list.
 * Clicking an item runs InitData, which slides the list out and fills DescLabel, and
 * OnReturnBtnClick rebuilds the list. ClearPanelList is shared by every transition and by closing,
 * so the staggered slide-out finishes before children are destroyed or the close callback fires.
 * m_HelpUIType records which mode is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HelpUI : CommonUI
{
    public enum HelpUIType
    {
        HUT_HelpList = 0,
        HUT_HelpContent = 1,
    }

    #region UIs
    public UILabel DescLabel;
    public UIButton mBtnReturn;
    public GameObject PanelScroll;
    public GameObject DraggablePanel;
    public GameObject PanelScroll1;
    public GameObject DraggablePanel1;

    #endregion
    public GameObject HelpListWnd;
    public GameObject HelpContentWnd;
    public GameObject ParentWnd;

    public GameObject ItemHelpPrefab;
    public List<ImageButtonController> m_BtnGroup = new List<ImageButtonController>();
    public UIScrollBar m_MainScrollBar;
    public UIScrollBar m_SubScrollBar;

    /// <summary>
    /// Set only by UpdateLayout; OnReturnBtnClick acts only when it is HUT_HelpContent.
    /// </summary>
    HelpUIType m_HelpUIType;
	// Use this for initialization
	void Start ()
	{
	    // Stretches the windows horizontally by WidthScale and widens each panel's clip width
	    // (clipRange.z) by the same factor. For example, a 600-wide clip with WidthScale 1.2
	    // becomes 720, so the visible area matches the stretched content.
	    ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);
	    PanelScroll.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);
	    PanelScroll1.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);

	    UIPanel panel1 = DraggablePanel.GetComponent<UIPanel>();
	    Vector4 clip1 = panel1.clipRange;
	    clip1.z *= Globals.Instance.WidthScale;
	    panel1.clipRange = clip1;

        panel1 = DraggablePanel1.GetComponent<UIPanel>();
        clip1 = panel1.clipRange;
        clip1.z *= Globals.Instance.WidthScale;
        panel1.clipRange = clip1;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    /// <summary>
    /// Shows exactly one of the two windows and its matching scrollbar, then records the mode.
    /// </summary>
    void UpdateLayout(HelpUIType type)
    {
        if (type == HelpUIType.HUT_HelpList)
        {
            HelpListWnd.SetActiveRecursively(true);
            HelpContentWnd.SetActiveRecursively(false);
            m_MainScrollBar.gameObject.SetActiveRecursively(true);
            m_SubScrollBar.gameObject.SetActiveRecursively(false);
        }
        else if (type == HelpUIType.HUT_HelpContent)
        {
            HelpListWnd.SetActiveRecursively(false);
            HelpContentWnd.SetActiveRecursively(true);
            m_MainScrollBar.gameObject.SetActiveRecursively(false);
            m_SubScrollBar.gameObject.SetActiveRecursively(true);
        }

        m_HelpUIType = type;
    }

    IEnumerator ClearPanelList()
    {
        UIDraggablePanel dpanel = DraggablePanel.GetComponent<UIDraggablePanel>();
        if (dpanel != null)
        {
            // Turned off while items slide outside the clip area, so the draggable panel does not
            // pull them back mid-animation; it is restored at the end.
            dpanel.restrictWithinPanel = false;
        }
        for (int i = 0; i < PanelScroll.transform.childCount; ++i)
        {
            Transform child = PanelScroll.transform.GetChild(i);

            if (child)
            {
                // Each child slides to local x 620 over 0.1 s, starting 0.03 s after the previous
                // one.
                iTween.MoveTo(child.gameObject, iTween.Hash("x", 620, "time", 0.10f, "islocal", true));
                yield return new WaitForSeconds(0.03f);
            }
        }

        // Gives the last tween time to finish before the children are removed.
        yield return new WaitForSeconds(0.10f);
        for (int i = 0; i < PanelScroll.transform.childCount; ++i)
        {
            Transform child = PanelScroll.transform.GetChild(i);

            if (child)
            {
                // Destroy takes effect at the end of the frame, so childCount and the child
                // indices stay stable through this loop.
                Destroy(child.gameObject);
            }
        }

        if (dpanel != null)
        {
            dpanel.restrictWithinPanel = true;
        }
    }

    public void Init()
    {
        m_BtnGroup[0].isPressed = true;
        m_BtnGroup[1].isPressed = false;
        m_BtnGroup[2].isPressed = false;

        mBtnReturn.gameObject.SetActiveRecursively(false);
        StartCoroutine(DoInit());
    }

    IEnumerator DoInit()
    {
        yield return StartCoroutine(ClearPanelList());

        HelpManager hMgr = Globals.Instance.HelpManager;

        Transform tfPanelList = HelpListWnd.transform.Find("Panel-ScrollList");
        if (tfPanelList)
        {
            UIPanel panel = tfPanelList.GetComponent<UIPanel>();
            if (panel)
            {
                // Zeroes the clip offset and moves the list back to its start position, undoing
                // any scrolling from the last visit.
                panel.clipRange = new Vector4(0, 0, panel.clipRange.z, panel.clipRange.w);
            }

            tfPanelList.localPosition = new Vector3(-254, -320, 0);
        }

        UpdateLayout(HelpUIType.HUT_HelpList);
        UIDraggablePanel dpanel = DraggablePanel.GetComponent<UIDraggablePanel>();
        if (dpanel != null)
        {
            dpanel.restrictWithinPanel = false;
        }
        
        int i = 0;
        foreach (HelpData data in hMgr.m_HelpDatas)
        {
            GameObject go = Instantiate(ItemHelpPrefab) as GameObject;
            if (go)
            {
                go.transform.parent = PanelScroll.transform;
                // Stacks items 135 units apart downward, so the third item (i = 2) sits at y -270.
                // i grows only when an item was created, so no gaps appear.
                go.transform.localPosition = new Vector3(0, -i * 135, 0);
                go.transform.localScale = new Vector3(1, 1, 1);

                iTween.MoveFrom(go, iTween.Hash("x", 600, "time", 0.10f, "islocal", true));
                yield return new WaitForSeconds(0.030f);

                ItemHelp script = go.GetComponent<ItemHelp>();
                if (script != null)
                {
                    script.SetData(data);
                    // Opening an entry also shows the return button and scrolls the content view
                    // back to the top.
                    script.m_OnItemClick = (int index) =>
                        {
                            OnItemClick(index);
                            mBtnReturn.gameObject.SetActiveRecursively(true);
                            m_SubScrollBar.scrollValue = 0;
                        };
                }

                ++i;
            }
        }

        yield return new WaitForSeconds(0.10f);
        if (dpanel != null)
        {
            dpanel.restrictWithinPanel = true;
        }
        UIGrid grid = PanelScroll.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.repositionNow = true;
        }

        // BtnFuncLocked is cleared only here, half a second after the list settles.
        yield return new WaitForSeconds(0.50f);
        Globals.Instance.GUIListener.BtnFuncLocked = false;
    }

    /// <summary>
    /// Slides the list out, switches to content mode and fills DescLabel from the entry at index. A
    /// null entry leaves the previous text in place.
    /// </summary>
    IEnumerator InitData(int index)
    {
        yield return StartCoroutine(ClearPanelList());

        HelpManager hMgr = Globals.Instance.HelpManager;

        UpdateLayout(HelpUIType.HUT_HelpContent);
        HelpData hd = hMgr.GetHelpData(index);
        if (hd != null)
        {
            DescLabel.text = hd.m_content;

            BoxCollider box = DescLabel.GetComponent<BoxCollider>();
            if (box == null)
            {
                box = DescLabel.gameObject.AddComponent<BoxCollider>();
            }
            // Sizes the collider to the label's rendered size and shifts its center right and down
            // by half. For example, a 400 x 900 label gets center (200, -450), so the box spans
            // the text from its origin.
            box.size = new Vector3(DescLabel.relativeSize.x, DescLabel.relativeSize.y, 1);
            box.center = new Vector3(DescLabel.relativeSize.x / 2, -DescLabel.relativeSize.y / 2, 0);

            Utility.DebugLog("size:" + DescLabel.relativeSize, this);
        }

        UIGrid grid = PanelScroll1.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.repositionNow = true;
        }
    }

    void OnItemClick(int index)
    {
        StartCoroutine(InitData(index));
    }

	public void OnReturnBtnClick()
	{
		// Ignored while the list is already shown; otherwise it rebuilds the list and scrolls it
		// to the top.
		if(m_HelpUIType == HelpUIType.HUT_HelpContent)
		{
			Init();
			m_MainScrollBar.scrollValue = 0;
		}
	}

	public override void OnClose()
	{
        StartCoroutine(DoOnClose());
	}

    /// <summary>
    /// The close callback fires only after the slide-out and destruction finish.
    /// </summary>
    IEnumerator DoOnClose()
    {
        yield return StartCoroutine(ClearPanelList());

        if (m_OnCommonUIClose != null)
        {
            m_OnCommonUIClose(true);
        }
    }

    public void OnHelpBtnClick()
    {
    }

    public void OnGalleryBtnClick()
    {
        Globals.Instance.GUIListener.OnAllCardHeadUIShow();
    }

	public void OnSettingBtnClick()
	{
        Globals.Instance.GUIListener.OnSettingsShow();
	}
}
