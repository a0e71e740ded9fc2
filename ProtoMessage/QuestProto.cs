/*
 * Records a quest by a required id together with an optional finished flag.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="QuestProto")]
  public class QuestProto : global::ProtoBuf.IExtensible
  {
    private int _questId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="questId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int questId
    {
      get { return _questId; }
      set { _questId = value; }
    }
    /// <summary>
    /// finished defaults to false. An unfinished quest sends only field 1, and a missing field 2
    /// reads back as false.
    /// </summary>
    private bool _finished = false;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="finished", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(false)]
    public bool finished
    {
      get { return _finished; }
      set { _finished = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
