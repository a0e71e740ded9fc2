/*
 * Holds three required integers, sign, normalStage and heroStage, as fields 1 to 3 of a
 * protobuf-net message with no optional parts.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="LivenessTargetProto")]
  public class LivenessTargetProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each int uses TwosComplement. A value such as 5 costs one tag byte (0x08) plus one data byte
    /// (0x05), while any negative value costs ten data bytes.
    /// </summary>
    private int _sign;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="sign", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sign
    {
      get { return _sign; }
      set { _sign = value; }
    }
    private int _normalStage;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="normalStage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int normalStage
    {
      get { return _normalStage; }
      set { _normalStage = value; }
    }
    private int _heroStage;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="heroStage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int heroStage
    {
      get { return _heroStage; }
      set { _heroStage = value; }
    }
    /// <summary>
    /// The extension store is created only on demand, so a message with no unknown fields carries
    /// none.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
