// The game's own PlayerPropertyMail (missing from the first commit): the main player's mail box.
using System.Collections.Generic;
using UnityEngine;
using myth;

/// <summary>
/// Holds the main player's mail list and unread count as the server sends them. InitData replaces
/// the list. MailRead, MailGotten and MailRemove find entries by mail id and change them in place,
/// doing nothing if the id is absent. SetMailNumInfo updates the count and raises the OT_MainInfo
/// notice on the Actor of the same object.
/// </summary>
public class MailBriefInfo
{
    public long m_mailID;
    public string m_title;
    public int m_status;   // 0 unread, 1 read, 2 reward taken
}

public class PlayerPropertyMail : MonoBehaviour
{
    public class MailNumInfo
    {
        public int m_unreadNum;
    }

    public List<MailBriefInfo> m_MailList = new List<MailBriefInfo>();
    public MailNumInfo m_MailNumInfo = new MailNumInfo();

    public void InitData(MailListProto info)
    {
        m_MailList.Clear();
        foreach (MailBriefProto mail in info.mailBriefs)
            m_MailList.Add(new MailBriefInfo { m_mailID = mail.mailId, m_title = mail.title, m_status = mail.status });
    }

    public void SetMailNumInfo(MailNumProto info)
    {
        m_MailNumInfo.m_unreadNum = info.unreadNum;
        GetComponent<Actor>().SetNotifyInfo(true, ObserverType.OT_MainInfo, 0);
    }

    public void MailRead(long mailId)
    {
        MailBriefInfo mail = m_MailList.Find(m => m.m_mailID == mailId);
        // Only an unread mail (status 0) becomes read, so a mail whose reward was taken (2) is
        // never set back to 1.
        if (mail != null && mail.m_status == 0)
            mail.m_status = 1;
    }

    public void MailGotten(LongValueProto info)
    {
        MailBriefInfo mail = m_MailList.Find(m => m.m_mailID == info.value);
        // Sets status 2 from any earlier state, including unread.
        if (mail != null)
            mail.m_status = 2;
    }

    public void MailRemove(long mailId)
    {
        m_MailList.RemoveAll(m => m.m_mailID == mailId);
    }
}
