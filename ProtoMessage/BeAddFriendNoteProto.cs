/*
 * Names a player by id and name, with an optional leader card id and level that both fall back to
 * 0.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BeAddFriendNoteProto")]
  public class BeAddFriendNoteProto : global::ProtoBuf.IExtensible
  {
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Required, so the name is written as a length-prefixed string even when it is empty.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// Optional: the initializer and DefaultValue both equal 0. A value of 0 is therefore left off
    /// the wire and an absent field reads back as 0, so the receiver cannot tell unset from a real
    /// 0.
    /// </summary>
    private int _leaderCardID = (int)0;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="leaderCardID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int leaderCardID
    {
      get { return _leaderCardID; }
      set { _leaderCardID = value; }
    }
    /// <summary>
    /// Has the same 0 default as leaderCardID, so a level of 0 costs no bytes.
    /// </summary>
    private int _leaderCardLv = (int)0;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="leaderCardLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int leaderCardLv
    {
      get { return _leaderCardLv; }
      set { _leaderCardLv = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
