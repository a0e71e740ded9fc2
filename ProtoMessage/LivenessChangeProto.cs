/*
 * Reports a liveness change as three required ints, liveness, type and value, each written even
 * when 0.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="LivenessChangeProto")]
  public class LivenessChangeProto : global::ProtoBuf.IExtensible
  {
    private int _liveness;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="liveness", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int liveness
    {
      get { return _liveness; }
      set { _liveness = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Inside the setter below, value is the implicit setter parameter, not this property. The
    /// assignment therefore stores the incoming argument in _value rather than reading the property
    /// back.
    /// </summary>
    private int _value;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }
    /// <summary>
    /// Keeps unknown fields from the input so that re-serialising this message does not drop them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
