// The game's own PlayerPropertyBeachHead (missing from the first commit): the main player's beach-head buildings, mine, occupation and conquest targets.
using System.Collections.Generic;
using UnityEngine;
using myth;

/// <summary>
/// Holds the main player's beach-head state as the server sends it. It keeps five lists of card
/// instance ids, one per building, plus the mine income, who occupies the player and whom the
/// player occupies, and a list of conquest targets with the time that list was made. The Init and
/// Set methods replace a whole part with new objects built from the proto. AddCapeCollinson,
/// RemoveCapeCollinson and BeachHeadFree change the occupation in place, and adding a cape or being
/// freed raises the OT_BeachHeadOccupy notice on the Actor of the same object. OccupyItemInfo
/// copies an OccupyItemProto; its parameterless form is the blank entry with id 0.
/// </summary>
public class OccupyItemInfo
{
    public int id;   // 0: nobody
    public string name;
    public int rank;
    public int leaderCardId;
    public int leaderCardLevel;
    public int production;
    public long startTime;
    public long freeTime;

    public OccupyItemInfo() { }

    public OccupyItemInfo(OccupyItemProto info)
    {
        id = info.id;
        name = info.name;
        rank = info.rank;
        leaderCardId = info.leaderCardId;
        leaderCardLevel = info.leaderCardLevel;
        production = info.production;
        startTime = info.startTime;
        freeTime = info.freeTime;
    }
}

public class BeachHeadTargetInfo
{
    public int id;
    public string name;
    public int level;
    public int rank;
    public bool hasKing;
    public int leaderCardID;
    public int leaderCardLevel;
}

public class PlayerPropertyBeachHead : MonoBehaviour
{
    public class OccupyInfo
    {
        public OccupyItemInfo king = new OccupyItemInfo();   // who occupies me
        public List<OccupyItemInfo> capes = new List<OccupyItemInfo>();   // whom I occupy
    }

    public class TargetsInfo
    {
        public List<BeachHeadTargetInfo> m_Targets = new List<BeachHeadTargetInfo>();
        public long m_TargetsCreateTime;
    }

    // card instIds in each building
    public List<int> m_Training = new List<int>();
    public List<int> m_Barrack = new List<int>();
    public List<int> m_Ordnance = new List<int>();
    public List<int> m_Council = new List<int>();
    public List<int> m_Mines = new List<int>();
    /// <summary>
    /// Holds the proto object itself; SetMineIncomeInfo swaps in the new object rather than copying
    /// fields from it.
    /// </summary>
    public MineIncomeProto m_MineIncomeInfo = new MineIncomeProto();
    public OccupyInfo m_OccupyInfo = new OccupyInfo();
    public TargetsInfo m_TargetsInfo = new TargetsInfo();

    /// <summary>
    /// Each Init builds a new list from the proto's values, so the building's old ids are dropped
    /// and later changes to the proto list do not reach this one.
    /// </summary>
    public void InitTraining(IntValuesProto info) { m_Training = new List<int>(info.values); }

    public void InitBarrackInfo(IntValuesProto info) { m_Barrack = new List<int>(info.values); }

    public void InitOrdnanceInfo(IntValuesProto info) { m_Ordnance = new List<int>(info.values); }

    public void InitCouncilInfo(IntValuesProto info) { m_Council = new List<int>(info.values); }

    public void InitMineInfo(IntValuesProto info) { m_Mines = new List<int>(info.values); }

    public bool HasCardInBuild(int instId)
    {
        // Linear Contains over all five lists in turn. True as soon as any building holds the id,
        // so a card counts as busy whichever building it is in.
        return m_Training.Contains(instId) || m_Barrack.Contains(instId) || m_Ordnance.Contains(instId) || m_Council.Contains(instId) || m_Mines.Contains(instId);
    }

    public void SetMineIncomeInfo(MineIncomeProto info)
    {
        m_MineIncomeInfo = info;
    }

    public void SetOccupyInfo(OccupyProto info)
    {
        // Starts from a fresh OccupyInfo, so capes from an earlier call are dropped rather than
        // merged.
        m_OccupyInfo = new OccupyInfo();
        // With no king in the proto, the default blank entry (id 0) stays, meaning nobody occupies
        // the player.
        if (info.king != null)
            m_OccupyInfo.king = new OccupyItemInfo(info.king);
        foreach (OccupyItemProto cape in info.capes)
            m_OccupyInfo.capes.Add(new OccupyItemInfo(cape));
    }

    public void AddCapeCollinson(OccupyItemProto info)
    {
        // Removing any entry with the same id before adding keeps at most one entry per id. For
        // example, re-adding cape 42 replaces the old entry and moves it to the end of the list.
        m_OccupyInfo.capes.RemoveAll(c => c.id == info.id);
        m_OccupyInfo.capes.Add(new OccupyItemInfo(info));
        GetComponent<Actor>().SetNotifyInfo(true, ObserverType.OT_BeachHeadOccupy, 0);
    }

    public void RemoveCapeCollinson(int id)
    {
        // An id not in the list leaves it unchanged, and no notice is raised here.
        m_OccupyInfo.capes.RemoveAll(c => c.id == id);
    }

    // My occupier let me go.
    public void BeachHeadFree()
    {
        // Replaced by a blank entry rather than set to null, so readers can keep using king.id and
        // find 0.
        m_OccupyInfo.king = new OccupyItemInfo();
        GetComponent<Actor>().SetNotifyInfo(true, ObserverType.OT_BeachHeadOccupy, 0);
    }

    public void SetTargetsInfo(BaseTargetsProto info)
    {
        // The whole target list is rebuilt, and the server's create time is kept alongside it.
        m_TargetsInfo = new TargetsInfo { m_TargetsCreateTime = info.targetsCreateTime };
        foreach (BaseTargetProto t in info.targets)
            m_TargetsInfo.m_Targets.Add(new BeachHeadTargetInfo
            {
                id = t.id, name = t.name, level = t.level, rank = t.rank, hasKing = t.hasKing, leaderCardID = t.leaderCardId, leaderCardLevel = t.leaderCardLevel,
            });
    }
}
