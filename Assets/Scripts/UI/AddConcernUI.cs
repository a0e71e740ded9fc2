/*
 * Shows a short profile of another player and lets the main player send that player a concern
 * request or a concern note. Init fills the labels from the player's leader card and from
 * localized strings, and adds star, flag and card-icon sprites. It also picks a description based
 * on the player's current concern and friend status, then stores the player info.
 * OnConcernBtnClick reads that stored info, so Init must run first. The three button handlers
 * report closing through m_OnAddConcernUIShow(false) when a listener is attached.
 */
using UnityEngine;

public class AddConcernUI : CommonUI
{
    public delegate void OnAddConcernUIShow(bool bShow);
    public UILabel m_NameVal;
    public UILabel m_MaxLevel;
    public UILabel m_MaxZhuan;
    public UILabel m_Wu;
    public UILabel m_Int;
    public UILabel m_Ti;
    public UILabel m_AttackFactor;
    public UILabel m_LifeFactor;
    public UILabel m_LeaderShip;
    public UILabel ConcernDescLabel;
    public UILabel ConcernTotalLabel;
    public UILabel m_StrAttack;
    public UILabel m_StrGradup;
    public UILabel m_StrInteligence; 
    public UILabel m_StrLeaderShip;
    public UILabel m_StrLevel;
    public UILabel m_StrLife;
    public UILabel m_StrStrength;
    public UILabel m_StrTili;
    public GameObject m_Icon;
    public GameObject[] StarSlots;
    public GameObject FlagSlot;

    /// <summary>
    /// Set at the end of Init; OnConcernBtnClick uses its id to decide which command to send.
    /// </summary>
    private BriefPlayersInfo m_PlayerInfo;
    /// <summary>
    /// Called with false by the concern, cancel and return buttons; when null, nobody is notified
    /// and the buttons only do their own work.
    /// </summary>
    public AddConcernUI.OnAddConcernUIShow m_OnAddConcernUIShow;

    public UIAtlas m_Atlas;
    public UIAtlas AllCardAtlas;

    // Use this for initialization
    void Start()
    {
        //Scale Size
        transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);
    }

    void Update()
    {
    }

    public void Init(BriefPlayersInfo playInfo)
    {
        LangManager mgr = Globals.Instance.LangManager;
        CardManager cardMgr = Globals.Instance.CardManager;
        
        Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyFriend pm = mainPlayer.m_property.m_FriendPro;

        // When no card data exists for the leader card, the stat labels, stars, flag and icon are
        // left as they were, but the description and concern total below are still filled in.
        CardData card = cardMgr.GetCardData(playInfo.leaderCardID); 
        if (card != null)
        {
            m_NameVal.text = playInfo.name;
            m_MaxLevel.text = playInfo.leaderCardLevel + "/" + card.m_MaxLevel;
            // Displays the star level minus two, e.g. a card with m_StarLevel 5 shows 3.
            m_MaxZhuan.text = (card.m_StarLevel - 2).ToString();
            // The three stats are summed into the m_Wu label, e.g. 10 + 12 + 8 shows 30; the m_Int
            // and m_Ti labels are cleared.
            int total = card.m_Wu + card.m_Int + card.m_Ti;
            m_Wu.text = total.ToString();
            m_Int.text = string.Empty;
            m_Ti.text = string.Empty;
            m_AttackFactor.text = card.m_BaseAttack.ToString();
            m_LifeFactor.text = card.m_BaseLife.ToString();
            m_LeaderShip.text = card.m_LeaderShip.ToString();

            m_StrAttack.text = mgr.GetString((int)StringIndex.STR_Col_ATTACK);
            m_StrGradup.text = mgr.GetString((int)StringIndex.STR_Col_GRADUP);
            m_StrInteligence.text = string.Empty;
            m_StrLeaderShip.text = mgr.GetString((int)StringIndex.STR_Col_LEADERSHIP); ;
            m_StrLevel.text = mgr.GetString((int)StringIndex.STR_Col_LEVEL);
            m_StrLife.text = mgr.GetString((int)StringIndex.STR_Col_LIFE);
            m_StrStrength.text = mgr.GetString((int)StringIndex.STR_Col_STRENGTH);
            m_StrTili.text = string.Empty;

            OnStarLevelShow(card.m_StarLevel, card.m_MaxStarLevel);
            OnFlagIconShow(card.m_GroupID);
            
            Globals.Instance.GUIListener.InstantiateRoleCard(
                                        card.m_CardIcon,
                                        card.m_StarLevel,
                                        card.m_CardTypeName,
                                        card.m_CardIcon,
                                        m_Icon.transform, 
                                        Vector3.zero, 
										Vector3.one,
                                        true);
        }

        string[] args = new string[] {playInfo.name};
        string desc = string.Empty;
        // Three outcomes: an already concerned player gets common_text_21, a player who is neither
        // concerned nor a friend gets common_text_19, and a friend who is not concerned gets an
        // empty description. The player's name is the format argument in both texts.
        if (pm.IsConcern(playInfo.id))
        {
            desc = mgr.GetStringWithArgs((int)StringIndex.common_text_21, args);
        }
        else if (!pm.IsFriend(playInfo.id))
        {
            desc = mgr.GetStringWithArgs((int)StringIndex.common_text_19, args); 
        }

        ConcernDescLabel.text = desc;
        // Shows the localized label, a colon and the size of the main player's concern list, e.g.
        // "...: 4".
        ConcernTotalLabel.text = mgr.GetString((int)StringIndex.common_text_20) + ": " + pm.m_ConcernList.Count;
        
        m_PlayerInfo = playInfo;
    }

    /// <summary>
    /// For each of maxLevel slots, adds a background sprite from AllCardAtlas entry 8. For the
    /// first `level` slots it also adds a sprite from m_Atlas entry 3 at z -1 so it sits in front.
    /// For example, level 3 of 5 gives five backgrounds with three of them covered. StarSlots needs
    /// at least maxLevel elements. Sprites are added on each call and never removed here.
    /// </summary>
    private void OnStarLevelShow(int level, int maxLevel)
    {
        for (int i = 0; i < maxLevel; ++i)
        {
            UISprite sp = null;
            sp = NGUITools.AddSprite(StarSlots[i], AllCardAtlas, AllCardAtlas.spriteList[8].name);
            if (sp)
            {
                sp.MakePixelPerfect();
            }

            if (i < level)
            {
                sp = NGUITools.AddSprite(StarSlots[i], m_Atlas, m_Atlas.spriteList[3].name);
                sp.transform.localPosition = new Vector3(0, 0, -1);
                sp.MakePixelPerfect();
            }
        }
    }
    
    /// <summary>
    /// Group ids 0 to 3 map to the gold, red, blue and purple icon indices in AllCardAtlas. Any
    /// other id leaves index at -1 and adds no flag. Depth 3 draws the flag above widgets with
    /// lower depth.
    /// </summary>
    private void OnFlagIconShow(int id)
    {
        int index = -1;
        if (id == 0)
        {
            index = ((int)STAR_LEVEL_ICON.STAR_LEVEL_ICON_Gold);
        }
        else if(id == 1)
        {
            index = ((int)STAR_LEVEL_ICON.STAR_LEVEL_ICON_Red);
        }
        else if(id == 2)
        {
            index = ((int)STAR_LEVEL_ICON.STAR_LEVEL_ICON_Blue);
        }
        else if(id == 3)
        {
            index = ((int)STAR_LEVEL_ICON.STAR_LEVEL_ICON_Purple);
        }

        if (index != -1)
        {
            UISprite sp = NGUITools.AddSprite(FlagSlot, AllCardAtlas, AllCardAtlas.spriteList[index].name);
            sp.MakePixelPerfect();
			sp.depth = 3;
        }
    }

    /// <summary>
    /// If the player is neither friend nor concerned, an add-concern command is sent and tracked.
    /// If the player is already concerned, a concern note is sent. A friend who is not concerned
    /// gets no command. The close callback fires in every case.
    /// </summary>
    public void OnConcernBtnClick()
    {
        Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyFriend pm = mainPlayer.m_property.m_FriendPro;
        
        //click concern button
        if (!pm.IsFriend(m_PlayerInfo.id) && !pm.IsConcern(m_PlayerInfo.id))
        {
            NetSender.Instance.SendAddConcernCmd(m_PlayerInfo.id);

            //Track Send Concern Request
            Globals.Instance.DataAnalysisManager.CollectInviteFriendAfterBattle(m_PlayerInfo.id);
        }
        else if (pm.IsConcern(m_PlayerInfo.id))
        {
            NetSender.Instance.SentConcernNoteCmd(m_PlayerInfo.id);
        }
        
        if (m_OnAddConcernUIShow != null)
        {
            m_OnAddConcernUIShow(false);
        }
    }

    public void OnCancelBtnClick()
    {
        if (m_OnAddConcernUIShow != null)
        {
            m_OnAddConcernUIShow(false);
        }
    }

    public void OnReturnBtnClick()
    {
        if (m_OnAddConcernUIShow != null)
        {
            m_OnAddConcernUIShow(false);
        }
    }

    /// <summary>
    /// Reports through the base class callback with true, unlike the buttons, which use their own
    /// delegate with false.
    /// </summary>
    public override void OnClose()
    {
        if (m_OnCommonUIClose != null)
        {
            m_OnCommonUIClose(true);
        }
    }

    void OnDestroy()
    {
        // Asks Unity to unload assets no longer referenced, such as atlases and icons used only by
        // this window.
        Resources.UnloadUnusedAssets();
    }
}
