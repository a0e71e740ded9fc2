/*
 * Describes one occupied position with eight required fields: id, name, level, rank, leader card
 * id and level, production and a 64-bit start time. It also has an optional freeTime. OccupyProto
 * uses this type both for its single king entry and for each entry in its capes list.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="OccupyItemProto")]
  public class OccupyItemProto : global::ProtoBuf.IExtensible
  {
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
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
    private int _rank;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    /// <summary>
    /// leaderCardId and leaderCardLevel are two separate required ints. This message does not nest
    /// a card object.
    /// </summary>
    private int _leaderCardId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="leaderCardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leaderCardId
    {
      get { return _leaderCardId; }
      set { _leaderCardId = value; }
    }
    private int _leaderCardLevel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="leaderCardLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leaderCardLevel
    {
      get { return _leaderCardLevel; }
      set { _leaderCardLevel = value; }
    }
    /// <summary>
    /// production is required, so it is sent even when 0.
    /// </summary>
    private int _production;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="production", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int production
    {
      get { return _production; }
      set { _production = value; }
    }
    /// <summary>
    /// startTime is required and 64-bit, while freeTime below is optional. With freeTime 0, only
    /// fields 1 to 8 are written.
    /// </summary>
    private long _startTime;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    /// <summary>
    /// A freeTime of 0 is not written, and an absent field 9 reads back as 0 from this initializer.
    /// </summary>
    private long _freeTime = (long)0;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="freeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((long)0)]
    public long freeTime
    {
      get { return _freeTime; }
      set { _freeTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
