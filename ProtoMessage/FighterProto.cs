/*
 * Describes one fighter in a protobuf-net message: a required id and cardId, an optional 64-bit
 * maxHp and hp, and an optional isBoss flag.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="FighterProto")]
  public class FighterProto : global::ProtoBuf.IExtensible
  {
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _cardId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="cardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cardId
    {
      get { return _cardId; }
      set { _cardId = value; }
    }
    /// <summary>
    /// maxHp and hp default to 0 and are skipped when 0. A fighter written with hp 0 sends no tag
    /// 4, and the reader's 0 comes from the initializer, not the wire.
    /// </summary>
    private long _maxHp = (long)0;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="maxHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((long)0)]
    public long maxHp
    {
      get { return _maxHp; }
      set { _maxHp = value; }
    }
    /// <summary>
    /// Nothing here keeps hp at or below maxHp; any long is accepted.
    /// </summary>
    private long _hp = (long)0;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((long)0)]
    public long hp
    {
      get { return _hp; }
      set { _hp = value; }
    }
    /// <summary>
    /// False by default and written only when true. The initializer and DefaultValue(false) must
    /// agree.
    /// </summary>
    private bool _isBoss = false;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="isBoss", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(false)]
    public bool isBoss
    {
      get { return _isBoss; }
      set { _isBoss = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
