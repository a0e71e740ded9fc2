// MailBriefProto.status: 0 unread, 1 read, 2 reward taken (as the server keeps them).
public enum MailStatusType
{
    /// <summary>
    /// Values must stay equal to the status numbers the server stores.
    /// </summary>
    MS_GeZiZhaunUnSend = 0,
    MS_Read = 1,
    MS_RMB = 2,
}
