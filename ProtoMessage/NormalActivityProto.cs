/*
 * Carries an activity header: a required id plus optional recommend, title, icon, startTime and
 * endTime. Every optional field has a DefaultValue equal to its initializer. Values at those
 * defaults are not sent, and omitted values read back as 0 or the empty string.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="NormalActivityProto")]
  public class NormalActivityProto : global::ProtoBuf.IExtensible
  {
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// recommend is omitted whenever it is 0, so a reader sees 0 both for a missing field and for
    /// an explicit 0.
    /// </summary>
    private int _recommend = (int)0;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="recommend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int recommend
    {
      get { return _recommend; }
      set { _recommend = value; }
    }
    private string _title = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="title", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }
    private string _icon = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="icon", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string icon
    {
      get { return _icon; }
      set { _icon = value; }
    }
    /// <summary>
    /// Both times default to 0, and a 0 is never written. For example, startTime 0 with endTime 100
    /// puts only field 6 on the wire, and the reader restores startTime to 0 from this initializer.
    /// </summary>
    private long _startTime = (long)0;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((long)0)]
    public long startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    private long _endTime = (long)0;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((long)0)]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
