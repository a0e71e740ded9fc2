/*
 * Protobuf-net message wrapping one repeated field of BattleMessageProto entries under tag 1, plus
 * an extension store for unknown fields.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BattleActionProto")]
  public class BattleActionProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Never null; entries decode in wire order, and an empty list writes no tag 1 data.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BattleMessageProto> _battleMessages = new global::System.Collections.Generic.List<BattleMessageProto>();
    [global::ProtoBuf.ProtoMember(1, Name="battleMessages", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BattleMessageProto> battleMessages
    {
      get { return _battleMessages; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
