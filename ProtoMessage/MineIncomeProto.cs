/*
 * Pairs a required silver amount with a required 64-bit start time as a protobuf-net message.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MineIncomeProto")]
  public class MineIncomeProto : global::ProtoBuf.IExtensible
  {
    private int _silver;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int silver
    {
      get { return _silver; }
      set { _silver = value; }
    }
    /// <summary>
    /// This class gives startTime no unit or epoch. It stores whatever 64-bit value the sender
    /// encodes, as a varint.
    /// </summary>
    private long _startTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
