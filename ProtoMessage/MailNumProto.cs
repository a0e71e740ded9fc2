/*
 * Reports two required counters, totalNum and unreadNum, as a protobuf-net message.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MailNumProto")]
  public class MailNumProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Both counts are required, so a message with 0 unread still carries field 2 explicitly.
    /// </summary>
    private int _totalNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="totalNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int totalNum
    {
      get { return _totalNum; }
      set { _totalNum = value; }
    }
    private int _unreadNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="unreadNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unreadNum
    {
      get { return _unreadNum; }
      set { _unreadNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
