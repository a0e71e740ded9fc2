/*
 * Bundles cumulative, consecutive and liveness counters, each paired with a reward or receive
 * value, plus an optional LivenessTargetProto. All six int fields are required and always written,
 * so even an all-zero state costs six key bytes and six zero bytes on the wire. The optional
 * target goes out only when it is set.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ContSignProto")]
  public class ContSignProto : global::ProtoBuf.IExtensible
  {
    private int _cumulativeNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="cumulativeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cumulativeNum
    {
      get { return _cumulativeNum; }
      set { _cumulativeNum = value; }
    }
    private int _cumulativeRewardNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="cumulativeRewardNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cumulativeRewardNum
    {
      get { return _cumulativeRewardNum; }
      set { _cumulativeRewardNum = value; }
    }
    private int _consecutiveNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="consecutiveNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int consecutiveNum
    {
      get { return _consecutiveNum; }
      set { _consecutiveNum = value; }
    }
    /// <summary>
    /// Named as a flag but typed int, so any int round-trips unchanged. A value such as 3 costs one
    /// byte after key byte 32.
    /// </summary>
    private int _consecutiveReceiveFlag;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="consecutiveReceiveFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int consecutiveReceiveFlag
    {
      get { return _consecutiveReceiveFlag; }
      set { _consecutiveReceiveFlag = value; }
    }
    private int _liveness;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="liveness", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int liveness
    {
      get { return _liveness; }
      set { _liveness = value; }
    }
    /// <summary>
    /// Handled the same way as consecutiveReceiveFlag, as field 6 with key byte 48.
    /// </summary>
    private int _livenessReceiveFlag;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="livenessReceiveFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int livenessReceiveFlag
    {
      get { return _livenessReceiveFlag; }
      set { _livenessReceiveFlag = value; }
    }
    /// <summary>
    /// Field 7 is the only optional member. Null is left off the wire and an absent field reads
    /// back as null, so readers must check it before use.
    /// </summary>
    private LivenessTargetProto _livenessTarget = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="livenessTarget", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public LivenessTargetProto livenessTarget
    {
      get { return _livenessTarget; }
      set { _livenessTarget = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
