/*
 * Carries a required lastHegemonyPayDay, with optional silver and gold amounts that both default
 * to 0.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="HegemonyGetPayProto")]
  public class HegemonyGetPayProto : global::ProtoBuf.IExtensible
  {
    private int _lastHegemonyPayDay;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="lastHegemonyPayDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastHegemonyPayDay
    {
      get { return _lastHegemonyPayDay; }
      set { _lastHegemonyPayDay = value; }
    }
    /// <summary>
    /// Optional with a 0 default, so a zero amount is left off the wire. A message holding only the
    /// day field reads back with silver and gold both 0.
    /// </summary>
    private int _silver = (int)0;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int silver
    {
      get { return _silver; }
      set { _silver = value; }
    }
    /// <summary>
    /// Same rules as silver, as field 3. For example, gold 50 costs key byte 24 plus one byte,
    /// while gold 0 costs nothing.
    /// </summary>
    private int _gold = (int)0;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int gold
    {
      get { return _gold; }
      set { _gold = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
