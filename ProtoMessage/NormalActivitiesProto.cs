/*
 * Lists NormalActivityProto entries in one repeated field.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="NormalActivitiesProto")]
  public class NormalActivitiesProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list has no setter and so is never null. protobuf-net adds each decoded activity to it
    /// in the order the entries appear in the stream.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NormalActivityProto> _activities = new global::System.Collections.Generic.List<NormalActivityProto>();
    [global::ProtoBuf.ProtoMember(1, Name="activities", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NormalActivityProto> activities
    {
      get { return _activities; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
