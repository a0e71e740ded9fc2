/*
 * Describes a finished battle as a protobuf-net message: FighterProto entries, any ChangeCardProto
 * swaps, the ordered BattleRoundProto rounds and a winner value. Each round carries its own action
 * list, so one serialized result nests three levels of messages. The collections are created once
 * and never replaced, so callers fill them through Add before serializing.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BattleResultProto")]
  public class BattleResultProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Repeated field 1. Deserializing appends entries here, so an absent field leaves the list
    /// empty rather than null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<FighterProto> _fighters = new global::System.Collections.Generic.List<FighterProto>();
    [global::ProtoBuf.ProtoMember(1, Name="fighters", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FighterProto> fighters
    {
      get { return _fighters; }
    }
  
    private readonly global::System.Collections.Generic.List<ChangeCardProto> _changeCards = new global::System.Collections.Generic.List<ChangeCardProto>();
    [global::ProtoBuf.ProtoMember(2, Name="changeCards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ChangeCardProto> changeCards
    {
      get { return _changeCards; }
    }
  
    private readonly global::System.Collections.Generic.List<BattleRoundProto> _battleRounds = new global::System.Collections.Generic.List<BattleRoundProto>();
    [global::ProtoBuf.ProtoMember(3, Name="battleRounds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BattleRoundProto> battleRounds
    {
      get { return _battleRounds; }
    }
  
    private int _winner;
    /// <summary>
    /// Required, so winner is written even when it is 0. As field 4 with varint wire type, its key
    /// byte is (4 &lt;&lt; 3) | 0 = 32.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="winner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int winner
    {
      get { return _winner; }
      set { _winner = value; }
    }
    /// <summary>
    /// Holds fields this contract does not declare, so they survive a read followed by a write. It
    /// is created only when GetExtensionObject is called with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
