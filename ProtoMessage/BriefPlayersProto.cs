/*
 * Wraps a repeated list of BriefPlayerProto named concerns, with each element written as its own
 * length-prefixed field 1 entry.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BriefPlayersProto")]
  public class BriefPlayersProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Never null. An empty list serializes to nothing, and reading an empty message yields an
    /// empty list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BriefPlayerProto> _concerns = new global::System.Collections.Generic.List<BriefPlayerProto>();
    [global::ProtoBuf.ProtoMember(1, Name="concerns", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BriefPlayerProto> concerns
    {
      get { return _concerns; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
