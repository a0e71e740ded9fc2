/*
 * Loads the per-level card experience table into a dictionary keyed by level. It uses the table to
 * measure the experience between two level/exp points and to find the level reached after gaining
 * experience.
 */
using System.Collections.Generic;
using UnityEngine;
using m = m_client;

public class CardExpData
{
    public int m_Level;             // 等级

    public int m_LevelupExp;        // 需要升级的经验

    public int m_TotalExp;          // 到当前等级的总经验

    public void SetData(m.CardExpConfig info)
    {
        m_Level = info.level;
        m_LevelupExp = info.levelupExp;
        m_TotalExp = info.totalExp;
    }
}

public class CardExpManager
{
    private Dictionary<int, CardExpData> m_CardExpData = new Dictionary<int, CardExpData>();

    public CardExpManager()
    {
        TextAsset data = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "CardExpConfig.protodata");
        ProtoData<m.CardExpConfig> CardExpConfig = new ProtoData<m.CardExpConfig>(data.bytes);
        for (int i = 0; i < CardExpConfig.Count; ++i)
        {
            m.CardExpConfig info = CardExpConfig[i];
            CardExpData item = new CardExpData();
            item.SetData(info);
            // Add throws if two entries share a level.
            m_CardExpData.Add(item.m_Level, item);
        }
    }

    public CardExpData GetCardExpData(int level)
    {
        if (m_CardExpData.ContainsKey(level))
            return m_CardExpData[level];
        return null;
    }

    public int GetExpBalance(int lvl1, int exp1, int lvl2, int exp2)
    {
        // Either level above the entry count returns 0, which treats the count as the top level.
        // Example: with level-up costs of 100 and 200 for levels 1 and 2, lvl1=1, exp1=30, lvl2=3,
        // exp2=10 gives 100+200-30+10 = 280.
        if (lvl1 > m_CardExpData.Count || lvl2 > m_CardExpData.Count)
            return 0;
        int expBalance = 0;
        if (lvl1 == lvl2)
        {
            expBalance = exp2 - exp1;
        }
        else
		{
            for (int i = lvl1; i < lvl2; ++i)
            {
                expBalance += m_CardExpData[i].m_LevelupExp;
            }
            expBalance -= exp1;
            expBalance += exp2;
        }
        return expBalance;
    }

    public int GetLevelByExp(int lvl, int exp, int expBalance)
    {
        int destlvl = lvl;
        // lvl must be a key in the table. Example: lvl 1, exp 30, expBalance 300, with costs 100,
        // 200 and 400 for levels 1 to 3. 100 is not greater than 330, so the balance becomes 230.
        // Level 2's cost leaves 30 (destlvl 2). Level 3's cost gives -370 (destlvl 3), so the
        // method returns 3.
        int expToCurLvl = m_CardExpData[lvl].m_LevelupExp;
        if (expToCurLvl > exp + expBalance)
        {
            return destlvl;
        }
        else
        {
            expBalance -= (expToCurLvl - exp);
            int keylvl = lvl + 1;
            // The loop ends when the balance goes negative or the next level key is missing, so
            // the result never goes past the highest level in the table.
            while (expBalance >= 0 && m_CardExpData.ContainsKey(keylvl))
            {
                expBalance -= m_CardExpData[keylvl].m_LevelupExp;
                destlvl++;
                keylvl++;
            }
        }
        return destlvl;
    }
}
