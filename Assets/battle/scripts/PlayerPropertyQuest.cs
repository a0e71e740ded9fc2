// The game's own PlayerPropertyQuest (missing from the first commit): the main player's quests.
using System.Collections.Generic;
using UnityEngine;
using myth;

public class PlayerPropertyQuest : MonoBehaviour
{
    public Dictionary<int, bool> m_QuestList = new Dictionary<int, bool>(); // quest id -> finished (reward not yet taken)

    public void InitQuest(QuestsProto info)
    {
        m_QuestList.Clear();
        AddQuestList(info);
    }

    public void AddQuestList(QuestsProto info)
    {
        foreach (QuestProto quest in info.quests)
            m_QuestList[quest.questId] = quest.finished;
    }

    public void QuestFinished(int questId)
    {
        m_QuestList[questId] = true;
    }

    // The reward was taken: the quest is done with.
    public void QuestSubmit(int questId)
    {
        // Removed rather than set false, so it no longer counts in HasQuestFinish.
        m_QuestList.Remove(questId);
    }

    public bool HasQuestFinish()
    {
        return m_QuestList.ContainsValue(true);
    }
}
