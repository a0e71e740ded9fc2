/*
 * Describes a reward as four optional int amounts (silver, gold, experience and energy) plus a
 * repeated list of RewardItemProto entries. MailContentProto and NormalActivityItemProto both nest
 * it as an optional field. Each amount left at 0 is omitted, so a reward carrying only gold writes
 * just field 2 and any items.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="RewardProto")]
  public class RewardProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// All four amounts share this pattern: the initializer equals DefaultValue, so missing fields
    /// read back as 0. For example, a message holding only silver 50 encodes as 0x08 0x32 and
    /// yields 0 for gold, experience and energy.
    /// </summary>
    private int _silver = (int)0;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int silver
    {
      get { return _silver; }
      set { _silver = value; }
    }
    private int _gold = (int)0;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int gold
    {
      get { return _gold; }
      set { _gold = value; }
    }
    private int _experience = (int)0;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="experience", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int experience
    {
      get { return _experience; }
      set { _experience = value; }
    }
    private int _energy = (int)0;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int energy
    {
      get { return _energy; }
      set { _energy = value; }
    }
    /// <summary>
    /// items is readonly. Each RewardItemProto is written as its own length-prefixed entry under
    /// tag 5, and decoding appends to the existing list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RewardItemProto> _items = new global::System.Collections.Generic.List<RewardItemProto>();
    [global::ProtoBuf.ProtoMember(5, Name="items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RewardItemProto> items
    {
      get { return _items; }
    }
  
    /// <summary>
    /// Unknown fields read from the input are kept here so that they are written back out when the
    /// reward is re-serialised.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
