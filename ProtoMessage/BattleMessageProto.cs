/*
 * Defines a protobuf-net message with a required integer type at tag 1 and an optional byte
 * payload at tag 2. Nothing here reads or interprets the bytes.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BattleMessageProto")]
  public class BattleMessageProto : global::ProtoBuf.IExtensible
  {
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Null by default. With DefaultValue(null), tag 2 is written only when an array is set, and a
    /// message without tag 2 leaves this null after reading.
    /// </summary>
    private byte[] _data = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="data", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public byte[] data
    {
      get { return _data; }
      set { _data = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
