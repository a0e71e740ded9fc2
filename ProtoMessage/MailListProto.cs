/*
 * Carries a list of MailBriefProto entries as repeated field 1.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MailListProto")]
  public class MailListProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list is readonly with no setter, and protobuf-net fills this instance on decode. An
    /// empty list writes no bytes, so an empty mailbox decodes to an empty list, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MailBriefProto> _mailBriefs = new global::System.Collections.Generic.List<MailBriefProto>();
    [global::ProtoBuf.ProtoMember(1, Name="mailBriefs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MailBriefProto> mailBriefs
    {
      get { return _mailBriefs; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
