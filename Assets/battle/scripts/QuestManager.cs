/*
 * Loads every quest record from the QuestDataConfig.protodata resource once, when the manager is
 * constructed, and serves them by quest ID.
 */
using UnityEngine;
using System.Collections.Generic;
using m = m_client;

public class QuestManager {
    Dictionary<int, QuestData> m_QuestDataList = new Dictionary<int, QuestData>();


    public QuestManager()
    {
        TextAsset binAsset = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "QuestDataConfig.protodata");
        ProtoData<m.QuestDataConfig> questDataInfo = new ProtoData<m.QuestDataConfig>(binAsset.bytes);
        for (int i = 0; i < questDataInfo.Count; ++i)
        {
            m.QuestDataConfig node = questDataInfo[i];
            QuestData q = new QuestData();
            q.SetData(node);
            // Dictionary.Add throws if two records share a questID, which stops construction.
            m_QuestDataList.Add(node.questID, q);
        }
    }

    public QuestData GetQuestData(int questID)
    {
        // An unknown ID returns null instead of throwing, so callers must check the result.
        if (m_QuestDataList.ContainsKey(questID))
        {
            return m_QuestDataList[questID];
        }
        else
        {
            return null;
        }
    }
}
