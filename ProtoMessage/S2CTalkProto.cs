/*
 * A message that declares no fields; anything it receives is kept only in the extension object and
 * written back out when reserialized.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CTalkProto")]
  public class S2CTalkProto : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
