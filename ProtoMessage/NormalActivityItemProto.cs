/*
 * Describes one activity entry. Its required fields are id, type and a gotten flag. Its optional
 * fields are title, icon, reward and two plain ints, and it also holds a repeated list of
 * VariableValueProto exchange items. NormalActivityItemsProto collects these entries under an id.
 * Optional fields default to empty strings, null or 0, so anything the sender leaves out reads
 * back as those values.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="NormalActivityItemProto")]
  public class NormalActivityItemProto : global::ProtoBuf.IExtensible
  {
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// The empty-string initializer matches DefaultValue(""). An absent title reads back as empty
    /// rather than null, and an empty title is not written.
    /// </summary>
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
    /// reward is null whenever field 5 is missing. Unlike title, it gets no empty default object.
    /// </summary>
    private RewardProto _reward = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="reward", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public RewardProto reward
    {
      get { return _reward; }
      set { _reward = value; }
    }
    /// <summary>
    /// value1 and value2 use 0 as both their default and their absent value, so a reader cannot
    /// tell an explicit 0 from a missing field.
    /// </summary>
    private int _value1 = (int)0;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="value1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int value1
    {
      get { return _value1; }
      set { _value1 = value; }
    }
    private int _value2 = (int)0;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="value2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int value2
    {
      get { return _value2; }
      set { _value2 = value; }
    }
    /// <summary>
    /// This is repeated field 8 without packing, so each VariableValueProto is written as its own
    /// length-prefixed entry under tag 8. The readonly list is filled in place on decode.
    /// </summary>
    private readonly global::System.Collections.Generic.List<VariableValueProto> _exchangeItems = new global::System.Collections.Generic.List<VariableValueProto>();
    [global::ProtoBuf.ProtoMember(8, Name="exchangeItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<VariableValueProto> exchangeItems
    {
      get { return _exchangeItems; }
    }
  
    /// <summary>
    /// gotten is required, so false is still sent explicitly as 0 under field 9.
    /// </summary>
    private bool _gotten;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name="gotten", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool gotten
    {
      get { return _gotten; }
      set { _gotten = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
