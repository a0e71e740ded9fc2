/*
 * Records a slotId with a fromCardId and toCardId pair, three required varints. BattleResultProto
 * holds these in its changeCards list.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ChangeCardProto")]
  public class ChangeCardProto : global::ProtoBuf.IExtensible
  {
    private int _slotId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="slotId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slotId
    {
      get { return _slotId; }
      set { _slotId = value; }
    }
    /// <summary>
    /// fromCardId and toCardId are independent fields. Equal values are stored as given, with no
    /// comparison made here.
    /// </summary>
    private int _fromCardId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="fromCardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fromCardId
    {
      get { return _fromCardId; }
      set { _fromCardId = value; }
    }
    private int _toCardId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="toCardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int toCardId
    {
      get { return _toCardId; }
      set { _toCardId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
