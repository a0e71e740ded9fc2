/*
 * Groups ItemProto entries into one repeated field so a whole set of items travels as a single
 * message.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ItemsProto")]
  public class ItemsProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Decoding adds to this same list instance rather than replacing it. Merging into an object
    /// that already holds items therefore keeps the old entries ahead of the new ones.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemProto> _items = new global::System.Collections.Generic.List<ItemProto>();
    [global::ProtoBuf.ProtoMember(1, Name="items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemProto> items
    {
      get { return _items; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
