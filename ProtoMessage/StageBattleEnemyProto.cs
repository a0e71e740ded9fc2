/*
 * Describes one enemy of a stage battle by slot, card and level, all three required, plus an
 * optional boss flag.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="StageBattleEnemyProto")]
  public class StageBattleEnemyProto : global::ProtoBuf.IExtensible
  {
    private int _slotId;
    /// <summary>
    /// slotId, cardId and level are matched by tag (1, 2, 3); renaming the properties keeps the
    /// wire format, renumbering them does not.
    /// </summary>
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
    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private bool _isBoss = false;
    /// <summary>
    /// A bool with DefaultValue(false) is omitted when false, so only bosses put tag 4 on the wire;
    /// readers that find no tag 4 keep the field initializer's false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="isBoss", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(false)]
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
