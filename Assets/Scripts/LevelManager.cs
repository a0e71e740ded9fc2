// The game's own LevelManager (missing from the first commit): the player level table, ClientProto/LevelConfig.protodata
// (one row a level from 1: energy, exp to the next level, leadership, card slots, beach-head building slots).
using System.Collections.Generic;
using UnityEngine;
using m = m_client;

public class LevelData
{
    public int level;
    public int maxEnergy;
    public int needExp;
    public int leaderShip;
    public int baseSlots;
    public int barrackSlotNum;
    public int ordnanceSlotNum;
    public int councilSlotNum;
    public int wallSlotNum;
    public int mineSlotNum;
}

public class LevelManager
{
    private List<LevelData> m_Levels = new List<LevelData>();

    public LevelManager()
    {
        TextAsset data = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "LevelConfig.protodata");
        ProtoData<m.LevelConfig> rows = new ProtoData<m.LevelConfig>(data.bytes);
        for (int i = 0; i < rows.Count; ++i)
        {
            m.LevelConfig r = rows[i];
            // Rows are kept in file order, so row i is level i + 1. The slot search below also
            // expects levels to rise.
            m_Levels.Add(new LevelData
            {
                level = r.level, maxEnergy = r.maxEnergy, needExp = r.needExp, leaderShip = r.leaderShip, baseSlots = r.baseSlots,
                barrackSlotNum = r.barrackSlotNum, ordnanceSlotNum = r.ordnanceSlotNum, councilSlotNum = r.councilSlotNum,
                wallSlotNum = r.wallSlotNum, mineSlotNum = r.mineSlotNum,
            });
        }
    }

    // The row of level index + 1; null past the table.
    public LevelData GetLevelData(int index)
    {
        // Callers pass level - 1. A negative index gives null as well.
        return index >= 0 && index < m_Levels.Count ? m_Levels[index] : null;
    }

    // The first level at which that building has slotNum slots; null if it never does.
    public LevelData GetLevelData(int slotNum, BeachHeadBuildUI.BuildType type)
    {
        foreach (LevelData d in m_Levels)
        {
            // BT_Training reads wallSlotNum. Any other type counts as 0 slots, so it matches only
            // when slotNum is 0 or less.
            int n = type == BeachHeadBuildUI.BuildType.BT_Barrack ? d.barrackSlotNum
                : type == BeachHeadBuildUI.BuildType.BT_Ordnance ? d.ordnanceSlotNum
                : type == BeachHeadBuildUI.BuildType.BT_Council ? d.councilSlotNum
                : type == BeachHeadBuildUI.BuildType.BT_Training ? d.wallSlotNum
                : type == BeachHeadBuildUI.BuildType.BT_Mine ? d.mineSlotNum : 0;
            // The first row that reaches slotNum wins, so with rising levels this is the lowest
            // level that unlocks the slot.
            if (n >= slotNum)
                return d;
        }
        return null;
    }
}
