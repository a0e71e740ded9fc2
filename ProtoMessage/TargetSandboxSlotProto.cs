/*
 * One filled slot of a target team: slot id, card id and card level, all required ints written as
 * varints even when 0.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="TargetSandboxSlotProto")]
  public class TargetSandboxSlotProto : global::ProtoBuf.IExtensible
  {
    private int _slotId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="slotId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slotId
    {
      get { return _slotId; }
      set { _slotId = value; }
    }
    private int _cardId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="cardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cardId
    {
      get { return _cardId; }
      set { _cardId = value; }
    }
    private int _cardlevel;
    /// <summary>
    /// The lower-case l in cardlevel also appears in the wire Name; decoding uses the tag (3), so
    /// the property can be renamed without affecting serialized data, but it cannot be renumbered.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="cardlevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cardlevel
    {
      get { return _cardlevel; }
      set { _cardlevel = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
