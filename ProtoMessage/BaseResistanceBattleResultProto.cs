/*
 * Protobuf-net message pairing an optional nested BattleResultProto (tag 1) with a bool (tag 2);
 * fields outside the contract are held in the extension object so they survive a read and rewrite.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BaseResistanceBattleResultProto")]
  public class BaseResistanceBattleResultProto : global::ProtoBuf.IExtensible
  {
    private BattleResultProto _battleResult = null;
    /// <summary>
    /// Optional with a null default, so a null result is left off the wire and a reader may get
    /// null here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="battleResult", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public BattleResultProto battleResult
    {
      get { return _battleResult; }
      set { _battleResult = value; }
    }
    private bool _stimulated;
    /// <summary>
    /// Required, so it is written even when false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="stimulated", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool stimulated
    {
      get { return _stimulated; }
      set { _stimulated = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
