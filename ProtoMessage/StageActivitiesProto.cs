/*
 * Bundles a repeated list of per-stage StageActivityProto entries with two optional top-level
 * windows, a card-drop multiple and a half-energy period, the same two message types each
 * StageActivityProto can also carry for its own stage.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="StageActivitiesProto")]
  public class StageActivitiesProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Readonly and exposed without a setter, so protobuf-net fills it by adding to this list;
    /// deserializing into an existing instance appends rather than replaces, and an empty list
    /// writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<StageActivityProto> _stageActivities = new global::System.Collections.Generic.List<StageActivityProto>();
    [global::ProtoBuf.ProtoMember(1, Name="stageActivities", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<StageActivityProto> stageActivities
    {
      get { return _stageActivities; }
    }
  
    private StageCardDropMultipleProto _cardDropMultipleInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="cardDropMultipleInfo", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public StageCardDropMultipleProto cardDropMultipleInfo
    {
      get { return _cardDropMultipleInfo; }
      set { _cardDropMultipleInfo = value; }
    }
    private StageHalfEnergyProto _halfEnergyInfo = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="halfEnergyInfo", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public StageHalfEnergyProto halfEnergyInfo
    {
      get { return _halfEnergyInfo; }
      set { _halfEnergyInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
