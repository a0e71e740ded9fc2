/*
 * Protobuf-net message holding a list of BaseTargetProto entries (tag 1) and a required long (tag
 * 2) that is written even when zero.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BaseTargetsProto")]
  public class BaseTargetsProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Readonly with a getter only: protobuf-net adds decoded entries to this existing list, so
    /// merging into a reused instance appends rather than replaces; an empty list writes nothing
    /// for tag 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BaseTargetProto> _targets = new global::System.Collections.Generic.List<BaseTargetProto>();
    [global::ProtoBuf.ProtoMember(1, Name="targets", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BaseTargetProto> targets
    {
      get { return _targets; }
    }
  
    private long _targetsCreateTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="targetsCreateTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long targetsCreateTime
    {
      get { return _targetsCreateTime; }
      set { _targetsCreateTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
