/*
 * Describes one card by instId, id, level and exp, all required varints. It is the element type of
 * CardsProto.cards.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CardProto")]
  public class CardProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Field 1 with key byte 8. It is kept separate from id in field 2, and both are written even
    /// when 0.
    /// </summary>
    private int _instId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="instId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int instId
    {
      get { return _instId; }
      set { _instId = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Required like the other fields, so a card with 0 exp still costs a key byte and a zero byte.
    /// </summary>
    private int _exp;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
