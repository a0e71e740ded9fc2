/*
 * Carries a team layout: a required leader value, an optional helper value and an optional nested
 * VariableValuesProto of slots, each identified on the wire by its tag number rather than its
 * name.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SandboxProto")]
  public class SandboxProto : global::ProtoBuf.IExtensible
  {
    private int _leader;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="leader", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leader
    {
      get { return _leader; }
      set { _leader = value; }
    }
    private int _helper = (int)0;
    /// <summary>
    /// Not required and defaulted to 0, so protobuf-net omits it when it is 0 and a reader gets 0
    /// back; an explicit 0 and an absent helper cannot be told apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="helper", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int helper
    {
      get { return _helper; }
      set { _helper = value; }
    }
    private VariableValuesProto _slots = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="slots", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public VariableValuesProto slots
    {
      get { return _slots; }
      set { _slots = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
