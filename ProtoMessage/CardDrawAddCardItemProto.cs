/*
 * Pairs a cardId with a type value, both required varints, as one element of
 * CardDrawAddCardProto.cardItems.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CardDrawAddCardItemProto")]
  public class CardDrawAddCardItemProto : global::ProtoBuf.IExtensible
  {
    private int _cardId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="cardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cardId
    {
      get { return _cardId; }
      set { _cardId = value; }
    }
    /// <summary>
    /// Any int round-trips unchanged. Negative values take ten bytes because they are plain varints
    /// without zigzag.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
