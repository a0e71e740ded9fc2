/*
 * Holds an optional name and job in a protobuf-net message. Both have defaults, so an empty name
 * or a job of 0 is omitted from the wire and read back as that same default.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CreateCharProto")]
  public class CreateCharProto : global::ProtoBuf.IExtensible
  {
    private string _name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// Kept in step with DefaultValue(0). Changing only one of them makes an unset job read back
    /// differently from how it was written.
    /// </summary>
    private int _job = (int)0;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int job
    {
      get { return _job; }
      set { _job = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
