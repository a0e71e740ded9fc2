/*
 * Snapshot of a stage in progress: stage id and type, the battle reached, whether a revive is
 * needed, the enemies of the current battle, an optional helper player and an optional box of
 * rewards. The enemy list holds StageBattleEnemyProto entries, each written as its own
 * length-prefixed record under tag 5.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="StageStateProto")]
  public class StageStateProto : global::ProtoBuf.IExtensible
  {
    private int _stageId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="stageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stageId
    {
      get { return _stageId; }
      set { _stageId = value; }
    }
    private int _stageType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="stageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stageType
    {
      get { return _stageType; }
      set { _stageType = value; }
    }
    private int _currentBattleId;
    /// <summary>
    /// Required, so battle 0 is still sent explicitly rather than left to a default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="currentBattleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currentBattleId
    {
      get { return _currentBattleId; }
      set { _currentBattleId = value; }
    }
    private bool _needRevive = false;
    /// <summary>
    /// Optional with default false: a reader that finds no tag 4 keeps false, the initializer's
    /// value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="needRevive", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(false)]
    public bool needRevive
    {
      get { return _needRevive; }
      set { _needRevive = value; }
    }
    /// <summary>
    /// Readonly list with no setter; protobuf-net adds decoded enemies to it, so reading into a
    /// reused instance would keep the earlier enemies as well.
    /// </summary>
    private readonly global::System.Collections.Generic.List<StageBattleEnemyProto> _currentBattleEnemies = new global::System.Collections.Generic.List<StageBattleEnemyProto>();
    [global::ProtoBuf.ProtoMember(5, Name="currentBattleEnemies", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<StageBattleEnemyProto> currentBattleEnemies
    {
      get { return _currentBattleEnemies; }
    }
  
    private BriefPlayerProto _helper = null;
    /// <summary>
    /// helper and box default to null and are omitted while null, so readers must check for null
    /// before using their fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="helper", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public BriefPlayerProto helper
    {
      get { return _helper; }
      set { _helper = value; }
    }
    private RewardProto _box = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="box", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public RewardProto box
    {
      get { return _box; }
      set { _box = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
