/*
 * Carries a count and a lastday value as two required varints, both always written.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CountChangeProto")]
  public class CountChangeProto : global::ProtoBuf.IExtensible
  {
    private int _count;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    /// <summary>
    /// An int with no unit fixed here. A value up to 127 costs one byte after key byte 16; larger
    /// values cost more.
    /// </summary>
    private int _lastday;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="lastday", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastday
    {
      get { return _lastday; }
      set { _lastday = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
