/*
 * Wraps one required int as tag 1, written even when 0. Negative values take ten bytes as
 * TwosComplement varints.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="IntValueProto")]
  public class IntValueProto : global::ProtoBuf.IExtensible
  {
    private int _value;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }
    /// <summary>
    /// Holds unknown fields read from the wire.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
