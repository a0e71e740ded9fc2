/*
 * Pairs a required int with a required string in one protobuf-net message, at tags 1 and 2.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="IntStringProto")]
  public class IntStringProto : global::ProtoBuf.IExtensible
  {
    private int _intValue;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="intValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int intValue
    {
      get { return _intValue; }
      set { _intValue = value; }
    }
    /// <summary>
    /// No initializer, so stringValue is null on a new instance, unlike CreateCharProto's name,
    /// which starts as an empty string.
    /// </summary>
    private string _stringValue;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="stringValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string stringValue
    {
      get { return _stringValue; }
      set { _stringValue = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
