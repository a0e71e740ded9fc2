/*
 * Declares a protobuf-net message describing one effect on an actor: required actorId, type,
 * changeHp, curHp and skillId, plus an optional casterId, hitPoint and nested RewardItemProto.
 * Required members are written on every serialization. Optional ones are skipped when they equal
 * their declared default, so a reader gets the initializer value back.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BeEffectProto")]
  public class BeEffectProto : global::ProtoBuf.IExtensible
  {
    private int _actorId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="actorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int actorId
    {
      get { return _actorId; }
      set { _actorId = value; }
    }
    /// <summary>
    /// The initializer and DefaultValue are both 0. A casterId of 0 is not written, and a reader
    /// that finds no tag 2 keeps 0, so the two must change together.
    /// </summary>
    private int _casterId = (int)0;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="casterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int casterId
    {
      get { return _casterId; }
      set { _casterId = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// changeHp and curHp are 64-bit. As TwosComplement varints, any negative value takes ten bytes
    /// on the wire.
    /// </summary>
    private long _changeHp;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="changeHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long changeHp
    {
      get { return _changeHp; }
      set { _changeHp = value; }
    }
    private long _curHp;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="curHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long curHp
    {
      get { return _curHp; }
      set { _curHp = value; }
    }
    private int _skillId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="skillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skillId
    {
      get { return _skillId; }
      set { _skillId = value; }
    }
    private int _hitPoint = (int)0;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="hitPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int hitPoint
    {
      get { return _hitPoint; }
      set { _hitPoint = value; }
    }
    /// <summary>
    /// Written as a length-delimited sub-message at tag 8 only when non-null, so readers must
    /// null-check it.
    /// </summary>
    private RewardItemProto _reward = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="reward", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public RewardItemProto reward
    {
      get { return _reward; }
      set { _reward = value; }
    }
    /// <summary>
    /// Holds fields whose tags this class does not declare, so they survive a read-then-write round
    /// trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
