/*
 * Groups a list of CardDrawAddCardItemProto with a startTime and endTime pair. It is reached
 * through CardDrawActivityProto.addCardInfo.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CardDrawAddCardProto")]
  public class CardDrawAddCardProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Filled in place: the list is never replaced, so deserialization adds items to it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CardDrawAddCardItemProto> _cardItems = new global::System.Collections.Generic.List<CardDrawAddCardItemProto>();
    [global::ProtoBuf.ProtoMember(1, Name="cardItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CardDrawAddCardItemProto> cardItems
    {
      get { return _cardItems; }
    }
  
    /// <summary>
    /// Required 64-bit varint, written even when 0. Each byte carries seven bits, so any value
    /// below 2^28 fits in four bytes, and a long can take up to ten.
    /// </summary>
    private long _startTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    private long _endTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
