/*
 * Gathers gameplay analytics and sends them as Umeng Analytics events, with a few events also sent
 * through ExternAPIProxy. Most data arrives in two steps. Collect setters first accumulate
 * counters or arguments, either in fields of this component or in PlayerPrefs. Then CollectData or
 * a CollectData_ method builds a string dictionary, sends the event, and in several cases resets
 * the stored state. Battle, invite and recharge values are kept in PlayerPrefs, so they persist
 * across sessions; energy, PVP, card and mail data live only in fields. The stored parts must be
 * set before the send is triggered, or the event carries empty or old values.
 */
using RENNOTIA;
using System.Collections.Generic;
using UnityEngine;

public class DataAnalysisManager : MonoBehaviour {

    /// <summary>
    /// Stored as an int under KD_BATTLE_TYPE. CollectData_BattleData maps 1, 2 and 3 to the three
    /// battle events and sends nothing for None.
    /// </summary>
    public enum BattleType
    {
        None = 0,
        Normal = 1,
        Elite = 2,
        Activity = 3,
        _NUM,
    }
    /// <summary>
    /// Selects the branch in CollectData; _NUM has no case and falls to default.
    /// </summary>
    public enum DataAnalysisType
    { 
        NormalBattle = 0,
        EliteBattle,
        ActivityBattle,
        BuyEnergy,
        BattleRevive,
        NormalPVP,
        StrengthenPVP,
        BuyPVPCoin,
        RefreshPVPList_Allwin,
        RefreshPVPList_NoneAllwin,
        GetPVPIncome,
        BeachHeadManage,
        BeachHeadConquer,
        BeachHeadFreedom,
        LevelupCard,
        TransCard,
        SellCard,
        GACHACard,
        InviteFriendAfterBattle,
        InviteFriendByID,
        InviteFriendByList,
        FinishQuest,   
        ComposeTreasure,
        RechargeGold,
        GetVIPGift,
        ReadMail,
        ReadHelp,
        _NUM
    }

    #region BUY_ENERGY
    /// <summary>
    /// Index 0 counts energy purchases and index 1 sums their gold cost; both are reset after
    /// sending.
    /// </summary>
    private int[] m_BuyEnergy = new int[2];
    #endregion

    #region BATTLE_REVIVE
    private int m_BattleReviveTimes = 0;
    #endregion 

    #region PVP
    private string m_NormalpvpTarget = string.Empty;
    private bool isStrengthenPVPBattle = false;
    private int m_pvpBuyToken = 0;
    /// <summary>
    /// Index 0 counts refreshes made with the total-win flag and index 1 counts all others.
    /// </summary>
    private int[] m_pvpRefreshTimes= new int[2];
    #endregion 

    #region CONQUER
    /// <summary>
    /// Index 0 is the target id and index 1 is the battle result.
    /// </summary>
    private string[] m_conquerArgs = new string[2];
    #endregion

    #region RESISTENCE
    private string[] m_resistenceArgs = new string[2];
    #endregion

    #region CARD_LEVELUP
    /// <summary>
    /// Index 0 is the main card id, index 1 the material summary built at send time, index 2 the
    /// silver cost and index 3 the reached level.
    /// </summary>
    private string[] m_CardLevelupArgs = new string[4];
    /// <summary>
    /// Maps a card id to how many copies are selected; a key is removed when its count would drop
    /// below one.
    /// </summary>
    private Dictionary<int, int> m_LevelupMaterialList = new Dictionary<int, int>();
    #endregion

    #region CARD_TRANSFORM
    /// <summary>
    /// Index 0 is the main card, index 1 the material ids, index 2 the item ids and index 3 the
    /// result card.
    /// </summary>
    private string[] m_CardTransfromArgs = new string[4];
    #endregion

    #region SELL_CARD
    private Dictionary<int, int> m_SellCardList = new Dictionary<int, int>();
    #endregion 

    #region READ_MAIL_REWARD
    /// <summary>
    /// Replaced as a whole by CollectReadMailReward; CollectData only checks whether index 1 is
    /// empty.
    /// </summary>
    private string[] m_ReadMailReward = new string[4];
    #endregion 

    #region READ_HELP
    private int m_ReadHelpTimes = 0;
    #endregion    


    /// <summary>
    /// The args are positional. Each case indexes them directly, so passing too few throws
    /// IndexOutOfRangeException. Some cases ignore args and read fields instead.
    /// </summary>
    public void CollectData(DataAnalysisType type, params string[] args)
    {
        
        Dictionary<string, string> dict = new Dictionary<string, string>();
        string dictText = string.Empty;

        switch (type)
        { 
            case DataAnalysisType.NormalBattle:
                dict.Clear();
                // The stored battle ID itself becomes the key and the result its value; for
                // example, ID "1024" with result "1" adds the pair 1024 → 1.
                dict.Add(PlayerPrefs.GetString("KD_BATTLE_ID"), PlayerPrefs.GetString("KD_BATTLE_RESULT"));
                dict.Add("rewardSilver", args[0]);
                dict.Add("rewardGold", args[1]);
                dict.Add("rewardItem", args[2]);
                dict.Add("rewardCardID", args[3]);
                Umeng.Analytics.Event("NormalBattle", dict);

                // Only NormalBattle also writes the pairs to the debug log, as "[key value],"
                // entries.
                foreach (KeyValuePair<string, string> kvp in dict)
                    dictText += "[" + kvp.Key + " " + kvp.Value + "],";
                Utility.DebugLog(">>>>>>>Event:NormalBattle dict:" + dictText);
                break;

            case DataAnalysisType.EliteBattle:
                dict.Clear();
                dict.Add(PlayerPrefs.GetString("KD_BATTLE_ID"), PlayerPrefs.GetString("KD_BATTLE_RESULT"));
                dict.Add("rewardSilver", args[0]);
                dict.Add("rewardGold", args[1]);
                dict.Add("rewardItem", args[2]);
                dict.Add("rewardCardID", args[3]);
                Umeng.Analytics.Event("EliteBattle", dict);
                break;

            case DataAnalysisType.ActivityBattle:
                dict.Clear();
                dict.Add(PlayerPrefs.GetString("KD_BATTLE_ID"), PlayerPrefs.GetString("KD_BATTLE_RESULT"));
                dict.Add("rewardSilver", args[0]);
                dict.Add("rewardGold", args[1]);
                dict.Add("rewardItem", args[2]);
                dict.Add("rewardCardID", args[3]);
                Umeng.Analytics.Event("ActivityBattle", dict);
                break;

          
            case DataAnalysisType.BuyEnergy:
                CollectData_BuyEnergy();
                break;

            case DataAnalysisType.BattleRevive:
                // The revive count is sent but not reset here, so each later send reports the
                // running total.
                if (m_BattleReviveTimes > 0)
                {
                    Umeng.Analytics.Event("BattleRevive", m_BattleReviveTimes.ToString());
                }
                break;

            case DataAnalysisType.NormalPVP:
                dict.Clear();
                dict.Add("cid", args[0]);
                dict.Add("result", args[1]);
                Umeng.Analytics.Event("NormalPVP", dict);
                break;

            case DataAnalysisType.StrengthenPVP:
                dict.Clear();
                dict.Add("cid", args[0]);
                dict.Add("result", args[1]);
                Umeng.Analytics.Event("StrengthenPVP", dict);
                break;

            case DataAnalysisType.BuyPVPCoin:
                // The buy-token and refresh counters below are likewise sent without being reset.
                if (m_pvpBuyToken != 0)
                {
                    Umeng.Analytics.Event("BuyPVPCoin", m_pvpBuyToken.ToString());
                }
                break;

            case DataAnalysisType.RefreshPVPList_Allwin:
                if (m_pvpRefreshTimes[0] != 0)
                {
                    Umeng.Analytics.Event("RefreshPVPList_Allwin", m_pvpRefreshTimes[0].ToString());
                }
                break;
                
            case DataAnalysisType.RefreshPVPList_NoneAllwin:
                if (m_pvpRefreshTimes[1] != 0)
                {
                    Umeng.Analytics.Event("RefreshPVPList_NoneAllwin", m_pvpRefreshTimes[1].ToString());
                }
                break;

            case DataAnalysisType.GetPVPIncome:
                dict.Clear();
                dict.Add("result", args[0]);
                dict.Add("glod", args[1]);
                dict.Add("silver", args[2]);
                Umeng.Analytics.Event("GetPVPIncome", dict);
                break;

            case DataAnalysisType.BeachHeadManage:
                ExternAPIProxy.LogEvent_ID12();
                break;

            case DataAnalysisType.BeachHeadConquer:
                CollectData_ConquerBattle(args);
                break;

            case DataAnalysisType.BeachHeadFreedom:
                CollectData_FreedomBattle(args);
                break;

            case DataAnalysisType.LevelupCard:
                CollectData_CardLevelup();
                break;

            case DataAnalysisType.TransCard:
                {
                    // args[0] supplies the result card; the other three values come from the
                    // earlier CollectCardTransfrom calls.
                    m_CardTransfromArgs[3] = args[0];

                    dict.Clear();
                    dict.Add("main", m_CardTransfromArgs[0]);
                    dict.Add("costCard", m_CardTransfromArgs[1]);
                    dict.Add("costItemID", m_CardTransfromArgs[2]);
                    dict.Add("resultCard", m_CardTransfromArgs[3]);
                    Umeng.Analytics.Event("TransCard", dict);
                }
                break;

            case DataAnalysisType.SellCard:
                CollData_SellCard();
                break;

            case DataAnalysisType.GACHACard:
                dict.Clear();
                dict.Add("cardBagID", args[0]);
                dict.Add("type", args[1]);
                Umeng.Analytics.Event("GACHACard", dict);
                break;

            case DataAnalysisType.InviteFriendAfterBattle:
                Umeng.Analytics.Event("InviteFriendAfterBattle", args[0]);
                break;

            case DataAnalysisType.InviteFriendByID:
                Umeng.Analytics.Event("InviteFriendByID", args[0]);
                break;

            case DataAnalysisType.InviteFriendByList:
                Umeng.Analytics.Event("InviteFriendByList", args[0]);
                break;

            case DataAnalysisType.FinishQuest:
                dict.Clear();
                dict.Add("questId", args[0]);
                dict.Add("level", args[1]);
                Umeng.Analytics.Event("FinishQuest", dict);
                break;

            case DataAnalysisType.ComposeTreasure:
                Umeng.Analytics.Event("ComposeTreasure", args[0]);
                break;

            case DataAnalysisType.RechargeGold:
                CollcetData_RechangeMoney();
                break;

            case DataAnalysisType.GetVIPGift:
                Umeng.Analytics.Event("GetVIPGift", args[0]);
                break;

            case DataAnalysisType.ReadMail:
                // Whether to send is decided by the stored reward array, but the values sent are
                // taken from args.
                if (m_ReadMailReward[1] != string.Empty)
                {
                    dict.Clear();
                    dict.Add("item", args[0]);
                    dict.Add("gold", args[1]);
                    dict.Add("silver", args[2]);
                    dict.Add("cardId", args[3]);
                    Umeng.Analytics.Event("ReadMail", dict);
                }
                break;

            case DataAnalysisType.ReadHelp:
                if (m_ReadHelpTimes > 0)
                {
                    Umeng.Analytics.Event("ReadHelp", m_ReadHelpTimes.ToString());
                    // The help-read count is cleared after sending, so each event reports only the
                    // reads since the last send.
                    m_ReadHelpTimes = 0;
                }
                break;

            default:
                break;
        }
    }

    public void CollectBattleType(BattleType type)
    {
        // Persisted so that CollectData_BattleData can choose the event later.
        PlayerPrefs.SetInt("KD_BATTLE_TYPE", (int)type);
    }
    public void CollectBattleID(int id)
    {
        PlayerPrefs.SetString("KD_BATTLE_ID" ,id.ToString());
    }
    public void CollectBattleResult(int isWinner)
    {
        PlayerPrefs.SetString("KD_BATTLE_RESULT", isWinner.ToString());
    }
    /// <summary>
    /// Sends only when type, ID and result are all stored, the type is above 0 and the result is
    /// not "-1". Types 1 to 3 pick the event; any other type sends nothing. data is forwarded as
    /// silver, gold, item and card id.
    /// </summary>
    public void CollectData_BattleData(string[] data)
    {
        if (!PlayerPrefs.HasKey("KD_BATTLE_TYPE"))
            return;
        if (!PlayerPrefs.HasKey("KD_BATTLE_ID"))
            return;
        if (!PlayerPrefs.HasKey("KD_BATTLE_RESULT"))
            return;
        if (PlayerPrefs.GetInt("KD_BATTLE_TYPE") > 0 && 
            PlayerPrefs.GetString("KD_BATTLE_RESULT") != "-1")
        {
            switch (PlayerPrefs.GetInt("KD_BATTLE_TYPE"))
            { 
                case 1:
                    CollectData(DataAnalysisType.NormalBattle, data);
                    break;
                case 2:
                    CollectData(DataAnalysisType.EliteBattle, data);
                    break;
                case 3:
                    CollectData(DataAnalysisType.ActivityBattle, data);
                    break;
            }
        }
    }

    public void CollectBuyEnergyTimes()
    {
        // Counts one energy purchase; CollectData_BuyEnergy sends and clears the count.
        m_BuyEnergy[0] ++;
    }
    public void CollectBuyEnergyCost(int cost)
    {
        m_BuyEnergy[1] += cost;
    }
    public void CollectData_BuyEnergy()
    {
        // Nothing is sent when no purchase was counted. After sending, both the count and the cost
        // restart at zero.
        if (m_BuyEnergy[0] !=0 )
        {
            ExternAPIProxy.LogEvent_ID4(m_BuyEnergy[0].ToString(), m_BuyEnergy[1].ToString());
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("times", m_BuyEnergy[0].ToString());
            dict.Add("coatGold", m_BuyEnergy[1].ToString());
            Umeng.Analytics.Event("BuyEnergy", dict);

            m_BuyEnergy[0] = 0;
            m_BuyEnergy[1] = 0;
        }
    }

    public void CollectBattleReviveTimes()
    {
        m_BattleReviveTimes ++;
    }

    public void CollectPVPTarget(int id)
    {
        m_NormalpvpTarget = id.ToString();
    }
    public void CollectPVPFlag(bool flag)
    {
        isStrengthenPVPBattle = flag;
    }
    public void CollectData_NormalPVP(string result)
    {
        string[] args = new string[2];
        args[0] = m_NormalpvpTarget;
        args[1] = result;
        // The flag is not reset, so it keeps choosing the event until CollectPVPFlag is called
        // again.
        if (!isStrengthenPVPBattle)
            CollectData(DataAnalysisType.NormalPVP, args);
        else
            CollectData(DataAnalysisType.StrengthenPVP, args);
    }

    public void CollectPVPBuyToken()
    {
        m_pvpBuyToken++;
    }
    public void CollectPVPRefreshTimes(bool isTotalWin)
    {
        if (isTotalWin)
            m_pvpRefreshTimes[0]++;
        else
            m_pvpRefreshTimes[1]++;
    }

    public void CollectConquerTarget(int id)
    {
        m_conquerArgs[0] = id.ToString();
    }
    public void CollectData_ConquerBattle(string[] args)
    {
        // The result from args[0] is paired with the target id stored earlier by
        // CollectConquerTarget.
        m_conquerArgs[1] = args[0];
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("cid", m_conquerArgs[0]);
        dict.Add("result", m_conquerArgs[1]);
        Umeng.Analytics.Event("BeachHeadConquer", dict);
    }

    public void CollectFreedomBattleBoss(int id)
    {
        m_resistenceArgs[0] = id.ToString();
    }
    public void CollectData_FreedomBattle(string[] args)
    {
        // Same pairing as the conquer event, using the boss id stored by CollectFreedomBattleBoss.
        m_resistenceArgs[1] = args[0];
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("cid", m_resistenceArgs[0]);
        dict.Add("result", m_resistenceArgs[1]);
        Umeng.Analytics.Event("BeachHeadFreedom", dict);
    }

    public void CollectCardLevelupMain(int id)
    {
        m_CardLevelupArgs[0] = id.ToString();
    }
    public void ClearCardLevelupMaterialList()
    {
        m_CardLevelupArgs[1] = string.Empty;
        m_LevelupMaterialList.Clear();
    }
    /// <summary>
    /// With isAdd false, the count is decremented and the key removed once it reaches one. Removing
    /// an id that is absent does nothing.
    /// </summary>
    public void CollectCardLevelupMaterial(int card_id = 0, bool isAdd = true)
    {
        if (isAdd)
        {
            if (m_LevelupMaterialList.ContainsKey(card_id))
            {
                m_LevelupMaterialList[card_id]++;
            }
            else
            {
                m_LevelupMaterialList.Add(card_id, 1);
            }
        }
        else
        {
            if (m_LevelupMaterialList.ContainsKey(card_id))
            {
                if (m_LevelupMaterialList[card_id] > 1)
                    m_LevelupMaterialList[card_id]--;
                else
                    m_LevelupMaterialList.Remove(card_id);
            }
        }
    }
    public void CollectCardLevelupPrice_UpLevel(int money, int level)
    {
        m_CardLevelupArgs[2] = money.ToString();
        m_CardLevelupArgs[3] = level.ToString();
    }
    public void CollectData_CardLevelup()
    {
        // The summary is rebuilt on each send, but the material counts stay until
        // ClearCardLevelupMaterialList is called.
        m_CardLevelupArgs[1] = string.Empty;
        foreach (KeyValuePair<int, int> kvp in m_LevelupMaterialList)
        {
            // For example, {101:2, 205:1} yields "101:2:205:1:", in the dictionary's enumeration
            // order.
            m_CardLevelupArgs[1] += kvp.Key + ":" + kvp.Value +":";
        }

        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("main", m_CardLevelupArgs[0]);
        dict.Add("costCard", m_CardLevelupArgs[1]);
        dict.Add("costSilver", m_CardLevelupArgs[2]);
        dict.Add("upLevel", m_CardLevelupArgs[3]);
        Umeng.Analytics.Event("LevelupCard", dict);
    }

    public void CollectCardTransfromMain(int id)
    {
        m_CardTransfromArgs[0] = id.ToString();
    }
    public void ClearCardTransfromMaterialList()
    {
        m_CardTransfromArgs[1] = string.Empty;
        m_CardTransfromArgs[2] = string.Empty;
    }
    public void CollectCardTransfromMaterial(int id)
    {
        // Appends "id:", so ids 12 then 15 give "12:15:"; the string is cleared only by
        // ClearCardTransfromMaterialList.
        m_CardTransfromArgs[1] += (id) + ":";
    }
    public void CollectCardTransfromItem(int id)
    {
        m_CardTransfromArgs[2] += (id) + ":";
    }

    public void ClearSellCardList()
    {
        m_SellCardList.Clear();
    }
    public void CollectSellCardID(int card_id = 0, bool isAdd = true)
    {
        if (isAdd)
        {
            if (m_SellCardList.ContainsKey(card_id))
            {
                m_SellCardList[card_id]++;
            }
            else
            {
                m_SellCardList.Add(card_id, 1);
            }
        }
        else
        {
            if (m_SellCardList.ContainsKey(card_id))
            {
                if (m_SellCardList[card_id] > 1)
                    m_SellCardList[card_id]--;
                else
                    m_SellCardList.Remove(card_id);
            }
        }
    }
    /// <summary>
    /// Flattens the list the same way as the level-up summary, sends it, then clears it; an empty
    /// list sends an empty string.
    /// </summary>
    public void CollData_SellCard()
    {
        string args = string.Empty;
        foreach (KeyValuePair<int, int> kvp in m_SellCardList)
        {
            args += kvp.Key.ToString() + ":" + kvp.Value.ToString() + ":";
        }
        Umeng.Analytics.Event("SellCard", args);
        ClearSellCardList();
    }

    public void CollectInviteFriendAfterBattle(int player_id)
    {
        // Stores the invited player id. The matching CollectData_ method fires only when a later
        // id equals it, then writes 0 so the event fires once.
        PlayerPrefs.SetInt("KD_INVITE_FRIEND_AFTER_BATTLE", player_id);
    }
    public void CollectData_InviteFriendAfterBattle(string player_id)
    {
        if (!PlayerPrefs.HasKey("KD_INVITE_FRIEND_AFTER_BATTLE"))
            return;
        if (PlayerPrefs.GetInt("KD_INVITE_FRIEND_AFTER_BATTLE") == 0)
            return;
        // int.Parse throws FormatException if player_id is not numeric.
        if (PlayerPrefs.GetInt("KD_INVITE_FRIEND_AFTER_BATTLE") == int.Parse(player_id))
        {
            ExternAPIProxy.LogEvent_ID19();
            PlayerPrefs.SetInt("KD_INVITE_FRIEND_AFTER_BATTLE", 0);
        }
    }
    public void CollectInviteFriendByID(int player_id)
    {
        PlayerPrefs.SetInt("KD_INVITE_FRIEND_BY_ID", player_id);
    }
    public void CollectData_InviteFriendByID(string player_id)
    {
        if (!PlayerPrefs.HasKey("KD_INVITE_FRIEND_BY_ID"))
            return;
        if (PlayerPrefs.GetInt("KD_INVITE_FRIEND_BY_ID") == 0)
            return;
        if (PlayerPrefs.GetInt("KD_INVITE_FRIEND_BY_ID") == int.Parse(player_id))
        {
            ExternAPIProxy.LogEvent_ID20();
            PlayerPrefs.SetInt("KD_INVITE_FRIEND_BY_ID", 0);
        }
    }
    public void CollectInviteFriendByList(int player_id)
    {
        PlayerPrefs.SetInt("KD_INVITE_FRIEND_BY_LIST", player_id);
    }
    public void CollectData_InviteFriendByList(string player_id)
    {
        if (!PlayerPrefs.HasKey("KD_INVITE_FRIEND_BY_LIST"))
            return;
        if (PlayerPrefs.GetInt("KD_INVITE_FRIEND_BY_LIST") == 0)
            return;
        if (PlayerPrefs.GetInt("KD_INVITE_FRIEND_BY_LIST") == int.Parse(player_id))
        {
            ExternAPIProxy.LogEvent_ID21();
            PlayerPrefs.SetInt("KD_INVITE_FRIEND_BY_LIST", 0);
        }
    }

    public void CollectRechangeMoneyID(int id)
    {
        PlayerPrefs.SetInt("KD_RECHANGE_MONEY_ID", id);
    }
    public void CollcetData_RechangeMoney()
    {
        if (!PlayerPrefs.HasKey("KD_RECHANGE_MONEY_ID"))
            return;
        if (PlayerPrefs.GetInt("KD_RECHANGE_MONEY_ID") == 0)
            return;
        // Recharge IDs 1 to 7 map to fixed amount strings; any other non-zero ID keeps the default
        // "6".
        string money = "6";
        switch (PlayerPrefs.GetInt("KD_RECHANGE_MONEY_ID"))
        { 
            case 1:
                money = "6";
                break;
            case 2:
                money = "30";
                break;
            case 3:
                money = "68";
                break;
            case 4:
                money = "153";
                break;
            case 5:
                money = "278";
                break;
            case 6:
                money = "388";
                break;
            case 7:
                money = "648";
                break;
        }
        Umeng.Analytics.Event("RechargeGold", money);
        // Writing 0 makes the early return above skip further sends until a new ID is stored.
        PlayerPrefs.SetInt("KD_RECHANGE_MONEY_ID", 0);
    }
    
    public void CollectReadMailReward(string[] reward)
    {
        // Keeps the caller's array itself, so later changes to that array are seen here.
        m_ReadMailReward = reward;
    }

    public void CollectReadHelpTimes()
    {
        m_ReadHelpTimes ++;
    }

    public void CollectLoginUser(string userid, string lv, string plantform)
    {
        // Gender is always reported as Unknown and age as 0; only the id, platform and level come
        // from the caller.
        Umeng.GA.SetUserInfo(userid, Umeng.GA.Gender.Unknown, 0, plantform);
        Umeng.GA.SetUserLevel(lv);
    }

}
