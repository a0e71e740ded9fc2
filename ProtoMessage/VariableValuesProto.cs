/*
 * Declares a protobuf-net message whose only field, tag 1, is a repeated list of
 * VariableValueProto entries. Each entry is written as its own length-delimited sub-message.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="VariableValuesProto")]
  public class VariableValuesProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Never null. An empty list writes nothing, and reading into an existing instance appends to
    /// what it already holds.
    /// </summary>
    private readonly global::System.Collections.Generic.List<VariableValueProto> _values = new global::System.Collections.Generic.List<VariableValueProto>();
    [global::ProtoBuf.ProtoMember(1, Name="values", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<VariableValueProto> values
    {
      get { return _values; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
