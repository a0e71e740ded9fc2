/*
 * Holds one quest's display name, reward icon, currency, energy and experience rewards, and a list
 * of item rewards. All values are copied from a QuestDataConfig record by SetData.
 */
using UnityEngine;
using m_client;

public class QuestData {
    public string                       m_QuestName;
    public string                       m_RewardIcon;
    public int                          m_RewardSilver;
    public int                          m_RewardGold;
    public int                          m_RewardEnergy;
    public int                          m_RewardExp;
    public RewardData[]              m_RewardItems;

    /// <summary>
    /// One item reward; all four fields stay 0 when its source line is not made of exactly four
    /// parts.
    /// </summary>
    public class RewardData
    {
        public int                      rewardType;
        public int                      id;
        public int                      level;
        public int                      num;
    }

    public void SetData(QuestDataConfig info)
    {
        m_QuestName = info.questName;
        m_RewardIcon = info.rewardIcon;
        m_RewardSilver = info.rewardSilver;
        m_RewardGold = info.rewardGold;
        m_RewardEnergy = info.rewardEnergy;
        m_RewardExp = info.rewardExp;

        // rewardCard holds one item per line as four colon-separated integers. For example,
        // "1:200:3:2" gives type 1, id 200, level 3 and num 2. Split always returns at least one
        // element, so the array is always created, and a non-numeric part makes int.Parse throw.
        string[] rewadItems = info.rewardCard.Split('\n');
        if (rewadItems.Length > 0)
        {
            m_RewardItems = new RewardData[rewadItems.Length];
            for (int i = 0; i < rewadItems.Length; ++i)
            {
                RewardData node = new RewardData();
                string[] sub = rewadItems[i].Split(':');
                if (sub.Length == 4)
                {
                    node.rewardType = int.Parse(sub[0]);
                    node.id = int.Parse(sub[1]);
                    node.level = int.Parse(sub[2]);
                    node.num = int.Parse(sub[3]);
                }
                m_RewardItems[i] = node;
            }
        }
    }
}
