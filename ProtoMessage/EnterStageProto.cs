/*
 * Carries a required stageId and isBigStage flag, plus an optional helper int, as a protobuf-net
 * message.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="EnterStageProto")]
  public class EnterStageProto : global::ProtoBuf.IExtensible
  {
    private int _stageId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="stageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stageId
    {
      get { return _stageId; }
      set { _stageId = value; }
    }
    /// <summary>
    /// Required bool, so false is written explicitly instead of being left out.
    /// </summary>
    private bool _isBigStage;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="isBigStage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isBigStage
    {
      get { return _isBigStage; }
      set { _isBigStage = value; }
    }
    /// <summary>
    /// Defaults to 0 and is omitted when 0, so a reader cannot tell a helper of 0 from no helper
    /// sent.
    /// </summary>
    private int _helper = (int)0;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="helper", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int helper
    {
      get { return _helper; }
      set { _helper = value; }
    }
    /// <summary>
    /// Keeps fields with unknown tags across a round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
