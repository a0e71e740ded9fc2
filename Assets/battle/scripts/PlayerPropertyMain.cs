// The game's own PlayerPropertyMain (missing from the first commit): the main player's account, money, items, stages and team.
using System.Collections.Generic;
using UnityEngine;
using myth;

/// <summary>
/// Holds the main player's account data: money, level, items, stage progress, team slots, VIP,
/// sign-in rewards, reconnect details and a running server clock. Whole protos replace a part
/// (items, stages, team, VIP, sign-in), and small change messages patch it (item counts, one big
/// stage, current stage). The clock is set from the server, then advanced every frame in Update, so
/// CurTimeMillisecond keeps moving between syncs. HasCardBagFull and IsLeaderShipFull combine this
/// data with PlayerPropertyCard on the same object and with the level, VIP and card tables reached
/// through Globals.
/// </summary>
public class VipInfo
{
    public int level;
    public int exp;
}

public class PlayerPropertyMain : MonoBehaviour
{
    public class EnergyInfo
    {
        public int count;    // energy bought today
        public int lastDay;
    }

    public class SandboxInfo
    {
        public Dictionary<int, long> slots = new Dictionary<int, long>(); // slot -> card instId
        public int leader;
        public int friend;   // the slot of the helper
    }

    public class ContSignInfo
    {
        public int m_ConsecutiveDays;
        public int m_ConsecutiveFlag;   // bit i: reward of day i taken
        public int m_CumulateNum;
        public int m_CumulateRewardNum;

        public void ContSignRewardReceive(int day)
        {
            // For example, day 3 ORs in 1 << 3 = 8. C# takes shift counts modulo 32 for int, so
            // day 32 would set bit 0 again.
            m_ConsecutiveFlag |= 1 << day;
        }
    }

    public int m_id;
    public string m_name = string.Empty;
    public int m_gold1;
    public int m_gold2;
    public long m_silver;
    public int m_energy;
    /// <summary>
    /// Starts at 1. Table lookups below use m_level - 1, so level 1 reads row 0.
    /// </summary>
    public int m_level = 1;
    public int m_exp;
    public int m_vipGift;
    public int m_NewGuideStep;
    public int m_BagSlotsNum;   // card slots bought
    public int m_Speedup;

    public EnergyInfo m_EnergyInfo = new EnergyInfo();
    /// <summary>
    /// Holds the proto object as sent. SetStageData swaps the reference, and the change methods
    /// edit its lists directly.
    /// </summary>
    public StagesProto m_StageInfo = new StagesProto();
    public SandboxInfo m_SandboxInfo = new SandboxInfo();
    public VipInfo m_VipInfo = new VipInfo();
    public ContSignInfo m_ContSign = new ContSignInfo();
    private Dictionary<int, int> m_Items = new Dictionary<int, int>();

    // where to reconnect (Globals.CheckServerConnect)
    public string m_ServerIP;
    public int m_ServerPort;
    public string m_SessionID;
    public long m_ExpireTime;

    // server time, running on with the frames
    private long m_ServerTime;
    /// <summary>
    /// Seconds of unscaled frame time since the clock was last set.
    /// </summary>
    private double m_Elapsed;

    public long CurTimeMillisecond
    {
        // For example, after setting 1,000,000 and 2.5 s of frames, this returns 1,002,500. The
        // cast drops fractions of a millisecond.
        get { return m_ServerTime + (long)(m_Elapsed * 1000.0); }
        // Setting resets the elapsed seconds, so the new server value becomes the base.
        set { m_ServerTime = value; m_Elapsed = 0; }
    }

    void Update()
    {
        // Unscaled time keeps the clock running at real speed even when Time.timeScale slows or
        // pauses the game.
        m_Elapsed += Time.unscaledDeltaTime;
    }

    public void SetReconnectInfo(string ip, int port, string sessionID, long expireTime)
    {
        m_ServerIP = ip;
        m_ServerPort = port;
        m_SessionID = sessionID;
        m_ExpireTime = expireTime;
    }

    public void SetItemData(ItemsProto info)
    {
        m_Items.Clear();
        foreach (ItemProto item in info.items)
            m_Items[item.id] = item.num;
    }

    public void ItemNumChange(int id, int num)
    {
        // Stores the new total, not a change. An id not yet known is added.
        m_Items[id] = num;
    }

    public int GetItemNum(int id)
    {
        int num;
        // Items never seen read as 0.
        return m_Items.TryGetValue(id, out num) ? num : 0;
    }

    public void SetStageData(StagesProto info)
    {
        m_StageInfo = info;
    }

    public void BigStageStatusChange(BigStageStatusChangeProto info)
    {
        // Removing before adding keeps one status per stage. The changed stage moves to the end,
        // and the change proto itself is stored.
        m_StageInfo.bigStages.RemoveAll(s => s.stageId == info.stageId);
        m_StageInfo.bigStages.Add(info);
    }

    public void CurrentBigStageChange(int id)
    {
        m_StageInfo.currentBigStageID = id;
    }

    public int GetBigStageLeftTimes(int stageId)
    {
        BigStageStatusChangeProto stage = m_StageInfo.bigStages.Find(s => s.stageId == stageId);
        // A stage with no status counts as 0 tries left.
        return stage != null ? stage.leftTimes : 0;
    }

    public void SetSandboxData(SandboxProto info)
    {
        // A fresh SandboxInfo drops slots missing from the new proto. The proto's helper becomes
        // friend.
        m_SandboxInfo = new SandboxInfo { leader = info.leader, friend = info.helper };
        // With no slots in the proto, the team is left empty rather than failing.
        if (info.slots != null)
            foreach (VariableValueProto slot in info.slots.values)
                m_SandboxInfo.slots[slot.id] = slot.value;
    }

    public void SetVipData(VipProto info)
    {
        m_VipInfo = new VipInfo { level = info.level, exp = info.exp };
        GetComponent<Actor>().SetNotifyInfo(true, ObserverType.OT_MainInfo, 0);
    }

    public void InitContSign(ContSignProto info)
    {
        m_ContSign = new ContSignInfo
        {
            m_ConsecutiveDays = info.consecutiveNum, m_ConsecutiveFlag = info.consecutiveReceiveFlag,
            m_CumulateNum = info.cumulativeNum, m_CumulateRewardNum = info.cumulativeRewardNum,
        };
        GetComponent<Actor>().SetNotifyInfo(true, ObserverType.OT_ActiveUI, 0);
    }

    // Is the card in the team?
    public bool HasCard(int instId)
    {
        // A linear scan of the slot values. The int id is widened to long to compare with the
        // stored instance ids.
        return m_SandboxInfo.slots.ContainsValue(instId);
    }

    public bool HasCardBagFull()
    {
        LevelData levelData = Globals.Instance.LevelManager.GetLevelData(m_level - 1);
        VipData vipData = Globals.Instance.OtherDataManager.GetVipData(m_VipInfo.level);
        // For example, 30 base slots + 5 from VIP + 10 bought = 45, and the bag counts as full at
        // 45 cards or more. A VIP level with no table row adds 0.
        int slots = levelData.baseSlots + (vipData != null ? vipData.m_MaxSlot : 0) + m_BagSlotsNum;
        return GetComponent<PlayerPropertyCard>().m_CardList.Count >= slots;
    }

    // Does the team's leadership reach the level's limit?
    public bool IsLeaderShipFull()
    {
        PlayerPropertyCard cardPro = GetComponent<PlayerPropertyCard>();
        int leaderShip = 0;
        foreach (long instId in m_SandboxInfo.slots.Values)
        {
            // Slot values are narrowed back to int ids. Cards missing from PlayerPropertyCard, or
            // without card data, add no leadership.
            CardInfo card = cardPro.GetCard((int)instId);
            CardData data = card != null ? Globals.Instance.CardManager.GetCardData(card.id) : null;
            if (data != null)
                leaderShip += data.m_LeaderShip;
        }
        // Reaching the level's limit exactly already counts as full.
        return leaderShip >= Globals.Instance.LevelManager.GetLevelData(m_level - 1).leaderShip;
    }

    public bool CheckSilver(int cost, bool bShowTip)
    {
        // Enough when silver is at least the cost. The tip is shown only on failure and only when
        // asked for.
        if (m_silver >= cost)
            return true;
        if (bShowTip)
            Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.SilverNotEnough, null);
        return false;
    }

    public bool CheckGold(int cost, bool bShowTip)
    {
        // Both gold counts are pooled; for example, 30 + 20 covers a cost of 50.
        if (m_gold1 + m_gold2 >= cost)
            return true;
        if (bShowTip)
            Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.GoldNotEnough, null);
        return false;
    }
}
