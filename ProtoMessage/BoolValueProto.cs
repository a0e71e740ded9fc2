/*
 * Wraps one bool in a protobuf-net message as required tag 1. Because it is required, false is
 * still written instead of being dropped as a default.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BoolValueProto")]
  public class BoolValueProto : global::ProtoBuf.IExtensible
  {
    private bool _value;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="value", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool value
    {
      get { return _value; }
      set { _value = value; }
    }
    /// <summary>
    /// Stores unknown tags read from the wire.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
