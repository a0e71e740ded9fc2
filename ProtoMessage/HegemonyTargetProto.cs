/*
 * Carries one hegemony target entry as a protobuf-net message with five required fields, an
 * optional nested sandbox message and an optional power value. The class holds no logic.
 * protobuf-net reads the ProtoMember attributes to map each property to its field number and wire
 * format. HegemonyTargetsProto gathers these entries into its repeated targets list.
 */
namespace myth
{
  /// <summary>
  /// The Name given to ProtoContract names the message when protobuf-net exports a schema. It is
  /// not part of the encoded bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="HegemonyTargetProto")]
  public class HegemonyTargetProto : global::ProtoBuf.IExtensible
  {
    private string _name;
    /// <summary>
    /// Values on the wire are identified by field number, not property name, so renumbering 1 to 7
    /// breaks peers that already use them. IsRequired makes name and the ints below be written even
    /// when they hold default values.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _id;
    /// <summary>
    /// TwosComplement writes a plain varint, so a small non-negative id takes one byte while any
    /// negative int takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _rank;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private int _status;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// sandbox stays null when field 6 is absent from the input, and a null sandbox is not written.
    /// </summary>
    private TargetSandboxProto _sandbox = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="sandbox", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public TargetSandboxProto sandbox
    {
      get { return _sandbox; }
      set { _sandbox = value; }
    }
    /// <summary>
    /// power is written only when it is not 0, matching DefaultValue. For example, power 300 goes
    /// out as tag byte 0x38 followed by 0xAC 0x02, while power 0 adds nothing and reads back as 0
    /// from this initializer.
    /// </summary>
    private int _power = (int)0;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int power
    {
      get { return _power; }
      set { _power = value; }
    }
    /// <summary>
    /// Holds fields whose numbers this class does not declare, so they survive a read followed by a
    /// re-write. protobuf-net creates the store lazily, only when GetExtensionObject is called with
    /// createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
