/*
 * Summarizes one player: id, name, level, leader card id and leader card level, plus an optional
 * isFriend flag. It is the element type of the concerns list in BriefPlayersProto, so every listed
 * player repeats all five required fields on the wire.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BriefPlayerProto")]
  public class BriefPlayerProto : global::ProtoBuf.IExtensible
  {
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Required length-prefixed string. An empty name is still written, as a key plus a zero length
    /// byte.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Fields 4 and 5 are required here, unlike the optional leaderCardID and leaderCardLv in
    /// BeAddFriendNoteProto, so they are written even when 0.
    /// </summary>
    private int _leaderCardId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="leaderCardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leaderCardId
    {
      get { return _leaderCardId; }
      set { _leaderCardId = value; }
    }
    private int _leaderCardLevel;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="leaderCardLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leaderCardLevel
    {
      get { return _leaderCardLevel; }
      set { _leaderCardLevel = value; }
    }
    /// <summary>
    /// Optional with default false, so only true is written: key byte (6 &lt;&lt; 3) | 0 = 48
    /// followed by 1. An absent field reads back as false.
    /// </summary>
    private bool _isFriend = false;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="isFriend", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(false)]
    public bool isFriend
    {
      get { return _isFriend; }
      set { _isFriend = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
