/*
 * Runs a social screen with two tabs. One tab lists friends and followed players; the other lists
 * strangers to follow and has an ID entry box. Init picks a tab, sets the tab buttons, shows one
 * window and starts a coroutine. That coroutine clears the tab's scroll list, waits, resets the
 * panel and then instantiates one sliding-in row per player. The component registers with the main
 * player as an observer in Start and unregisters in OnDestroy. Refresh answers those notifications
 * by rebuilding the visible tab, chosen by m_UIType, or by re-enabling the add button and showing
 * a tip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SocialUI : CommonUI, IObserver
{
    public GameObject MyConcernWnd;
    public GameObject AddConcernWnd;
    public UILabel ConcernLabel;
    public UILabel FriendLabel;
    public UILabel IDLabel;


    public UILabel m_AimIdStr;
    public UILabel m_MyIdStr;
    public UILabel m_MyIdStr2;
    public UILabel m_MyId;

    public GameObject ScrollList;
    public GameObject AddConcernScrollList;

    public GameObject ParentWnd;
    public GameObject AddConcernParentWnd;
    public GameObject MyConcernParentWnd;

    public GameObject DraggablePanel;   
    public GameObject AddConcernDragPanel;
    public GameObject ItemMyConcernPrefab;

    public UIInput m_Input;
    public UIButton AddBtn;

    /// <summary>
    /// Starts as MyConcern, the first enum value, so a Refresh that arrives before Init rebuilds
    /// the MyConcern list.
    /// </summary>
    private UIType m_UIType;

    /// <summary>
    /// Indexed by UIType values: 0 is the MyConcern button and 1 the AddConcern button. Init also
    /// unpresses index 2, so the list must hold at least three entries.
    /// </summary>
    public List<ImageButtonController> m_BtnGroup = new List<ImageButtonController>();


    // Use this for initialization
    void Start()
    {
        Actor mainplayer = Globals.Instance.PlayerManager.GetMainPlayer();
        mainplayer.Register(this);

        // Stretches only x by WidthScale; for example, 1.25 widens each window and list by 25%
        // while y and z stay at 1.
        ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
        AddConcernParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
        MyConcernParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
        ScrollList.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
        AddConcernScrollList.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);

        // clipRange.z is the clip width, so it is scaled to match the stretched list; for example,
        // 800 becomes 1000 at a WidthScale of 1.25.
        UIPanel panel = DraggablePanel.GetComponent<UIPanel>();
        Vector4 v = panel.clipRange;
        v.z = v.z * Globals.Instance.WidthScale;
        panel.clipRange = v;


        panel = AddConcernDragPanel.GetComponent<UIPanel>();
        v = panel.clipRange;
        v.z = v.z * Globals.Instance.WidthScale;
        panel.clipRange = v;       
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Returns this observer's tag. Declared without new, it hides object.GetType for callers that
    /// hold a SocialUI reference.
    /// </summary>
    public ObserverType GetType()
    {
        return ObserverType.OT_SocialUI;
    }

    /// <summary>
    /// Refresh casts notification ids straight to this enum, so the member order fixes the ids at 0
    /// to 3.
    /// </summary>
    public enum RefreshType
    {
        RT_BeFriend,
        RT_BeConcern,
        AddConcernSuccess,
        AddConcernFailed,
    }

    public enum UIType
    {
        MyConcern,
        AddConcern,
    }

    /// <summary>
    /// An id outside 0 to 3 matches no case, and nothing happens.
    /// </summary>
    public void Refresh(IObservable obs, int id)
    {
        RefreshType type = (RefreshType)id;
        switch (type)
        {
            case RefreshType.RT_BeFriend:
            case RefreshType.RT_BeConcern:
                {
                    // A change to either friends or follows rebuilds whichever tab is currently
                    // shown.
                    if (m_UIType == UIType.AddConcern)
                    {
                        SetAddConcernData();
                    }
                    else
                    {
                        SetMyConcernData();
                    }
                }
                break;

            case RefreshType.AddConcernSuccess:
                {
                    // OnAddFriendBtnClick disables this button when it sends a request; the
                    // success and failure replies both enable it again.
                    AddBtn.isEnabled = true;
                    Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.AddConcernSuccess, null);
                }
                break;

            case RefreshType.AddConcernFailed:
                {
                    AddBtn.isEnabled = true;
                    Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.AddConcernFail, null);
                }
                break;
        }
    }

    public void Init(UIType type)
    {
        if (type == UIType.MyConcern)
        {
            // The enum values double as button indices, so the pressed state follows the chosen
            // tab.
            m_BtnGroup[(int)UIType.MyConcern].isPressed = true;
            m_BtnGroup[(int)UIType.AddConcern].isPressed = false;
            m_BtnGroup[2].isPressed = false;

            MyConcernWnd.active = true;
            MyConcernWnd.SetActiveRecursively(true);
            AddConcernWnd.active = false;
            AddConcernWnd.SetActiveRecursively(false);
            SetMyConcernData();
        }
        else if (type == UIType.AddConcern)
        {
            m_BtnGroup[(int)UIType.MyConcern].isPressed = false;
            m_BtnGroup[(int)UIType.AddConcern].isPressed = true;
            m_BtnGroup[2].isPressed = false;

            MyConcernWnd.active = false;
            MyConcernWnd.SetActiveRecursively(false);
            AddConcernWnd.active = true;
            AddConcernWnd.SetActiveRecursively(true);
            SetAddConcernData();
        }
        // The build coroutine has already run up to its first yield, so m_UIType changes only
        // after the old rows have been destroyed.
        SetIDInfo();
        m_UIType = type;
        // Clears BtnFuncLocked on the GUI listener once the tab has been set up.
        Globals.Instance.GUIListener.BtnFuncLocked = false;
    }

    /// <summary>
    /// Destroy only takes effect at the end of the frame, so children keep their indices during the
    /// loop and GetChild(i) stays valid. The final yield waits one frame so the destroyed objects
    /// are gone before the caller continues.
    /// </summary>
    IEnumerator DoClearScrollList(bool bOwn)
    {
        int count = 0;
        if (bOwn)
        {
            count = ScrollList.transform.GetChildCount();
        }
        else
        {
            count = AddConcernScrollList.transform.childCount;
        }


        for (int i = 0; i < count; i++)
        {
            Transform t = null;
            if (bOwn)
            {
                t = ScrollList.transform.GetChild(i);
            }
            else
            {
                t = AddConcernScrollList.transform.GetChild(i);
            }

          
            if (t)
            {
                Destroy(t.gameObject);
            }
        }

        yield return 0;
    }

    /// <summary>
    /// Zeroes the clip offset while keeping its size, moves the list panel back to its fixed start
    /// position and stops leftover momentum. A rebuilt list therefore starts from its first row.
    /// </summary>
    void ResetPanel()
    {
        UIPanel panel = DraggablePanel.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipRange = new Vector4(0.0f, 0.0f, panel.clipRange.z, panel.clipRange.w);
        }

        UIDraggablePanel dpanel = DraggablePanel.GetComponent<UIDraggablePanel>();
        if (dpanel != null)
        {
            dpanel.transform.localPosition = new Vector3(52.0f, 0.0f, -1.0f);
            dpanel.Momentum = Vector3.zero;
        }
    }
     /// <summary>
     /// Does the same as ResetPanel for the add tab's panel, using that panel's own start position.
     /// </summary>
     void ResetPanel1()
     {
        UIPanel panel = AddConcernDragPanel.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipRange = new Vector4(0.0f, 0.0f, panel.clipRange.z, panel.clipRange.w);
        }

        UIDraggablePanel dpanel = AddConcernDragPanel.GetComponent<UIDraggablePanel>();
        if (dpanel != null)
        {
            dpanel.transform.localPosition = new Vector3(0.0f, -150.0f, -1.0f);
            dpanel.Momentum = Vector3.zero;
        }
     }

    public void SetMyConcernData()
    {
        StartCoroutine(DoSetMyConcernData());
    }

    /// <summary>
    /// Clears the rows, waits 0.1 s and resets the panel. It then gathers friends and follows into
    /// one list, adding one row every 0.03 s.
    /// </summary>
    IEnumerator DoSetMyConcernData()
    {
        yield return StartCoroutine(DoClearScrollList(true));

        yield return new WaitForSeconds(0.1f);

        ResetPanel();

        Actor mainplayer = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyFriend pf = mainplayer.m_property.m_FriendPro;

        List<BriefPlayersInfo> tempList = new List<BriefPlayersInfo>(); 
        int count = 0;
        int index = 0;
        foreach (var friend in pf.m_FriendList)
        {
            tempList.Add(friend.Value);
            if (friend.Value.inGame)
            {
                count++;
            }
        }
        // Shows online friends over all friends; for example, 5 friends with 2 inGame gives "2/5".
        FriendLabel.text = count + "/" +pf.m_FriendList.Count;


        count = 0;

        foreach (var friend in pf.m_ConcernList)
        {
            tempList.Add(friend.Value);

            if (friend.Value.inGame)
            {
                count++;
            }
        }
        // The follow label shows only the total count.
        ConcernLabel.text = pf.m_ConcernList.Count.ToString();

        UIDraggablePanel dpanel = DraggablePanel.GetComponent<UIDraggablePanel>();
        if (dpanel != null)
        {
            // Bounds are turned off while rows are added and turned back on after the last row and
            // a 0.1 s wait.
            dpanel.restrictWithinPanel = false;
        }

        // On an empty list the coroutine ends here, so restrictWithinPanel stays false and the
        // grid is not repositioned.
        if (tempList.Count <= 0)
        {
            yield break;
        }

        // Friends and follows are sorted together into one order.
        tempList.Sort(new ComparePlayerInfo());

        count = tempList.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject go = Instantiate(ItemMyConcernPrefab) as GameObject;
            if (go)
            {
                go.transform.parent = ScrollList.transform;
                // Rows are placed 135 units apart going down; for example, the row at index 3 sits
                // at y = -405.
                go.transform.localPosition = new Vector3(0.0f, -index * 135, 0.0f);
                go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                ItemMyConcern myconcern = go.GetComponent<ItemMyConcern>();
                myconcern.SetData(tempList[i], true);

                // Each row starts 600 units to the right in local space and slides into its slot
                // over 0.1 s; the 0.03 s wait between rows staggers these slides.
                iTween.MoveFrom(go,
                                iTween.Hash("x", 600,
                                            "time", 0.1f,
                                            "islocal", true));

                yield return new WaitForSeconds(0.03f);

                index++;
            }
        }

        yield return new WaitForSeconds(0.1f);

        if (dpanel != null)
        {
            dpanel.restrictWithinPanel = true;
        }

        // The grid lays the rows out again after the manual positions have been set.
        UIGrid pgrid = ScrollList.GetComponent<UIGrid>();
        if (pgrid)
        {
            pgrid.repositionNow = true;
            pgrid.Reposition();
        }
    }

    public void SetAddConcernData()
    {
        StartCoroutine(DoSetAddConcernData());
    }
    /// <summary>
    /// Builds the stranger list the same way, but skips anyone who is already a friend or followed.
    /// It also shows the player's own id in IDLabel.
    /// </summary>
    IEnumerator DoSetAddConcernData()
    {
        yield return StartCoroutine(DoClearScrollList(false));

        yield return new WaitForSeconds(0.1f);

        ResetPanel1();

        Actor mainplayer = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyFriend pf = mainplayer.m_property.m_FriendPro;
        PlayerPropertyMain pm = mainplayer.m_property.m_mainPro;

        UIDraggablePanel dpanel = AddConcernDragPanel.GetComponent<UIDraggablePanel>();
        if (dpanel != null)
        {
            dpanel.restrictWithinPanel = false;
        }

        IDLabel.text = pm.m_id.ToString();

        int index = 0;
        foreach (var friend in pf.m_Strangers)
        {
            if (pf.IsFriend(friend.Key) || pf.IsConcern(friend.Key))
            {
                continue;
            }

            GameObject go = Instantiate(ItemMyConcernPrefab) as GameObject;
            if (go)
            {
                go.transform.parent = AddConcernScrollList.transform;
                go.transform.localPosition = new Vector3(0.0f, -index * 135, 0.0f);
                go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                ItemMyConcern myconcern = go.GetComponent<ItemMyConcern>();
                myconcern.SetData(friend.Value, false);


                iTween.MoveFrom(go,
                                iTween.Hash("x", 600,
                                            "time", 0.1f,
                                            "islocal", true));

                yield return new WaitForSeconds(0.03f);

            }

            // index advances even when Instantiate returns nothing, so that row's slot stays
            // empty.
            index++;

            
        }

        if (dpanel != null)
        {
            dpanel.restrictWithinPanel = true;
        }

        // Unlike the MyConcern build, this path never sets repositionNow.
        UIGrid grid = AddConcernScrollList.GetComponent<UIGrid>();
        if (grid)
        {
            grid.Reposition();
        }
    }

    

    /// <summary>
    /// Fills the caption labels from the language string table and shows the main player's own id.
    /// </summary>
    void SetIDInfo()
    {
        LangManager langMgr = Globals.Instance.LangManager;
        m_AimIdStr.text = langMgr.GetString(167);
        m_MyIdStr.text = langMgr.GetString(166);
        m_MyIdStr2.text = langMgr.GetString(166);
        
        Actor mainplayer = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain mp = mainplayer.m_property.m_mainPro;

        m_MyId.text = mp.m_id.ToString();
    }

    /// <summary>
    /// Unlike OnAddFriendBtnClicked, this has no guard, so it rebuilds the add tab even when that
    /// tab is already showing.
    /// </summary>
    public void OnAddConcernBtnClick()
    {
        Init(UIType.AddConcern);
    }

    public void OnMessageBtnClick()
    {
        Globals.Instance.GUIListener.OnSoicalMsgUIShow();
    }

    /// <summary>
    /// Handles an entered ID. Empty input shows a tip, non-numeric input does nothing, and the
    /// player's own id returns with no tip. An id that is already followed or a friend shows a tip.
    /// Any other id disables the button, sends the request, clears the input and records analytics.
    /// </summary>
    public void OnAddFriendBtnClick()
    {
        string str = m_Input.label.text;
        if (str.Length <= 0)
        {
            Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.AddConcernIDEmpty, null);
            return;
        }

        Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyFriend pf = actor.m_property.m_FriendPro;
        PlayerPropertyMain pm = actor.m_property.m_mainPro;

        int outValue = 0;
        if (int.TryParse(str, out outValue))
        {
            if (pm.m_id == outValue)
            {
                return;
            }

            if (pf.IsConcern(outValue) || pf.IsFriend(outValue))
            {
                Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.AddConcernOrHasFriend, null);
                return;
            }

            AddBtn.isEnabled = false;
            NetSender.Instance.SendAddConcernCmd(outValue);
            m_Input.label.text = string.Empty;

            Globals.Instance.DataAnalysisManager.CollectInviteFriendByID(outValue);
        }
    }


    /// <summary>
    /// Clears the MyConcern rows first and only then opens the social message screen.
    /// </summary>
    IEnumerator DoClose()
    {
        yield return StartCoroutine(DoClearScrollList(true));

        Globals.Instance.GUIListener.OnSoicalMsgUIShow();
    }

    public override void OnClose()
    {
        StartCoroutine(DoOnClose());
    }

    /// <summary>
    /// Clears the MyConcern rows, then reports closing through the CommonUI callback, passing true.
    /// </summary>
    IEnumerator DoOnClose()
    {
        yield return StartCoroutine(DoClearScrollList(true));

        if (m_OnCommonUIClose != null)
        {
            m_OnCommonUIClose(true);
        }
    }

    public void OnReturnBtnClick()
    {
        Init(UIType.MyConcern);
    }

    /// <summary>
    /// Unregisters so the main player stops notifying this component once it is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        Actor mainplayer = Globals.Instance.PlayerManager.GetMainPlayer();
        mainplayer.Unregister(this);
    }

    public void OnMyFriendBtnClicked()
    {
        // Returns early so that pressing the tab that is already open does not rebuild its list.
        if (m_UIType == UIType.MyConcern)
        {
            return;
        }

        Init(UIType.MyConcern);
    }

    public void OnAddFriendBtnClicked()
    {
        // Returns early when the add tab is already open, so it does not rebuild that list.
        if (m_UIType == UIType.AddConcern)
        {
            return;
        }

        Init(UIType.AddConcern);
    }

    /// <summary>
    /// Opens the same social message screen as OnMessageBtnClick.
    /// </summary>
    public void OnMessageBtnClicked()
    {
        Globals.Instance.GUIListener.OnSoicalMsgUIShow();
    }
}
