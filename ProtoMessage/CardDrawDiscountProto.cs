/*
 * Gives a discountId along with a startTime and endTime pair, three required varints that mirror
 * the time fields of CardDrawAddCardProto. It is reached through
 * CardDrawActivityProto.discountInfo.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CardDrawDiscountProto")]
  public class CardDrawDiscountProto : global::ProtoBuf.IExtensible
  {
    private int _discountId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="discountId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int discountId
    {
      get { return _discountId; }
      set { _discountId = value; }
    }
    /// <summary>
    /// Required long, written even when 0, so an unset pair still appears on the wire as zeros.
    /// </summary>
    private long _startTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    private long _endTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
