/*
 * Describes a box by cardId, cardLevel and an isBig flag, all required. HegemonyBattleResultProto
 * carries it as its optional box field.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="HegemonyBattleBoxProto")]
  public class HegemonyBattleBoxProto : global::ProtoBuf.IExtensible
  {
    private int _cardId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="cardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cardId
    {
      get { return _cardId; }
      set { _cardId = value; }
    }
    private int _cardLevel;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="cardLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cardLevel
    {
      get { return _cardLevel; }
      set { _cardLevel = value; }
    }
    /// <summary>
    /// Required bool, so false is written too, as key byte (3 &lt;&lt; 3) | 0 = 24 followed by 0.
    /// This differs from the optional isFriend in BriefPlayerProto, which is omitted when false.
    /// </summary>
    private bool _isBig;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="isBig", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isBig
    {
      get { return _isBig; }
      set { _isBig = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
