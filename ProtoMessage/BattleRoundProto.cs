/*
 * Carries one battle round: its round number and its BattleActionProto entries, which go on the
 * wire in the order they were added.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BattleRoundProto")]
  public class BattleRoundProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required varint field 1. Plain two's complement means a negative round would take ten bytes
    /// on the wire.
    /// </summary>
    private int _round;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="round", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int round
    {
      get { return _round; }
      set { _round = value; }
    }
    /// <summary>
    /// This list is read-only and deserialization appends to it, so merging into an existing
    /// instance adds to the actions already there.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BattleActionProto> _battleActions = new global::System.Collections.Generic.List<BattleActionProto>();
    [global::ProtoBuf.ProtoMember(2, Name="battleActions", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BattleActionProto> battleActions
    {
      get { return _battleActions; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
