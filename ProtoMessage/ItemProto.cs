/*
 * Describes an item by a required id and an optional count, serialised with protobuf-net.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ItemProto")]
  public class ItemProto : global::ProtoBuf.IExtensible
  {
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// num defaults to 0. A count of 0 is left off the wire, and a message without field 2 reads
    /// back as 0 from this initializer, so a reader cannot tell an explicit 0 from an absent field.
    /// </summary>
    private int _num = (int)0;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
