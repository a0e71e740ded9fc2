/*
 * Wraps a repeated list of HegemonyTargetProto entries as field 1 of a protobuf-net message.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="HegemonyTargetsProto")]
  public class HegemonyTargetsProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list is readonly and has no setter, so protobuf-net appends decoded entries to this
    /// instance and callers fill it with Add. Each entry is written under its own tag, and an empty
    /// list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<HegemonyTargetProto> _targets = new global::System.Collections.Generic.List<HegemonyTargetProto>();
    [global::ProtoBuf.ProtoMember(1, Name="targets", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<HegemonyTargetProto> targets
    {
      get { return _targets; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
