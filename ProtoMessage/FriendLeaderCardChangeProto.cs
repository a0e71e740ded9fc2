/*
 * Gives a friendId with a leaderCardId and leaderCardLevel. BriefPlayerProto carries the same pair
 * as fields 4 and 5; here they are fields 2 and 3.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="FriendLeaderCardChangeProto")]
  public class FriendLeaderCardChangeProto : global::ProtoBuf.IExtensible
  {
    private int _friendId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="friendId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int friendId
    {
      get { return _friendId; }
      set { _friendId = value; }
    }
    /// <summary>
    /// Required, so a card id of 0 is still written. Fields are matched by tag number, not name, so
    /// changing 2 or 3 breaks reading by any peer that still uses the old numbers.
    /// </summary>
    private int _leaderCardId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="leaderCardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leaderCardId
    {
      get { return _leaderCardId; }
      set { _leaderCardId = value; }
    }
    private int _leaderCardLevel;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="leaderCardLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leaderCardLevel
    {
      get { return _leaderCardLevel; }
      set { _leaderCardLevel = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
