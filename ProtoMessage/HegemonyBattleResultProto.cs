/*
 * Wraps a BattleResultProto together with a stimulated flag, silver and rankExp values, and an
 * optional HegemonyBattleBoxProto. The nested battle result is optional while the scalar fields
 * beside it are required, so a message can carry those values without any battle detail.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="HegemonyBattleResultProto")]
  public class HegemonyBattleResultProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null is left off the wire and reads back as null. When set, it goes out length-prefixed
    /// under key byte 10, with its fighters, card changes and rounds nested inside.
    /// </summary>
    private BattleResultProto _battleResult = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="battleResult", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public BattleResultProto battleResult
    {
      get { return _battleResult; }
      set { _battleResult = value; }
    }
    private bool _stimulated;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="stimulated", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool stimulated
    {
      get { return _stimulated; }
      set { _stimulated = value; }
    }
    private int _silver;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int silver
    {
      get { return _silver; }
      set { _silver = value; }
    }
    private int _rankExp;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="rankExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rankExp
    {
      get { return _rankExp; }
      set { _rankExp = value; }
    }
    /// <summary>
    /// Optional like battleResult, as field 5 with key byte 42. Check it for null before reading
    /// the box.
    /// </summary>
    private HegemonyBattleBoxProto _box = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="box", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public HegemonyBattleBoxProto box
    {
      get { return _box; }
      set { _box = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
