/*
 * Names one card instance by cardInstId, together with a list of other instance ids named
 * foodCardInstIds.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CardFoodsProto")]
  public class CardFoodsProto : global::ProtoBuf.IExtensible
  {
    private int _cardInstId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="cardInstId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cardInstId
    {
      get { return _cardInstId; }
      set { _cardInstId = value; }
    }
    /// <summary>
    /// Repeated int without packing: each id is written with its own key byte (2 &lt;&lt; 3) | 0 =
    /// 16, so three ids cost three keys plus their varints. Duplicate ids are kept as given.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _foodCardInstIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name="foodCardInstIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> foodCardInstIds
    {
      get { return _foodCardInstIds; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
