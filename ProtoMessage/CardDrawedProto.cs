/*
 * Holds a repeated cards list of VariableValueProto entries as field 1, its only declared content.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CardDrawedProto")]
  public class CardDrawedProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// An empty list writes nothing, and a reader gets an empty list, never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<VariableValueProto> _cards = new global::System.Collections.Generic.List<VariableValueProto>();
    [global::ProtoBuf.ProtoMember(1, Name="cards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<VariableValueProto> cards
    {
      get { return _cards; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
