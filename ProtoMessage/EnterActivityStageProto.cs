/*
 * Names an activityId and an itemId, both required, plus an optional helperId that defaults to 0.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="EnterActivityStageProto")]
  public class EnterActivityStageProto : global::ProtoBuf.IExtensible
  {
    private int _activityId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="activityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activityId
    {
      get { return _activityId; }
      set { _activityId = value; }
    }
    private int _itemId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    /// <summary>
    /// Because the default is 0, a helperId of 0 is never written and a missing field reads back as
    /// 0. The receiver therefore cannot tell a sent 0 from no helperId at all.
    /// </summary>
    private int _helperId = (int)0;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="helperId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int helperId
    {
      get { return _helperId; }
      set { _helperId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
