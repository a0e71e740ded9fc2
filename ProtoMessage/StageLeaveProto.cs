/*
 * Names the stage being left by id and type, two required ints that are always written, even when
 * 0.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="StageLeaveProto")]
  public class StageLeaveProto : global::ProtoBuf.IExtensible
  {
    private int _stageId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="stageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stageId
    {
      get { return _stageId; }
      set { _stageId = value; }
    }
    private int _stageType;
    /// <summary>
    /// stageType is a bare int; the message gives no meaning to its values, so sender and reader
    /// must agree on them outside this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="stageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stageType
    {
      get { return _stageType; }
      set { _stageType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
