/*
 * Holds a mail's body as required title and description strings plus an optional RewardProto.
 * MailProto nests this message as its content field.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MailContentProto")]
  public class MailContentProto : global::ProtoBuf.IExtensible
  {
    private string _title;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }
    private string _description;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="description", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string description
    {
      get { return _description; }
      set { _description = value; }
    }
    /// <summary>
    /// A mail without a reward leaves reward null. Readers must test it before reading silver,
    /// items or the other amounts.
    /// </summary>
    private RewardProto _reward = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="reward", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public RewardProto reward
    {
      get { return _reward; }
      set { _reward = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
