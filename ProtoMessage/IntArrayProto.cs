/*
 * Declares IntValuesProto, a protobuf-net message whose tag 1 is a repeated int list. The list is
 * not packed, so each element is written with its own tag.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="IntValuesProto")]
  public class IntValuesProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Readonly and never null. With no setter, deserializing appends to this list, so reading into
    /// a reused instance adds to the old values.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _values = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name="values", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> values
    {
      get { return _values; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
