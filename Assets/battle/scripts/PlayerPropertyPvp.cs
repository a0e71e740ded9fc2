// The game's own PlayerPropertyPvp (missing from the first commit): the main player's PVP ("hegemony") rank, tokens and targets.
using System.Collections.Generic;
using UnityEngine;
using myth;

/// <summary>
/// Holds the main player's PVP ("hegemony") state: token, rank, highest power, daily refresh
/// counters, pay info and the current targets. Init and PvpTargetsChange both rebuild the target
/// array from a HegemonyTargetsProto in the proto's order, copying each target's leader and slot
/// cards when a team is sent. PvpTargetStatusChange then updates one target by its index in that
/// array, so the index only holds meaning until the next rebuild.
/// </summary>
public class TargetSandboxSlotInfo
{
    public int slotId;
    public int cardID;
    public int cardLevel;
}

public class HegemonyTargetInfo
{
    public class TargetSandboxInfo
    {
        public int leader;
        public List<TargetSandboxSlotInfo> sandboxInfo = new List<TargetSandboxSlotInfo>();
    }

    public int id;
    public string name;
    public int level;
    public int rank;
    public int status;   // 1 = beaten
    public int power;
    public TargetSandboxInfo sandboxInfo = new TargetSandboxInfo();
}

public class PlayerPropertyPvp : MonoBehaviour
{
    public class GetPayInfo
    {
        public int m_LastHegemonyPayDay;
        public int m_Silver;
        public int m_Gold;
    }

    public int m_Token;
    public int m_RankExp;
    public int m_RankLevel = 1;
    public int m_MaxPower;
    public int m_RefreshHegemonyCount;
    public int m_LastRefreshHegemonyDay;
    /// <summary>
    /// Starts empty, so a status change before the first Init falls outside the bounds and is
    /// ignored.
    /// </summary>
    public HegemonyTargetInfo[] m_TargetList = new HegemonyTargetInfo[0];
    public GetPayInfo m_GetPayInfo = new GetPayInfo();

    public void Init(HegemonyTargetsProto info)
    {
        // A new array sized to the proto's list, so positions match the server's order and the old
        // targets are dropped.
        m_TargetList = new HegemonyTargetInfo[info.targets.Count];
        for (int i = 0; i < m_TargetList.Length; i++)
        {
            HegemonyTargetProto t = info.targets[i];
            HegemonyTargetInfo target = new HegemonyTargetInfo { id = t.id, name = t.name, level = t.level, rank = t.rank, status = t.status, power = t.power };
            // A target sent without a team keeps leader 0 and an empty slot list.
            if (t.sandbox != null)
            {
                target.sandboxInfo.leader = t.sandbox.leader;
                foreach (TargetSandboxSlotProto slot in t.sandbox.slots)
                    target.sandboxInfo.sandboxInfo.Add(new TargetSandboxSlotInfo { slotId = slot.slotId, cardID = slot.cardId, cardLevel = slot.cardlevel });
            }
            m_TargetList[i] = target;
        }
    }

    public void PvpTargetsChange(HegemonyTargetsProto info)
    {
        Init(info);
    }

    // slot: the target's place in m_TargetList
    public void PvpTargetStatusChange(int slot, int status)
    {
        // An index outside the array is ignored rather than throwing.
        if (slot >= 0 && slot < m_TargetList.Length)
            m_TargetList[slot].status = status;
    }

    public void SetGetPayInfo(int lastHegemonyPayDay, int silver, int gold)
    {
        m_GetPayInfo.m_LastHegemonyPayDay = lastHegemonyPayDay;
        m_GetPayInfo.m_Silver = silver;
        m_GetPayInfo.m_Gold = gold;
    }
}
