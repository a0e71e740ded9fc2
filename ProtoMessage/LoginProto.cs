/*
 * Carries a single required loginsession string as tag 1 of a protobuf-net message.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="LoginProto")]
  public class LoginProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// No initializer, so it is null until assigned. The string is written as length-delimited
    /// UTF-8.
    /// </summary>
    private string _loginsession;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="loginsession", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string loginsession
    {
      get { return _loginsession; }
      set { _loginsession = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
