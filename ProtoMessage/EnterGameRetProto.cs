/*
 * Carries the outcome of entering the game as a protobuf-net message: a required int result, an
 * optional errmsg string and an optional nested EnterGameCharProto.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="EnterGameRetProto")]
  public class EnterGameRetProto : global::ProtoBuf.IExtensible
  {
    private int _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Defaults to an empty string and is written only when non-empty, so an absent errmsg reads
    /// back as "" rather than null.
    /// </summary>
    private string _errmsg = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="errmsg", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string errmsg
    {
      get { return _errmsg; }
      set { _errmsg = value; }
    }
    /// <summary>
    /// Null unless set. Nothing here ties its presence to result, so a reader must check for null
    /// before reading character state.
    /// </summary>
    private EnterGameCharProto _enterGameChar = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="enterGameChar", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public EnterGameCharProto enterGameChar
    {
      get { return _enterGameChar; }
      set { _enterGameChar = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
