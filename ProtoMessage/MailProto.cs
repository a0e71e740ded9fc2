/*
 * Carries one full mail: a required id and status, with the body in an optional nested
 * MailContentProto.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MailProto")]
  public class MailProto : global::ProtoBuf.IExtensible
  {
    private long _mailId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="mailId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long mailId
    {
      get { return _mailId; }
      set { _mailId = value; }
    }
    /// <summary>
    /// content is null when field 2 is absent, so a mail can travel with only its id and status.
    /// Callers must check it before reading title or reward.
    /// </summary>
    private MailContentProto _content = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="content", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public MailContentProto content
    {
      get { return _content; }
      set { _content = value; }
    }
    /// <summary>
    /// status is required even though content before it is optional, so it is written in every
    /// MailProto.
    /// </summary>
    private int _status;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
