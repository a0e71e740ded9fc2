// The game's own PVPManager (missing from the first commit): the PVP ranks, ClientProto/PvpConfig.protodata (one row a rank
// from 1: title, rank exp to the next rank, daily pay, team bonus, win rewards per point of the beaten team's power).
using System.Collections.Generic;
using UnityEngine;
using m = m_client;

public class PVPData
{
    public string m_title;
    public int m_exp;
    public int m_silver;
    public int m_gold;
    public float m_upAttack;
    public float m_upLife;
    /// <summary>
    /// The shown rewards for beating a team of this rank are its power times these factors,
    /// truncated. For example, power 1250 with 0.4 gives 500.
    /// </summary>
    public float m_factor;
    public float m_silverFactor;
}

public class PVPManager
{
    private List<PVPData> m_Ranks = new List<PVPData>();

    public PVPManager()
    {
        TextAsset data = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "PvpConfig.protodata");
        ProtoData<m.PvpConfig> rows = new ProtoData<m.PvpConfig>(data.bytes);
        for (int i = 0; i < rows.Count; ++i)
        {
            m.PvpConfig r = rows[i];
            // Rows are kept in file order, so row i is rank i + 1.
            m_Ranks.Add(new PVPData
            {
                m_title = r.title, m_exp = r.exp, m_silver = r.silver, m_gold = r.gold, m_upAttack = r.upAttack, m_upLife = r.upLife,
                m_factor = r.factor, m_silverFactor = r.silverFactor,
            });
        }
    }

    // The row of rank index + 1; null past the table.
    public PVPData GetPvpData(int index)
    {
        // Callers pass rank - 1. A rank of 0 or below, or past the table, gives null.
        return index >= 0 && index < m_Ranks.Count ? m_Ranks[index] : null;
    }
}
