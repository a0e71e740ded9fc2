/*
 * Carries an optional king entry and a repeated capes list, both built from OccupyItemProto.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="OccupyProto")]
  public class OccupyProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// king is null when field 1 is absent, so readers must check it before use.
    /// </summary>
    private OccupyItemProto _king = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="king", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public OccupyItemProto king
    {
      get { return _king; }
      set { _king = value; }
    }
    /// <summary>
    /// capes is readonly and never null. An OccupyProto with no king, no capes and no unknown
    /// fields encodes to zero bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<OccupyItemProto> _capes = new global::System.Collections.Generic.List<OccupyItemProto>();
    [global::ProtoBuf.ProtoMember(2, Name="capes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<OccupyItemProto> capes
    {
      get { return _capes; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
