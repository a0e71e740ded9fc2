/*
 * Drives one scrollable list window that can show four views: the normal activity list, the items
 * inside one activity, consecutive sign-in rewards and VIP gift rewards. Each public Init method
 * sets the top frame and button groups, records the view in m_UIType and starts a coroutine. That
 * coroutine first empties the list (DoClearPanelScrollList, which waits and then calls
 * ResetPanel), waits again, and then creates one row per entry, 135 units apart. The component
 * registers as an observer of the main player in Start and unregisters in OnDestroy. m_initTime is
 * shared by TimeCoolDownChk and DoInit, so server requests and the return button are limited to
 * one per second of player clock time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActiveUI : CommonUI, IObserver
{
    /// <summary>
    /// Row prefab for the main activity list; the other three views all use ItemActiveChildPrefab
    /// instead.
    /// </summary>
    public GameObject ItemActivePrefab;
    public GameObject ItemActiveChildPrefab;
    /// <summary>
    /// Parent of every generated row; clearing the list destroys all of its children.
    /// </summary>
    public GameObject PanelScrollList;
    /// <summary>
    /// Carries the UIPanel and UIDraggablePanel whose position, clip range and momentum ResetPanel
    /// puts back.
    /// </summary>
    public GameObject DraggablePanel;
    public GameObject ParentWnd;
    public UIScrollBar m_ScrollBar;
    public GameObject TopFrameGroup;

    /// <summary>
    /// Only indices 0 to 2 of each group are used, by TopBtnEnable and the Init methods, so each
    /// list needs at least three entries.
    /// </summary>
    public List<ImageButtonController> m_BtnGroupActive = new List<ImageButtonController>();
    public List<ImageButtonController> m_BtnGroupShop = new List<ImageButtonController>();
    public enum ButtonGroupType
    {
        BG_Active,
        BG_Shop,
    }

    private long m_OperateTime = 0;
    /// <summary>
    /// Player-clock millisecond time of the last accepted action; TimeCoolDownChk compares against
    /// it and moves it forward.
    /// </summary>
    private double m_initTime = 0;

    /// <summary>
    /// Id of the last activity row the user entered; it is recorded even when the request is
    /// suppressed by the cooldown.
    /// </summary>
    private int m_ActID = -1;

    public enum UIType
    {
        UI_Main,
        UI_Child,
        UI_Sign,
        UI_VipGift,
    }
    /// <summary>
    /// The current view; OnReturnBtnClick uses it to choose between closing and asking the server,
    /// and NormalActivityGotten only acts in UI_Child.
    /// </summary>
    private UIType m_UIType = UIType.UI_Main;

    // Use this for initialization
    void Start()
    {
        // Registration lets the player call Refresh; OnDestroy removes it again.
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        player.Register(this);

        // Stretches the window and the list horizontally by WidthScale.
        ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1f, 1f);
        PanelScrollList.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1f, 1f);
        UIPanel up = DraggablePanel.GetComponent<UIPanel>();
        // The z component of clipRange is the clip width, so scaling it keeps the visible area
        // matched to the stretched list; for example, 640 at WidthScale 1.25 becomes 800.
        Vector4 cr = up.clipRange;
        cr.z *= Globals.Instance.WidthScale;
        up.clipRange = cr;

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Tells the player which observer category this component is.
    /// </summary>
    public ObserverType GetType()
    {
        return ObserverType.OT_ActiveUI;
    }

    /// <summary>
    /// The id is read as a RefreshType; ids other than RT_ContSign and RT_VipGift change nothing.
    /// </summary>
    public void Refresh(IObservable obs, int id)
    {
        switch ((RefreshType)(id))
        {
            case RefreshType.RT_ContSign:
                InitContSign();
                break;
            case RefreshType.RT_VipGift:
                InitVipGift();
                break;
        }
    }

    public enum RefreshType
    {
        RT_ContSign,
        RT_VipGift,
    }

    /// <summary>
    /// Destroy takes effect only at the end of the frame, so the children stay in place and
    /// indexing by i across the loop still reaches each one. The 0.1 second wait lets them go
    /// before ResetPanel scrolls back to the top.
    /// </summary>
    IEnumerator DoClearPanelScrollList()
    {
        int childCount = PanelScrollList.transform.GetChildCount();
        for (int i = 0; i < childCount; i++)
        {
            Transform childItem = PanelScrollList.transform.GetChild(i);
            if (childItem)
            {
                GameObject.Destroy(childItem.gameObject);
            }
        }

        yield return new WaitForSeconds(0.1f);

        ResetPanel();
        
    }

    /// <summary>
    /// Shows or hides the first three buttons of the chosen group, including their children.
    /// </summary>
    void TopBtnEnable(ButtonGroupType groupType, bool flag)
    {
        for (int j = 0; j < 3; j++)
        {
            if (groupType == ButtonGroupType.BG_Active)
            {
                m_BtnGroupActive[j].gameObject.SetActiveRecursively(flag);
            }
            else if (groupType == ButtonGroupType.BG_Shop)
            {
                m_BtnGroupShop[j].gameObject.SetActiveRecursively(flag);
            }
        }
    }

    /// <summary>
    /// Main activity view: top frame hidden, activity buttons shown with the third one pressed,
    /// shop buttons hidden.
    /// </summary>
    public void Init(myth.NormalActivitiesProto info)
    {
        TopFrameGroup.SetActiveRecursively(false);

        TopBtnEnable(ButtonGroupType.BG_Active, true);
        TopBtnEnable(ButtonGroupType.BG_Shop, false);

        m_BtnGroupActive[0].isPressed = false;
        m_BtnGroupActive[1].isPressed = false;
        m_BtnGroupActive[2].isPressed = true;

        StartCoroutine(DoInit(info));
        m_UIType = UIType.UI_Main;
    }

    /// <summary>
    /// Turns a count of seconds into a localized string: whole minutes below an hour, whole hours
    /// below a day, whole days otherwise. bEnd picks the "ends in" template family over the "starts
    /// in" one. Examples: 30 s gives 0 minutes, which is raised to 1; 5400 s gives 90 minutes, so 1
    /// hour by integer division; 200000 s gives 55 hours, so 2 days. The start-style family has no
    /// day template, so a start two or more days away returns an empty string.
    /// </summary>
    string GetTimeDesc(int time, bool bEnd)
    {
        LangManager lang = Globals.Instance.LangManager;
        string strTime = string.Empty;
        string[] strArgs = new string[1];
        int time1 = time / 60;
        if (time1 < 60)
        {
            if (time1 == 0)
                time1 = 1;
            strArgs[0] = time1.ToString();
            if(bEnd)
                strTime = lang.GetStringWithArgs(71, strArgs);
            else
                strTime = lang.GetStringWithArgs(42, strArgs);
        }
        else
        {
            int time2 = time1 / 60;
            if (time2 < 24)
            {
                strArgs[0] = time2.ToString();
                if (bEnd)
                    strTime = lang.GetStringWithArgs(72, strArgs);
                else
                    strTime = lang.GetStringWithArgs(43, strArgs);
            }
            else
            {
                int time3 = time2 / 24;
                strArgs[0] = time3.ToString();
                if (bEnd)
                    strTime = lang.GetStringWithArgs(73, strArgs);
            }
        }

        return strTime;
    }

    /// <summary>
    /// Orders activities with no positive endTime first, then everything else by rising startTime.
    /// For example, (end 0, start 500) sorts before (end 900, start 100), and two timed activities
    /// with starts 100 and 500 keep that order.
    /// </summary>
    public static int CompareActivity(myth.NormalActivityProto act1, myth.NormalActivityProto act2)
    {
        if (act1.endTime <= 0 && act2.endTime > 0)
            return -1;
        else if (act1.endTime > 0 && act2.endTime <= 0)
            return 1;
        else if (act1.startTime > act2.startTime)
            return 1;
        else if (act1.startTime < act2.startTime)
            return -1;
        return 0;
    }

    IEnumerator DoInit(myth.NormalActivitiesProto info)
    {
        // Waits for the old rows to be destroyed and the panel reset before anything is added.
        yield return StartCoroutine(DoClearPanelScrollList());

        yield return new WaitForSeconds(0.1f);

        LangManager lMgr = Globals.Instance.LangManager;
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain pm = player.m_property.m_mainPro;
        // Restarts the cooldown, so clicks in the first second after the list is built are
        // ignored.
        m_initTime = pm.CurTimeMillisecond;

        UIDraggablePanel dpanel = DraggablePanel.GetComponent<UIDraggablePanel>();
        // Bounds restriction stays off while rows are added and is switched back on after the
        // loop.
        if (dpanel != null)
            dpanel.restrictWithinPanel = false;
        if (info != null && info.activities != null)
        {
            // Sorts the caller's list in place.
            info.activities.Sort(CompareActivity);
            int count = info.activities.Count;
            int j = 0;
            for (int i = 0; i < count; i++)
            {
                string strMsg = string.Empty;
                bool bEnable = true;
                #region 添加ActiveItem
                // Activities with endTime 0 get a fixed label in an NGUI colour tag and stay
                // enabled.
                if (info.activities[i].endTime == 0)
                {
                    strMsg = "[" + "fff900" + "]" + lMgr.GetString(21);
                }
                else if (info.activities[i].startTime > 0)
                {
                    // Seconds until the start, from millisecond timestamps; a start 10,000 ms
                    // ahead gives 10.
                    long time = (long)((info.activities[i].startTime - (long)pm.CurTimeMillisecond) * 0.001f);
                    string[] strArgs = new string[1];

                    // The activity has already started, so the label shows the time left until
                    // endTime.
                    if (time <= 0)  //进行中
                    {
                        long endtime = (long)((info.activities[i].endTime - (long)pm.CurTimeMillisecond) * 0.001f);
                        strMsg = "[" + "00ff00" + "]" + GetTimeDesc((int)endtime, true);
                    }
                    else
                    {
                        strMsg = GetTimeDesc((int)time, false);
                        // A start two or more days away has no text, so the activity is left out
                        // entirely and j does not advance, which leaves no gap.
                        if (strMsg.Length <= 0)
                            continue;
                        strMsg = "[" + "ff0000" + "]" + strMsg;
                        // Not-yet-started rows are shown but passed to SetData as disabled.
                        bEnable = false;
                    }
                }
                // When endTime is non-zero and startTime is not positive, the row is added with an
                // empty, enabled label.
                GameObject giia = Instantiate(ItemActivePrefab) as GameObject;
                giia.transform.parent = PanelScrollList.transform;
                // j counts only the rows actually added, so rows stack 135 units apart.
                giia.transform.localPosition = new Vector3(0, -j * 135, 0);
                giia.transform.localScale = new Vector3(1, 1, 1);
                // Only the first six rows slide in from x 600 with a 0.03 second stagger; later
                // rows appear at once.
                if (j >= 0 && j < 6)
                {
                    Hashtable args = iTween.Hash("x", 600, "time", 0.1f, "islocal", true);
                    iTween.MoveFrom(giia, args);
                    yield return new WaitForSeconds(0.03f);
                }
                
                ItemActive itemActiveComp = giia.GetComponent<ItemActive>();
                if (itemActiveComp != null)
                {
                    itemActiveComp.SetData(info.activities[i].id, info.activities[i].title, strMsg, info.activities[i].icon, bEnable);
                    // The row's enter callback goes through OnItemActiveEnter, so the cooldown
                    // applies.
                    itemActiveComp.m_OnItemActiveEnter = (actID) =>
                    {
                        OnItemActiveEnter(actID);
                    };
                }
                j++;
                #endregion
            }   
        }
        if (dpanel != null)
            dpanel.restrictWithinPanel = true;

        UIGrid grid = PanelScrollList.GetComponent<UIGrid>();
        if (grid)
        {
            // Asks the UIGrid to lay out the new children.
            grid.repositionNow = true;
        }
    }

    /// <summary>
    /// Remembers the activity id, then sends the get-items request only if the one-second cooldown
    /// has passed.
    /// </summary>
    private void OnItemActiveEnter(int actid)
    {
        m_ActID = actid;
        if (TimeCoolDownChk())
            NetSender.Instance.SendNormalActGetItemCmd(actid, false);
    }

    /// <summary>
    /// Sign-in view: top frame shown and both top button groups hidden.
    /// </summary>
    public void InitContSign()
    {
        TopFrameGroup.SetActiveRecursively(true);

        TopBtnEnable(ButtonGroupType.BG_Active, false);
        TopBtnEnable(ButtonGroupType.BG_Shop, false);

        StartCoroutine(DoInitContSign());
        m_UIType = UIType.UI_Sign;
    }

    /// <summary>
    /// Builds the sign-in rows in two passes over the reward table. Bit i of m_ConsecutiveFlag
    /// marks day i as claimed. The first pass adds reached but unclaimed days (i below the
    /// consecutive day count) as state 1 and unreached days as state 0. The second pass appends the
    /// claimed days with state -1. Example: 3 days and flag 0b101 give day 1 as state 1, days 3 and
    /// up as state 0, then days 0 and 2 as state -1. index keeps counting across both passes, so
    /// the rows stack.
    /// </summary>
    IEnumerator DoInitContSign()
    {
        yield return StartCoroutine(DoClearPanelScrollList());

        yield return new WaitForSeconds(0.1f);
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain pm = player.m_property.m_mainPro;
        LangManager lMgr = Globals.Instance.LangManager;
        ActiveManager aMgr = Globals.Instance.ActiveManager;
        List<ContSignData> contSignData = aMgr.m_ContSignData;
        int count = contSignData.Count;

        int days = pm.m_ContSign.m_ConsecutiveDays;
        UIDraggablePanel dpanel = DraggablePanel.GetComponent<UIDraggablePanel>();
        if (dpanel != null)
            dpanel.restrictWithinPanel = false;
        int index = 0;
        for (int i = 0; i < count; i++)
        {
            int state = 0;
            if (days > i)
            {
                if (((pm.m_ContSign.m_ConsecutiveFlag >> i) & 1) == 1)
                {
                    // Claimed days are held back for the second loop so they sort to the bottom.
                    continue;
                }
                else if (((pm.m_ContSign.m_ConsecutiveFlag >> i) & 1) == 0)
                {
                    state = 1;
                }
                else
                {
                    state = 0;
                }
            }
            FillSignData(contSignData[i], state, i, index);
            index++;
            yield return new WaitForSeconds(0.03f);
        }

        for (int i = 0; i < count; i++)
        {
            if (days > i)
            {
                if (((pm.m_ContSign.m_ConsecutiveFlag >> i) & 1) == 1)
                {
                    FillSignData(contSignData[i], -1, i, index);
                    index++;
                    yield return new WaitForSeconds(0.03f);
                }
            }
            
        }

        if (dpanel != null)
            dpanel.restrictWithinPanel = true;

        UIGrid grid = PanelScrollList.GetComponent<UIGrid>();
        if (grid)
        {
            grid.repositionNow = true;
        }
    }

    /// <summary>
    /// Creates one sign-in row at position index and slides it in. The description starts with a
    /// fixed label, then adds a label and amount for each non-zero reward in the order silver,
    /// gold, energy, experience. slot is the table index passed to the row.
    /// </summary>
    void FillSignData(ContSignData signData, int state, int slot, int index)
    {
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain pm = player.m_property.m_mainPro;
        LangManager lMgr = Globals.Instance.LangManager;

        GameObject giic = Instantiate(ItemActiveChildPrefab) as GameObject;
        if (giic)
        {
            giic.transform.parent = PanelScrollList.transform;
            giic.transform.localPosition = new Vector3(0, -index * 135, 0);
            giic.transform.localScale = new Vector3(1, 1, 1);

            Hashtable args = iTween.Hash("x", 600, "time", 0.1f, "islocal", true);
            iTween.MoveFrom(giic, args);
            ItemActiveChild comp = giic.GetComponent<ItemActiveChild>();
            if (comp)
            {
                string[] strArgs = new string[1];
                // The day text from the table fills the single argument of the row's title
                // template.
                strArgs[0] = signData.days;
                string sDesc = lMgr.GetString(27);
                if (signData.m_rewardSilver != 0)
                {
                    sDesc += lMgr.GetString(23) + signData.m_rewardSilver.ToString();
                }
                if (signData.m_rewardGold != 0)
                {
                    sDesc += lMgr.GetString(24) + signData.m_rewardGold.ToString();
                }
                if (signData.m_rewardEnergy != 0)
                {
                    sDesc += lMgr.GetString(25) + signData.m_rewardEnergy.ToString();
                }
                if (signData.m_rewardExp != 0)
                {
                    sDesc += lMgr.GetString(26) + signData.m_rewardExp.ToString();
                }

                comp.SetData(lMgr.GetStringWithArgs(22, strArgs), 0, sDesc, signData.m_rewardIcon, 0, string.Empty, state, slot, 0);
            }
        }
    }

    /// <summary>
    /// VIP gift view: top frame hidden, shop buttons shown with the third one pressed, activity
    /// buttons hidden.
    /// </summary>
    public void InitVipGift()
    {
        TopFrameGroup.SetActiveRecursively(false);

        TopBtnEnable(ButtonGroupType.BG_Active, false);
        TopBtnEnable(ButtonGroupType.BG_Shop, true);

        m_BtnGroupShop[0].isPressed = false;
        m_BtnGroupShop[1].isPressed = false;
        m_BtnGroupShop[2].isPressed = true;

        StartCoroutine(DoInitVipGift());
        m_UIType = UIType.UI_VipGift;
    }

    /// <summary>
    /// Claimed gifts (bit i of m_vipGift set) are created first as state -1 without a delay.
    /// Unclaimed gifts follow with a 0.03 second stagger: state 1 when the VIP level is at least
    /// m_money, otherwise 0. Each row is placed by its slot, so the two passes change only creation
    /// order, not position.
    /// </summary>
    IEnumerator DoInitVipGift()
    {
        yield return StartCoroutine(DoClearPanelScrollList());

        yield return new WaitForSeconds(0.1f);

        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain pm = player.m_property.m_mainPro;
        LangManager lMgr = Globals.Instance.LangManager;
        ActiveManager aMgr = Globals.Instance.ActiveManager;
        List<VipGiftData> vipGiftData = aMgr.m_VipGiftData;

        UIDraggablePanel dpanel = DraggablePanel.GetComponent<UIDraggablePanel>();
        if (dpanel != null)
            dpanel.restrictWithinPanel = false;
        int vipGift = pm.m_vipGift;
        int vipLvl = pm.m_VipInfo.level;
        int count = vipGiftData.Count;

        for (int i = 0; i < count; i++)
        {
            if (((vipGift >> i) & 1) != 0)
            {
                FillVipGiftData(vipGiftData[i], -1, i);
            }
        }

        for (int i = 0; i < count; i++)
        {
            if (((vipGift >> i) & 1) == 0)
            {
                int state = 0;
                if (vipLvl < vipGiftData[i].m_money)
                    state = 0;
                else
                    state = 1;

                FillVipGiftData(vipGiftData[i], state, i);
                yield return new WaitForSeconds(0.03f);
            }
        }

        if (dpanel != null)
            dpanel.restrictWithinPanel = true;

        UIGrid grid = PanelScrollList.GetComponent<UIGrid>();
        if (grid)
        {
            grid.repositionNow = true;
        }
    }

    /// <summary>
    /// Creates one VIP gift row at slot times 135 and builds its description the same way as the
    /// sign-in rows. Card rewards (type 0) and item rewards (type 1) then add "name X count", and
    /// rewards whose card or item data cannot be found add nothing.
    /// </summary>
    void FillVipGiftData(VipGiftData vipData, int state, int slot)
    {
        LangManager lMgr = Globals.Instance.LangManager;
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain pm = player.m_property.m_mainPro;
        int vipGift = pm.m_vipGift;
        int vipLvl = pm.m_VipInfo.level;

        GameObject giic = Instantiate(ItemActiveChildPrefab) as GameObject;
        if (giic)
        {
            giic.transform.parent = PanelScrollList.transform;
            giic.transform.localPosition = new Vector3(0, -slot * 135, 0);
            giic.transform.localScale = new Vector3(1, 1, 1);
            Hashtable args = iTween.Hash("x", 600, "time", 0.1f, "islocal", true);
            iTween.MoveFrom(giic, args);
            ItemActiveChild comp = giic.GetComponent<ItemActiveChild>();
            if (comp)
            {
                string[] strArgs = new string[1];
                // m_money fills the title template's argument.
                strArgs[0] = vipData.m_money.ToString();
                string sDesc = lMgr.GetString(27);
                if (vipData.m_RewardSilver != 0)
                {
                    sDesc += lMgr.GetString(23) + vipData.m_RewardSilver.ToString();
                }
                if (vipData.m_RewardGold != 0)
                {
                    sDesc += lMgr.GetString(24) + vipData.m_RewardGold.ToString();
                }
                if (vipData.m_rewardEnergy != 0)
                {
                    sDesc += lMgr.GetString(25) + vipData.m_rewardEnergy.ToString();
                }
                if (vipData.m_RewardExp != 0)
                {
                    sDesc += lMgr.GetString(26) + vipData.m_RewardExp.ToString();
                }
                foreach(VipGiftData.RewardData reward in vipData.m_rewardCard)
                {
                    if (reward.type == 0)
                    {
                        CardData cd = Globals.Instance.CardManager.GetCardData(reward.id);
                        if (cd != null)
                        {
                            sDesc += cd.m_CardName + "X" + reward.num;
                        }
                    }
                    else if (reward.type == 1)
                    {
                        ItemData id = Globals.Instance.ItemManager.GetItemData(reward.id);
                        if (id != null)
                        {
                            sDesc += id.m_itemName + "X" + reward.num;
                        }
                    }
                }

                // The row number passed on is 1-based (slot + 1), the first card reward's id is
                // passed as well, and the last argument is 1 where sign-in rows pass 0.
                comp.SetData(lMgr.GetStringWithArgs(50, strArgs), 0, sDesc, vipData.m_RewardIcon, vipData.m_rewardCard[0].id,string.Empty, state, slot + 1, 1);
            }
        }
    }

    /// <summary>
    /// Child-item view for one activity: top frame shown and both top button groups hidden.
    /// </summary>
    public void InitActivityItem(myth.NormalActivityItemsProto info)
    {
        TopFrameGroup.SetActiveRecursively(true);

        TopBtnEnable(ButtonGroupType.BG_Active, false);
        TopBtnEnable(ButtonGroupType.BG_Shop, false);

        StartCoroutine(DoInitActivityItem(info));
        m_UIType = UIType.UI_Child;
    }

    /// <summary>
    /// Puts items with a positive value1 before items whose value1 is 0; all other pairs compare
    /// equal. List.Sort is not stable, so equal items may change order.
    /// </summary>
    public static int CompareActivityItemsByTimes(myth.NormalActivityItemProto act1, myth.NormalActivityItemProto act2)
    {
        if (act1.value1 == 0 && act2.value1 > 0)
        {
            return 1;
        }
        else if (act1.value1 > 0 && act2.value1 == 0)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// An item counts as reached when value1 &lt;= value2. Reached but unclaimed items come first,
    /// unreached items next and claimed items last. For example, (value1 5, value2 7, not gotten)
    /// comes before (value1 5, value2 2), which comes before (value1 3, value2 3, gotten).
    /// </summary>
    public static int CompareActivityItems(myth.NormalActivityItemProto act1, myth.NormalActivityItemProto act2)
    {
        bool act1Todo = false;
        bool act1got = false;
        bool act2Todo = false;
        bool act2got = false;
        if (act1.value1 <= act1.value2)
        {
            if (act1.gotten)
                act1got = true;
            else
                act1Todo = true;
        }
        if (act2.value1 <= act2.value2)
        {
            if (act2.gotten)
                act2got = true;
            else
                act2Todo = true;
        }

        if (act1got && !act2got)
            return 1;
        else if (!act1got && act2got)
            return -1;
        else if (act1Todo && !act2Todo)
            return -1;
        else if (!act1Todo && act2Todo)
            return 1;
        return 0;
    }

    /// <summary>
    /// Scrolls back to the top. It stops any drag momentum, moves the panel to its start position,
    /// sets the clip offset to zero while keeping the clip size, and sets the scrollbar to 0.
    /// Dragging changes the panel position and clip offset together, so both are put back.
    /// </summary>
    void ResetPanel()
    {
        UIDraggablePanel dpanel = DraggablePanel.GetComponent<UIDraggablePanel>();
        if (dpanel != null)
            dpanel.Momentum = Vector3.zero;
        DraggablePanel.transform.localPosition = new Vector3(0, -75, 0);

        UIPanel panel = DraggablePanel.GetComponent<UIPanel>();
        if(panel != null)
            panel.clipRange = new Vector4(0, 0, panel.clipRange.z, panel.clipRange.w);
        m_ScrollBar.scrollValue = 0f;
    }

    /// <summary>
    /// Uses a longer 0.2 second settle time than the other views. A null item list stops after the
    /// clear, leaving the list empty. Rows are placed by i, and none of them wait, so all rows
    /// slide in together.
    /// </summary>
    IEnumerator DoInitActivityItem(myth.NormalActivityItemsProto info)
    {
        yield return StartCoroutine(DoClearPanelScrollList());

        yield return new WaitForSeconds(0.2f);

        if (info.items == null)
            yield break;
        ResetPanel();

        StageManager sMgr = Globals.Instance.StageManager;
        LangManager lMgr = Globals.Instance.LangManager;

        int count = info.items.Count;
        if (count > 0)
        {
            // The first item's type selects the sort for the whole list: type 0 sorts by remaining
            // count, other types by progress and claim state.
            if (info.items[0].type == 0)
            {
                info.items.Sort(CompareActivityItemsByTimes);
            }
            else
            {
                info.items.Sort(CompareActivityItems);
            }
        }

        UIDraggablePanel dpanel = DraggablePanel.GetComponent<UIDraggablePanel>();
        if (dpanel != null)
            dpanel.restrictWithinPanel = false;
        for (int i = 0; i < count; i++)
        {
            #region 添加ActiveItem
            GameObject giic = Instantiate(ItemActiveChildPrefab) as GameObject;
            if (giic)
            {
                giic.transform.parent = PanelScrollList.transform;
                giic.transform.localPosition = new Vector3(0, -i * 135, 0);
                giic.transform.localScale = new Vector3(1, 1, 1);
                Hashtable args = iTween.Hash("x", 600, "time", 0.1f, "islocal", true);
                iTween.MoveFrom(giic, args);
                ItemActiveChild comp = giic.GetComponent<ItemActiveChild>();
                comp.m_ActType = info.items[i].type;
                if (comp)
                {
                    string sDesc = string.Empty;
                    string numstr = string.Empty;
                    int state = -1;
                    int needEnergy = 0;
                    switch ((int)(info.items[i].type))
                    {
                        case 0:  //打BOSS
                            {
                                // For type 0, value2 is a stage id used to look up the energy
                                // cost, and value1 is a count shown in the description. A count of
                                // 0 is wrapped in a colour tag.
                                StageData sd = sMgr.GetActStageData(info.items[i].value2);
                                string[] strArgs = new string[2];
                                strArgs[0] = sd.needEnergy.ToString();
                                strArgs[1] = info.items[i].value1.ToString();
                                if (info.items[i].value1 == 0)
                                    strArgs[1] = "[-][ff0000]" + info.items[i].value1.ToString() + "[-]";
                                sDesc = lMgr.GetStringWithArgs(44, strArgs);
                                needEnergy = sd.needEnergy;
                                comp.m_ActType = info.items[i].type;
                                comp.m_ActStage = info.items[i].value2;  //如果是BOSS，这里下发stagid
                                // value1 above 0 gives state 0; otherwise a gotten item gives -1,
                                // an item without reward data gives 2, and any other gives 1.
                                if (info.items[i].value1 > 0)
                                    state = 0;
                                else if (info.items[i].gotten)
                                    state = -1;
                                else if (info.items[i].reward == null)
                                    state = 2;
                                else
                                    state = 1;
                                break;
                            }
                        case 1: //经验值 银币 金币 体力
                        case 2:
                            {
                                sDesc = lMgr.GetString(27);
                                // For types 1 and 2 each positive reward amount is followed by its
                                // label; reward must not be null here.
                                myth.RewardProto proto = info.items[i].reward;
                                if (proto.experience > 0)
                                {
                                    sDesc += proto.experience + lMgr.GetString(26);
                                }
                                if (proto.silver > 0)
                                {
                                    sDesc += proto.silver + lMgr.GetString(23);
                                }
                                if (proto.gold > 0)
                                {
                                    sDesc += proto.gold + lMgr.GetString(24);
                                }
                                if (proto.energy > 0)
                                {
                                    sDesc += proto.energy + lMgr.GetString(25);
                                }
                                // value1 is the target and value2 the progress. value1 10 with
                                // value2 4 gives the count text "4/10" and state 0 (not reached).
                                // A reached item gives -1 if gotten, otherwise 1.
                                if (info.items[i].value1 > info.items[i].value2)
                                {
                                    state = 0;
                                }
                                else if (info.items[i].gotten)
                                {
                                    state = -1;
                                }
                                else
                                {
                                    state = 1;
                                }
                                numstr = info.items[i].value2 + "/" + info.items[i].value1;
                                break;

                            }
                    }
                    
                    // Other item types get an empty description and state -1. The item id and the
                    // parent activity id are passed here, and NormalActivityGotten later matches
                    // rows by them.
                    comp.SetData(info.items[i].title, needEnergy, sDesc, info.items[i].icon, 0, numstr, state, info.items[i].id, info.id);
                }
            }
            #endregion
        }

        if (dpanel != null)
            dpanel.restrictWithinPanel = true;

        UIGrid grid = PanelScrollList.GetComponent<UIGrid>();
        if (grid)
        {
            grid.repositionNow = true;
        }

        // Resets once more after the rows exist, so the list opens scrolled to the top.
        ResetPanel();
    }

    /// <summary>
    /// Only in the child view: each row whose activity id and index match is marked finished. In
    /// other views the call does nothing.
    /// </summary>
    public void NormalActivityGotten(int actid, int itemid)
    {
        if (m_UIType == UIType.UI_Child)
        {
            int childCount = PanelScrollList.transform.GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                Transform childItem = PanelScrollList.transform.GetChild(i);
                if (childItem)
                {
                    ItemActiveChild l_p_item_1 = childItem.GetComponent<ItemActiveChild>();
                    if (l_p_item_1.m_ActID == actid && l_p_item_1.m_Index == itemid)
                    {
                        l_p_item_1.DisableBackground(false);
                        l_p_item_1.SetStateTokenFinish();
                    }
                }
            }

            UIGrid grid = PanelScrollList.GetComponent<UIGrid>();
            if (grid)
            {
                grid.repositionNow = true;
            }
        }

    }

    /// <summary>
    /// The cooldown applies to the whole button. During the new-player guide it closes to the card
    /// bag select screen. In the other views the main, sign and VIP lists close to the main page,
    /// while the child view sends a request for the activity list instead of closing.
    /// </summary>
    public void OnReturnBtnClick()
    {
        if (TimeCoolDownChk())
        {
            if (Globals.Instance.GUIListener.inNewGuide)
            {
                StartCoroutine(DoClose2NewGuide());
                return;
            }
            if (m_UIType == UIType.UI_Main || m_UIType == UIType.UI_Sign || m_UIType == UIType.UI_VipGift)
            {
                StartCoroutine(DoClose());
            }
            else if (m_UIType == UIType.UI_Child)
            {
                NetSender.Instance.SendNormalActGetCmd();
            }
        }

    }

    /// <summary>
    /// The rows are cleared before the main page is shown.
    /// </summary>
    IEnumerator DoClose()
    {
        yield return StartCoroutine(DoClearPanelScrollList());

        Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
    }

    IEnumerator DoClose2NewGuide()
    {
        yield return StartCoroutine(DoClearPanelScrollList());
        Globals.Instance.GUIListener.OnCardBagUIShow(CardBagUI.BagType.BT_SelectMember, false);
    }

    public void OnDestroy()
    {
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        player.Unregister(this);
    }

    /// <summary>
    /// Clears the rows, then reports the close through m_OnCommonUIClose with true, if a listener
    /// is set.
    /// </summary>
    public override void OnClose()
    {
        StartCoroutine(DoOnClose());
    }

    IEnumerator DoOnClose()
    {
        yield return StartCoroutine(DoClearPanelScrollList());

        if (m_OnCommonUIClose != null)
            m_OnCommonUIClose(true);
    }

    public void UpdateOperateTime(long time)
    {
        m_OperateTime = time;
    }

    /// <summary>
    /// Passes only when at least one whole second of player clock time has passed since m_initTime;
    /// a pass moves m_initTime to now. Examples: 900 ms truncates to 0 and fails without moving the
    /// mark; 1500 ms gives 1 and passes.
    /// </summary>
    bool TimeCoolDownChk()
    {
        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain pm = player.m_property.m_mainPro;
        int interval = (int)((pm.CurTimeMillisecond - m_initTime) / 1000d);
        if (interval < 1)
        {
            return false;
        }
        else
        {
            m_initTime = pm.CurTimeMillisecond;
        }
        return true;
    }

    /// <summary>
    /// Opens the battle UI with third argument 1; OnSimpleBtnClick passes 0.
    /// </summary>
    public void OnBossBtnClick()
    {
        Globals.Instance.GUIListener.OnBattleUIShow(true, false, 1);
    }

    public void OnSimpleBtnClick()
    {
        Globals.Instance.GUIListener.OnBattleUIShow(true, false, 0);
    }

    public void OnVipBtnClick()
    {
        Globals.Instance.GUIListener.OnShopUIShow();
    }

    /// <summary>
    /// Asks the server for the card-draw activity list, within the shared one-second cooldown.
    /// </summary>
    public void OnGachaBtnClick()
    {
        if (TimeCoolDownChk())
        {
            NetSender.Instance.SendCardDrawActivityListCmd();
        }
    }
}
