/*
 * Wraps a list of CardProto as repeated field 1, with each card written as its own length-prefixed
 * entry under key byte 10.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CardsProto")]
  public class CardsProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Getter-only and readonly, so callers add cards to the existing list instead of assigning a
    /// new one.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CardProto> _cards = new global::System.Collections.Generic.List<CardProto>();
    [global::ProtoBuf.ProtoMember(1, Name="cards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CardProto> cards
    {
      get { return _cards; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
