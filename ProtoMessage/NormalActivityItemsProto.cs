/*
 * Groups NormalActivityItemProto entries under a required id.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="NormalActivityItemsProto")]
  public class NormalActivityItemsProto : global::ProtoBuf.IExtensible
  {
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// The items list is readonly and never null. An id with no items writes only field 1, and
    /// decoding that message yields an empty list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NormalActivityItemProto> _items = new global::System.Collections.Generic.List<NormalActivityItemProto>();
    [global::ProtoBuf.ProtoMember(2, Name="items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NormalActivityItemProto> items
    {
      get { return _items; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
