/*
 * Reports a stage id and its leftTimes count as two required varint fields, both always written.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BigStageStatusChangeProto")]
  public class BigStageStatusChangeProto : global::ProtoBuf.IExtensible
  {
    private int _stageId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="stageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stageId
    {
      get { return _stageId; }
      set { _stageId = value; }
    }
    /// <summary>
    /// As a two's complement varint, a count of 5 costs one byte after the key, 300 costs two, and
    /// any negative value costs ten.
    /// </summary>
    private int _leftTimes;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="leftTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leftTimes
    {
      get { return _leftTimes; }
      set { _leftTimes = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
