/*
 * Overall stage progress: the current normal stage id and current big stage id, both required,
 * plus a repeated list of BigStageStatusChangeProto entries.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="StagesProto")]
  public class StagesProto : global::ProtoBuf.IExtensible
  {
    private int _currentNormalStageID;
    /// <summary>
    /// The member's Name keeps the capital ID spelling; names matter only for schema generation,
    /// since the binary form uses tag numbers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="currentNormalStageID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currentNormalStageID
    {
      get { return _currentNormalStageID; }
      set { _currentNormalStageID = value; }
    }
    private int _currentBigStageID;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="currentBigStageID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currentBigStageID
    {
      get { return _currentBigStageID; }
      set { _currentBigStageID = value; }
    }
    /// <summary>
    /// Each element is written as a separate tag 3 record, so an empty list writes no bytes and
    /// reads back as an empty list, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BigStageStatusChangeProto> _bigStages = new global::System.Collections.Generic.List<BigStageStatusChangeProto>();
    [global::ProtoBuf.ProtoMember(3, Name="bigStages", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BigStageStatusChangeProto> bigStages
    {
      get { return _bigStages; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
