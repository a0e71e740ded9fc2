/*
 * Summarises one mail through its long id, title, status and a reward flag, all required.
 * MailListProto repeats these briefs. MailProto carries the full content under the same kind of
 * long mailId.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MailBriefProto")]
  public class MailBriefProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// mailId is a 64-bit varint, so ids beyond the int range fit without loss.
    /// </summary>
    private long _mailId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="mailId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long mailId
    {
      get { return _mailId; }
      set { _mailId = value; }
    }
    private string _title;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }
    private int _status;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// Because hasReward is required, it is written as a varint 0 or 1 even when false.
    /// </summary>
    private bool _hasReward;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="hasReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasReward
    {
      get { return _hasReward; }
      set { _hasReward = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
