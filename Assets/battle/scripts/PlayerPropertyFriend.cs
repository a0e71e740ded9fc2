// The game's own PlayerPropertyFriend (missing from the first commit): concerns (players followed), friends (mutual), strangers, messages.
using System.Collections.Generic;
using UnityEngine;
using myth;

/// <summary>
/// Keeps the main player's social data from server protos: friends (mutual), concerns (followed one
/// way), strangers, incoming notes and per-friend helper cool-down end times. AddConcern sorts each
/// incoming player into friends or concerns by its isFriend flag. BecomeFriend and BecomeConcern
/// move a player between those two dictionaries. Strangers are a separate dictionary, and the same
/// id may also sit in one of the others. For that reason, level, leader card and online changes go
/// through Entries and update every copy found. Online changes and new notes raise notices on the
/// Actor of the same object, and cool-down checks read the server clock of PlayerPropertyMain.
/// </summary>
public class BriefPlayersInfo
{
    public int id;
    public string name;
    public int level;
    public int leaderCardID;
    public int leaderCardLevel;
    public bool isFriend;
    /// <summary>
    /// The constructor leaves this false; only SetInGame and BecomeFriend set it.
    /// </summary>
    public bool inGame;

    public BriefPlayersInfo(BriefPlayerProto info)
    {
        id = info.id;
        name = info.name;
        level = info.level;
        leaderCardID = info.leaderCardId;
        leaderCardLevel = info.leaderCardLevel;
        isFriend = info.isFriend;
    }
}

public class PlayerPropertyFriend : MonoBehaviour
{
    public Dictionary<int, BriefPlayersInfo> m_FriendList = new Dictionary<int, BriefPlayersInfo>();
    public Dictionary<int, BriefPlayersInfo> m_ConcernList = new Dictionary<int, BriefPlayersInfo>();
    public Dictionary<int, BriefPlayersInfo> m_Strangers = new Dictionary<int, BriefPlayersInfo>();
    public List<NoteProto> m_MsgList = new List<NoteProto>();
    private Dictionary<int, long> m_CoolDown = new Dictionary<int, long>(); // friend -> end of the helper cool-down (ms)

    public void InitRelation(BriefPlayersProto info)
    {
        // Both lists are cleared before refilling, but strangers, messages and cool-downs are
        // kept.
        m_FriendList.Clear();
        m_ConcernList.Clear();
        AddConcern(info);
    }

    public void InitStrangers(BriefPlayersProto info)
    {
        m_Strangers.Clear();
        // Strangers arrive in the same concerns field of BriefPlayersProto. A repeated id keeps
        // the last entry.
        foreach (BriefPlayerProto p in info.concerns)
            m_Strangers[p.id] = new BriefPlayersInfo(p);
    }

    public void AddConcern(BriefPlayersProto info)
    {
        foreach (BriefPlayerProto p in info.concerns)
            (p.isFriend ? m_FriendList : m_ConcernList)[p.id] = new BriefPlayersInfo(p);
    }

    public void RemoveConcern(int id)
    {
        // Removed from both, so callers need not know which list the player was in; strangers are
        // untouched.
        m_ConcernList.Remove(id);
        m_FriendList.Remove(id);
    }

    // A player I follow followed me back.
    public void BecomeFriend(BriefPlayerProto info)
    {
        // Looked up before the removal so the online flag can be carried over. GetPlayerInfo tries
        // friends, then concerns, then strangers.
        BriefPlayersInfo old = GetPlayerInfo(info.id);
        m_ConcernList.Remove(info.id);
        // isFriend is forced true whatever the proto says. A player not found before starts
        // offline.
        m_FriendList[info.id] = new BriefPlayersInfo(info) { isFriend = true, inGame = old != null && old.inGame };
    }

    // A friend stopped following me: still followed by me.
    public void BecomeConcern(int id)
    {
        BriefPlayersInfo info;
        // Only an existing friend moves; an id not in friends is ignored. The same object moves
        // across, so its online flag and leader card stay as they were.
        if (m_FriendList.TryGetValue(id, out info))
        {
            m_FriendList.Remove(id);
            info.isFriend = false;
            m_ConcernList[id] = info;
        }
    }

    public void FriendOnLine(int id)
    {
        SetInGame(id, true);
    }

    public void FriendOffLine(int id)
    {
        SetInGame(id, false);
    }

    private void SetInGame(int id, bool inGame)
    {
        foreach (BriefPlayersInfo p in Entries(id))
            p.inGame = inGame;
        GetComponent<Actor>().SetNotifyInfo(true, ObserverType.OT_SocialUI, 1); // as NetReceiver's friend notices, so that those of one frame refresh once
    }

    public void FriendCooldown(VariableValueProto info)
    {
        // Stores the end time as sent, in the same milliseconds as CurTimeMillisecond; a later
        // message for the same friend replaces it.
        m_CoolDown[info.id] = info.value;
    }

    public bool HasCoolDown(int id)
    {
        long end;
        // A friend with no entry has no cool-down. For example, with an end of 10,000 the check is
        // true at a server time of 9,500 and false from 10,000 on.
        return m_CoolDown.TryGetValue(id, out end) && end > GetComponent<PlayerPropertyMain>().CurTimeMillisecond;
    }

    public void FriendLeaderCardChange(FriendLeaderCardChangeProto info)
    {
        foreach (BriefPlayersInfo p in Entries(info.friendId))
        {
            p.leaderCardID = info.leaderCardId;
            p.leaderCardLevel = info.leaderCardLevel;
        }
    }

    public void FriendLevelChange(int id, int level)
    {
        foreach (BriefPlayersInfo p in Entries(id))
            p.level = level;
    }

    // The player's entries in the three lists (a stranger may also be followed).
    private List<BriefPlayersInfo> Entries(int id)
    {
        List<BriefPlayersInfo> found = new List<BriefPlayersInfo>();
        // Checked in the order friends, concerns, strangers. Each dictionary adds at most one
        // entry, so the result holds zero to three objects.
        foreach (Dictionary<int, BriefPlayersInfo> list in new[] { m_FriendList, m_ConcernList, m_Strangers })
            if (list.ContainsKey(id))
                found.Add(list[id]);
        return found;
    }

    public void NotifyMessage(NoteProto info)
    {
        // Appended at the end. Indexes passed to RemoveMessage are positions in this list, so
        // removing one shifts every later message down by one.
        m_MsgList.Add(info);
        GetComponent<Actor>().SetNotifyInfo(true, ObserverType.OT_SocialMessageUI, 0);
    }

    public void RemoveMessage(int index)
    {
        // An index outside the list is ignored rather than throwing.
        if (index >= 0 && index < m_MsgList.Count)
            m_MsgList.RemoveAt(index);
    }

    public BriefPlayersInfo GetPlayerInfo(int id)
    {
        BriefPlayersInfo info;
        // The first dictionary that holds the id wins, so a friend entry hides a stranger entry
        // for the same player.
        if (m_FriendList.TryGetValue(id, out info) || m_ConcernList.TryGetValue(id, out info) || m_Strangers.TryGetValue(id, out info))
            return info;
        return null;
    }

    public bool IsFriend(int id)
    {
        return m_FriendList.ContainsKey(id);
    }

    public bool IsConcern(int id)
    {
        return m_ConcernList.ContainsKey(id);
    }
}
