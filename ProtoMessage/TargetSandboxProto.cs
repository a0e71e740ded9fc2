/*
 * A team shown as a target: repeated TargetSandboxSlotProto entries and a required leader. Here
 * slots is tag 1 and leader tag 2, the reverse of SandboxProto, so the two messages are not
 * interchangeable on the wire.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="TargetSandboxProto")]
  public class TargetSandboxProto : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<TargetSandboxSlotProto> _slots = new global::System.Collections.Generic.List<TargetSandboxSlotProto>();
    [global::ProtoBuf.ProtoMember(1, Name="slots", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TargetSandboxSlotProto> slots
    {
      get { return _slots; }
    }
  
    private int _leader;
    /// <summary>
    /// leader is required and is written even when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="leader", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leader
    {
      get { return _leader; }
      set { _leader = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
