/*
 * Shop screen with two views, a consumption list and a VIP privilege page. UpdateLayout switches
 * between them, swaps their scroll bars and records the current view in m_ShopType. Init plays an
 * entry sequence: it resets the tab buttons, shows the consumption view, rebuilds the VIP level
 * digits and experience bar, slides the bill items in one by one, resets the drag panel and
 * finally clears GUIListener's button lock. The check-VIP and return buttons move between the
 * views and change BtnSprite and the VIP scroll position. Several steps run as coroutines with
 * short waits, so their effects land a little after the call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopUI : CommonUI
{
    public enum ShopType
    {
        /// <summary>
        /// 消费界面
        /// </summary>
        ST_Consume,
        /// <summary>
        /// VIP界面
        /// </summary>
        ST_VIP,
    }

    public GameObject ConsumeWnd;
    public GameObject VipWnd;

    public GameObject ParentWnd;

    public GameObject PanelViptqScroll;
    public GameObject PanelItemScroll;

    public GameObject VipSlot;

    public GameObject PanelDraggable;

    public UISlider ExpProgressBar;

    public UIScrollBar ScrollBar;
    public UIScrollBar ScrollBar1;

    public GameObject ItemVipPrefab;

    public UILabel VipExp;
    public UILabel VipDescLabel;

    public UISprite BtnSprite;

    public GameObject[] billitems;

    public UIAtlas ShopAtlas;


    /// <summary>
    /// Player clock time of the last gacha request sent, used by OnGachaBtnClick to throttle
    /// repeats; it starts at 0.
    /// </summary>
    double	m_preCurTimeMillisecond;

    /// <summary>
    /// VIP level copied from the player in OnVipShow; it picks the next-level threshold and the VIP
    /// scroll position.
    /// </summary>
    public int	m_CurLevel;
    public ShopType	m_ShopType;
    /// <summary>
    /// Tab buttons; DoInit needs at least three entries and leaves only the first pressed.
    /// </summary>
    public List<ImageButtonController> m_BtnGroup = new List<ImageButtonController>();

    void Start()
    {
        // Only the X axis is stretched by the screen width factor, so widths follow the screen
        // while heights stay unchanged.
        ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1f, 1f);

        PanelItemScroll.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1f, 1f);
        PanelViptqScroll.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1f, 1f);

        UIPanel panel = ConsumeWnd.GetComponent<UIPanel>();
        Vector4 vec = panel.clipRange;
        // In NGUI, clipRange.z is the clip width, so the visible area widens by the same factor as
        // the scaled content.
        vec.z *= Globals.Instance.WidthScale;
        panel.clipRange = vec;

        panel = VipWnd.GetComponent<UIPanel>();
        vec = panel.clipRange;
        vec.z *= Globals.Instance.WidthScale;
        panel.clipRange = vec;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only one view and its matching scroll bar are active at a time; any other value changes no
    /// objects but is still stored.
    /// </summary>
    void UpdateLayout(ShopType type)
    {
        if (type == ShopType.ST_Consume)
        {
            ConsumeWnd.SetActiveRecursively(true);
            VipWnd.SetActiveRecursively(false);
            ScrollBar.gameObject.SetActiveRecursively(true);
            ScrollBar1.gameObject.SetActiveRecursively(false);
        }
        else if (type == ShopType.ST_VIP)
        {
            ConsumeWnd.SetActiveRecursively(false);
            VipWnd.SetActiveRecursively(true);
            ScrollBar.gameObject.SetActiveRecursively(false);
            ScrollBar1.gameObject.SetActiveRecursively(true);
        }
        m_ShopType = type;
    }

	/// <summary>
	/// Only waits 0.1 s; DoOnViptqShow yields on it, which delays the switch to the VIP view.
	/// </summary>
	IEnumerator	DoClearMailList() {
		yield return new WaitForSeconds(0.1f);
	}

    public void Init()
    {
        StartCoroutine(DoInit());
    }

    IEnumerator DoInit()
    {
        m_BtnGroup[0].isPressed = true;
        m_BtnGroup[1].isPressed = false;
        m_BtnGroup[2].isPressed = false;
        // Starting on the consumption view means the check-VIP and return buttons act on
        // ST_Consume next.
        UpdateLayout(ShopType.ST_Consume);
        OnVipShow();

        for (int i = 0; i < billitems.Length; i++)
        {
            // Rows are 135 units apart going down, so item 0 sits at y 0 and item 2 at y -270.
            billitems[i].transform.localPosition = new Vector3(0f, (float)(-i * 135), 0f);
            billitems[i].transform.localScale = new Vector3(1f, 1f, 1f);

            // MoveFrom starts each item 600 units to the right and tweens it back over 0.1 s. The
            // 0.03 s yield below staggers the items into a cascade.
            iTween.MoveFrom(billitems[i], iTween.Hash("x", 600, "time", 0.1f, "islocal", true));
            ItemConsume item = billitems[i].GetComponent<ItemConsume>();
            item.Init();
            yield return new WaitForSeconds(0.03f);
        }

        // ResetPanel runs after all items are placed and returns the scroll panel and its grid to
        // their start offsets.
        ResetPanel();

        yield return new WaitForSeconds(0.5f);

        // Button input stays locked until the last slide-in has had half a second to finish.
        Globals.Instance.GUIListener.BtnFuncLocked = false;
    }

    private void ResetPanel()
    {
        // A dragged NGUI panel shifts both its position and its clip center, so both are set back
        // together to restore the unscrolled view.
        UIPanel panel = PanelDraggable.GetComponent<UIPanel>();
        if (null != panel)
        {
            panel.clipRange = new Vector4(-8f, 0f, panel.clipRange.z,
                panel.clipRange.w);
        }
        PanelDraggable.transform.localPosition = new Vector3(0f, -148f, -2f);

        // The grid child is optional; when it is absent, only the panel itself is reset.
        Transform child = PanelDraggable.transform.Find("UIGrid");
        if (child)
        {
            child.localPosition = new Vector3(0f, 144f, 0f);
        }
    }

    /// <summary>
    /// Reads the main player's VIP info and clears the old digit sprites before UpdateVipData adds
    /// new ones.
    /// </summary>
    public void OnVipShow()
    {
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain playerPro = player.m_property.m_mainPro;
        OtherDataManager oMgr = Globals.Instance.OtherDataManager;
        VipInfo vip = playerPro.m_VipInfo;

        m_CurLevel = (int)vip.level;
        // Every UISprite on VipSlot or below it is destroyed; Destroy takes effect at the end of
        // the frame.
        UISprite[] icons = VipSlot.gameObject.GetComponentsInChildren<UISprite>();
        if (icons != null && icons.Length > 0)
        {
            foreach (UISprite icon in icons)
            {
                Object.Destroy(icon.gameObject);
            }
        }

        StartCoroutine(UpdateVipData(oMgr, vip));
    }

    IEnumerator UpdateVipData(OtherDataManager oMgr, VipInfo vipInfo)
    {
        Utility.DebugLog(" vip.level:" + vipInfo.level, null);
        yield return new WaitForSeconds(0.1f);

        GameObject vipIcon = null;
        // Two-digit levels get two digit icons, tens at x 0 and ones at x 30, so level 12 shows 1
        // and 2. Lower levels get a single icon at x 0.
        if (vipInfo.level >= 10)
        {
            vipIcon = Globals.Instance.IconManager.GetVipNumberIcon((int)vipInfo.level / 10);
            if (vipIcon)
            {
                vipIcon.name = "vipnum1";
                vipIcon.transform.parent = this.VipSlot.transform;
                vipIcon.transform.localPosition = new Vector3(0f, 0f, 0f);
            }

            vipIcon = Globals.Instance.IconManager.GetVipNumberIcon((int)vipInfo.level % 10);
            if (vipIcon)
            {
                vipIcon.name = "vipnum2";
                vipIcon.transform.parent = this.VipSlot.transform;
                vipIcon.transform.localPosition = new Vector3(30f, 0f, 0f);
            }
        }
        else
        { 
            vipIcon = Globals.Instance.IconManager.GetVipNumberIcon((int)vipInfo.level % 10);
            if (vipIcon)
            {
                vipIcon.name = "vipnum1";
                vipIcon.transform.parent = this.VipSlot.transform;
                vipIcon.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
        }
        // The bar shows progress toward the next level. With exp 300 and a next-level m_Gold of
        // 1000, it reads "300/1000" at 0.3. Without data for the next level, the label and bar
        // keep their old values.
        VipData vipData = oMgr.GetVipData(m_CurLevel + 1);
        if (null != vipData)
        {
            VipExp.text = vipInfo.exp + "/" + vipData.m_Gold;
            ExpProgressBar.sliderValue = (float)vipInfo.exp / (float)vipData.m_Gold;
        }
    }

    void OnViptqShow(int level)
    {
        StartCoroutine(DoOnViptqShow(level));
    }

    IEnumerator DoOnViptqShow(int level)
    {
        yield return StartCoroutine(DoClearMailList());
        UpdateLayout(ShopType.ST_VIP);

        OtherDataManager oMgr = Globals.Instance.OtherDataManager;
        string desc = string.Empty;
        // Each VIP level except 0 adds a yellow "VIPn" heading and white description text, using
        // NGUI's [rrggbb] color tags.
        foreach (VipData vip in oMgr.m_VipsData)
        {
            if (0 == vip.m_VipLevel)
            {
                continue;
            }
            desc += "\n[fff900]VIP" + vip.m_VipLevel;
            desc += "\n[ffffff]";
            desc += vip.m_VipDesc;
            desc += "\n";
        }
        VipDescLabel.text = desc;
        // The collider matches the label's relative size and is centered at half the width, so it
        // spans from the label origin to its right edge. A missing collider is added once and then
        // reused.
        BoxCollider bc = VipDescLabel.GetComponent<BoxCollider>();
        if (null == bc)
        {
            bc = VipDescLabel.gameObject.AddComponent<BoxCollider>();
        }
        bc.size = new Vector3(VipDescLabel.relativeSize.x, VipDescLabel.relativeSize.y, 1f);
        bc.center = new Vector3(VipDescLabel.relativeSize.x / 2, 0f, 0f);
        Utility.DebugLog("size:" + VipDescLabel.relativeSize, this);

        UIGrid grid = PanelViptqScroll.GetComponent<UIGrid>();
        if (grid)
        {
            // Asks the grid to lay out its children again after the label changed size.
            grid.repositionNow = true;
        }
    }

    public void OnCheckVipClick()
    {
        // Toggles between the views; the ShopAtlas sprite index sets the button's look for the
        // view being opened.
        if (m_ShopType == ShopType.ST_Consume)
        {
            OnViptqShow(0);
            BtnSprite.spriteName = ShopAtlas.spriteList[39].name;
        }
        else if (m_ShopType == ShopType.ST_VIP)
        {
            UpdateLayout(ShopType.ST_Consume);
            BtnSprite.spriteName = ShopAtlas.spriteList[17].name;
        }

        // This runs in both directions, so the VIP scroll bar is also set when going back to the
        // consumption view.
        StartCoroutine(DoSetCheckVipScrollBar());
    }

    IEnumerator DoSetCheckVipScrollBar()
    {
        yield return new WaitForSeconds(0.2f);

        // Scrolls the VIP list 0.095 per level above 1, so level 5 gives 0.38. The 0.2 s wait lets
        // the view switch and grid reposition happen first.
        ScrollBar1.scrollValue = 0.095f * (m_CurLevel - 1);
    }

    public void OnReturnBtnClick()
    {
        // From the VIP view, return re-runs the whole Init sequence rather than only switching the
        // layout.
        if (m_ShopType == ShopType.ST_Consume)
        {
            Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
        }
        else if (m_ShopType == ShopType.ST_VIP)
        {
            Init();
            BtnSprite.spriteName = ShopAtlas.spriteList[17].name;
        }
    }

    public override void OnClose()
    {
        // The close callback is optional and receives true.
        if (null != m_OnCommonUIClose)
        {
            m_OnCommonUIClose(true);
        }
    }

    public void OnGachaBtnClick()
    {
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain playerPro = player.m_property.m_mainPro;
        // Requests are throttled by the player's clock. If the last request was sent at 1000 ms, a
        // click at 1300 is ignored, and one at 1600 is sent and becomes the new reference.
        if (playerPro.CurTimeMillisecond - m_preCurTimeMillisecond > 500)  // ms
        {
            // 请求当前运营活动
            NetSender.Instance.SendCardDrawActivityListCmd();
            m_preCurTimeMillisecond = playerPro.CurTimeMillisecond;
        }
    }

    public void OnRewardBtnClick()
    {
        Globals.Instance.GUIListener.OnActiveUIVipRewardShow();
    }

    IEnumerator DoOnVipGiftBtnClick()
    {
        // Opens the active UI, then polls once per frame until GUIListener exposes it, because it
        // may not exist right after the call. Only then does it fill in the VIP gift content.
        Globals.Instance.GUIListener.OnActiveUIShow(null, false);
        while (true)
        {
            if (null != Globals.Instance.GUIListener.activeUI)
            {
                break;
            }
            yield return 0;
        }
        ActiveUI vipGift = Globals.Instance.GUIListener.activeUI;
        vipGift.InitVipGift();
    }
}
