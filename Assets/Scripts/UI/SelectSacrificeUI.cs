/*
 * Lists the player's cards twenty per page so some can be picked as food for levelling one card,
 * and totals the experience gained and silver spent. Init orders the owned cards into SortCardList
 * and starts DoInit, which clears old rows through ClearPanelList, spawns one prefab row per card
 * on the page and preselects cards named in the passed list. Row toggles come back through
 * OnFoodCardSelectUpdate, which updates CardFoodList and the totals and then calls NotifySelect to
 * change unselected rows around the eight-card mark. CardFoodList and the totals persist across
 * page changes, and Confirm hands the list back to the level-up screen.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using PMProtocol;
using UnityEngine;
using System.Linq;

public class SelectSacrificeUI : CommonUI
{
    public UILabel SilverCostLabel;
    public UILabel ExpTotalLabel;
    public GameObject PanelScrollList;
    public GameObject DragPanel;
    private UIPanel m_Panel;
    private UIDraggablePanel m_DragPanel;
    private int m_SilverCost;
    private int m_ExpTotal;
    /// <summary>
    /// Zero-based page being shown; m_TotalPage starts at 1 and is recomputed in ShowPage.
    /// </summary>
    private int m_Page = 0;

    public GameObject ParentWnd;
    public UIScrollBar m_ScrollBar;
    /// <summary>
    /// Instance id of the card being levelled; its row is flagged through the last argument of
    /// SetData.
    /// </summary>
    public int m_InstID = -1;
    public UILabel TotalCardNumLabel;
    public UILabel PageLabel;

    public GameObject ItemSelectScarificePrefab;
    public UIButton LeftArrowBtn;
    public UIButton RightArrowBtn;

    /// <summary>
    /// Instance ids of chosen food cards, kept across pages and passed back on confirm.
    /// </summary>
    private List<int> CardFoodList = new List<int>();
    private List<CardInfo> SortCardList = new List<CardInfo>();
    private int m_TotalPage = 1;

    void Start()
    {
        // Since the windows are stretched on x, clip.z, the clip width, is multiplied by the same
        // factor so the visible area matches.
        ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);
        PanelScrollList.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);
        m_Panel = DragPanel.GetComponent<UIPanel>();
        Vector4 clip = m_Panel.clipRange;
        clip.z *= Globals.Instance.WidthScale;
        m_Panel.clipRange = clip;
        m_DragPanel = DragPanel.GetComponent<UIDraggablePanel>();

        // After each drag the panel's drag scale is reset to (0,1,0), so further drags move it
        // only vertically.
        m_DragPanel.onDragFinished = delegate
        {
            m_DragPanel.scale = new Vector3(0, 1, 0);
        };

    }

    

    void Update()
    {
    }

    public void OnRightArrowBtnClick()
    {
        // Acts only when a next page exists; StopAllCoroutines halts a DoInit still spawning rows
        // between its waits, so the old page stops adding rows before the new one starts.
        if (m_Page + 1 < m_TotalPage)
        {
            DragPanel.transform.localPosition = new Vector3(0f, 7f, 0f);
            m_Panel.clipRange = new Vector4(0f, -82f, m_Panel.clipRange.z, m_Panel.clipRange.w);
            StopAllCoroutines();
            StartCoroutine(DoInit(m_InstID, m_Page + 1, CardFoodList));
        }
    }

    public void OnLeftArrowBtnClick()
    {
        if (m_Page > 0)
        {
            DragPanel.transform.localPosition = new Vector3(0f, 7f, 0f);
            m_Panel.clipRange = new Vector4(0f, -82f, m_Panel.clipRange.z, m_Panel.clipRange.w);
            StopAllCoroutines();
            StartCoroutine(DoInit(m_InstID, m_Page - 1, CardFoodList));
        }
    }

    IEnumerator ClearPanelList()
    {
        // Child count is read once; Destroy is deferred to the end of the frame, so the children
        // stay in place and the indices stay valid while looping.
        int count = PanelScrollList.transform.GetChildCount();

        for (int i = 0; i < count; i++)
        {
            Transform trs = PanelScrollList.transform.GetChild(i);
            if (trs)
            {
                Destroy(trs.gameObject);
            }
        }


        //设置位置
        DragPanel.transform.localPosition = new Vector3(0f, 7f, 0f);

        // Restores the panel offset (y 7) and clip centre (y -82), keeping clip width and height,
        // so each page starts from the same scroll position; momentum is cleared as well.
        if (m_Panel != null)
        {
            m_Panel.clipRange = new Vector4(0f, -82f, m_Panel.clipRange.z, m_Panel.clipRange.w);
        }

        if (m_DragPanel != null)
        {
            m_DragPanel.Momentum = Vector3.zero;
        }



        // Yields one frame so the destroyed rows are gone before DoInit spawns new ones.
        yield return 0;

    }

    public void Init(int instID, List<int> cardlist)
    {
        Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain pm = actor.m_property.m_mainPro;
        PlayerPropertyCard pc = actor.m_property.m_CardPro;
        PlayerPropertyBeachHead pb = actor.m_property.m_BeachHeadPro;
        m_InstID = instID;
        List<CardInfo> _SortUnLockCardList = new List<CardInfo>();
        List<CardInfo> _SortBeachHeadCardList = new List<CardInfo>();

        // Cards are split three ways: those for which pm.HasCard is true, those held in a
        // beach-head building, and the rest.
        foreach(KeyValuePair<int,CardInfo> cardPair in pc.m_CardList)
        { 
            if(pm.HasCard(cardPair.Key))
            {
                SortCardList.Add(cardPair.Value);
            }
            else 
            {
                if(pb.HasCardInBuild(cardPair.Key))
                {
                    _SortBeachHeadCardList.Add(cardPair.Value);
                }
                else
                {
                _SortUnLockCardList.Add(cardPair.Value);
            }
        }
        }

        // The rest are sorted by CompareCardByScariface and reversed, appended after the held
        // cards, and then the whole list is reversed; the result is the rest in the comparer's
        // order, then the held cards in reverse dictionary order, with beach-head cards appended
        // last.
        if(_SortUnLockCardList.Count>0)
        {
            _SortUnLockCardList.Sort(new CompareCardByScariface());
            _SortUnLockCardList.Reverse();
            SortCardList.AddRange(_SortUnLockCardList);
        }

        SortCardList.Reverse();

        if(_SortBeachHeadCardList.Count>0)
        {
        SortCardList.AddRange(_SortBeachHeadCardList);
        }

        // Always starts on the first page.
        StartCoroutine(DoInit(instID, 0, cardlist));
    }

    IEnumerator DoInit(int instID, int page, List<int> cardlist)
    {
        //Clear First
        yield return this.StartCoroutine(ClearPanelList());


        Actor Player = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain pm = Player.m_property.m_mainPro;
        PlayerPropertyBeachHead pbh = Player.m_property.m_BeachHeadPro;
        
        CardExpManager ceMgr = Globals.Instance.CardExpManager;

        int count = SortCardList.Count;
        // Page p covers entries p*20 to p*20+19; page 2, for example, starts at index 40.
        int start = page * 20;
        
        int j = 0;
        for (int i = start; i < count && j < 20; i++, j++)
        {
            GameObject go = (GameObject)Instantiate(ItemSelectScarificePrefab);
            if (go)
            {
                go.transform.parent = PanelScrollList.transform;
                // Rows stack downwards 135 units apart; the UIGrid is also asked to reposition
                // after the loop.
                go.transform.localPosition = new Vector3(0f, -j * 135, 0f);
                go.transform.localScale = new Vector3(1f, 1f, 1f);
                CardData cd = Globals.Instance.CardManager.GetCardData(SortCardList[i].id);
                if (cd != null)
                {
                    ItemSelectScarifice comp = go.GetComponent<ItemSelectScarifice>();
                    if (comp)
                    {
                        bool isSelect = false;

                        // A preselected card is counted only once: the CardFoodList check keeps
                        // its exp and silver from being added again when its page is shown again.
                        if (cardlist != null && cardlist.Contains(SortCardList[i].instId))
                        {
                            if (!CardFoodList.Contains(SortCardList[i].instId))
                            {
                                //计算总的经验和银币
                                CardExpData ced = ceMgr.GetCardExpData(SortCardList[i].level);
                                // Food exp is a quarter of the level's total exp plus the card's
                                // current exp, truncated: TotalExp 1000 and exp 200 give 300.
                                m_ExpTotal += (int)((ced.m_TotalExp + SortCardList[i].exp) * 0.25f);
                                int factor = (int)Globals.Instance.OtherDataManager.GetOtherData(9).m_Value;
                                // Silver cost is the triangular number of the star level times the
                                // factor; (1+s)*s is always even, so the halving is exact. Three
                                // stars with a factor of 100 give 6*100 = 600.
                                m_SilverCost += (1 + cd.m_StarLevel) * cd.m_StarLevel / 2 * factor;

                                CardFoodList.Add(SortCardList[i].instId);
                                // Passes true while fewer than eight cards are chosen and false
                                // from the eighth on.
                                NotifySelect(CardFoodList.Count < 8 ? true : false);
                            }

                            isSelect = true;
                        }

                        comp.m_FoodCardSelectUpdate = delegate(int instid, bool bAdd, int exp, int cost)
                        { OnFoodCardSelectUpdate(instid, bAdd, exp, cost); };

                        // Arguments include whether the row is selected, the two ownership checks
                        // and whether this row is the card being levelled.
                        comp.SetData(SortCardList[i], cd, isSelect, pm.HasCard(SortCardList[i].instId),pbh.HasCardInBuild(SortCardList[i].instId), instID == SortCardList[i].instId ? true : false);
                    }
                }
				
				// Each row slides in from x 600 over 0.3 s, and the loop waits 0.03 s between
				// rows, so a full page of 20 takes about 0.6 s to spawn.
				iTween.MoveFrom(go,iTween.Hash("x", 600,"time", 0.3f, "islocal", true));
                yield return new WaitForSeconds(0.03f);
            }
        }

        m_Page = page;

        // Page label and arrows use the full list size, not the number of rows spawned.
        ShowPage(page, count);


        //刷新面板
        ExpTotalLabel.text = m_ExpTotal.ToString();
        SilverCostLabel.text = m_SilverCost.ToString();

        UIGrid grid = PanelScrollList.GetComponent<UIGrid>();
        if (grid)
        {
            grid.repositionNow = true;
        }

    }

    void ShowPage(int page, int count)
    {
        m_Page = page;
        if (count > 0)
        {
            // Ceiling of count/20: 40 gives 2 pages, 41 gives 3. With no cards the previous value
            // is kept.
            m_TotalPage = count % 20 == 0 ? count / 20 : count / 20 + 1;
        }
        // Shown one-based, for example "1/3".
        PageLabel.text = (m_Page + 1) + "/" + m_TotalPage;
        TotalCardNumLabel.text = count.ToString();

        // Arrows show only when a neighbour page exists, matching the checks in the click
        // handlers.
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

    private void OnFoodCardSelectUpdate(int instid, bool bAdd, int exp, int cost)
    {
        if (bAdd)
        {
            CardFoodList.Add(instid);
            m_ExpTotal += exp;
            m_SilverCost += cost;

            NotifySelect(CardFoodList.Count < 8 ? true : false);
        }
        else //删除
        {
            CardFoodList.Remove(instid);
            // Each subtraction is skipped once that total is zero or below.
            if (m_ExpTotal > 0)
            {
                m_ExpTotal -= exp;
            }

            if (m_SilverCost > 0)
            {
                m_SilverCost -= cost;
            }

            NotifySelect(CardFoodList.Count < 8 ? true : false);
        }

        ExpTotalLabel.text = m_ExpTotal.ToString();
        SilverCostLabel.text = m_SilverCost.ToString();

        m_ScrollBar.scrollValue = m_ScrollBar.scrollValue + 0.001f;
    }


    #region ui interface
    public void OnConfirmBtnClick()
    {
        // Reopens the level-up screen with the chosen food list; the Return handler reopens it
        // without a list.
        Globals.Instance.GUIListener.OnCardLevelupUIShow(m_InstID, CardFoodList);
    }

    public void OnReturnBtnClick()
    {
        Globals.Instance.GUIListener.OnCardLevelupUIShow(m_InstID);
    }

    public override void OnClose()
    {
        // Reports the close through the CommonUI callback with true, if a callback is set.
        if (m_OnCommonUIClose != null)
        {
            m_OnCommonUIClose(true);
        }
    }
    #endregion

    private void NotifySelect(bool bEnable)
    {
        int count = PanelScrollList.transform.GetChildCount();
        for (int i = 0; i < count; i++)
        {
            Transform trs = PanelScrollList.transform.GetChild(i);
            if (trs)
            {
                ItemSelectScarifice comp = trs.GetComponent<ItemSelectScarifice>();
                // Rows already chosen are left alone; only unchosen rows get bEnable.
                if (comp && CardFoodList.Contains(comp.m_InstID) == false)
                {
                    Utility.DebugLogWarning("bEnable:" + bEnable);
                    comp.DisableBackground(bEnable);
                }
            }

        }
    }


}
