/*
 * Carries a required actorId and skillId as tags 1 and 2, both written even when 0.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="StartSkillProto")]
  public class StartSkillProto : global::ProtoBuf.IExtensible
  {
    private int _actorId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="actorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int actorId
    {
      get { return _actorId; }
      set { _actorId = value; }
    }
    /// <summary>
    /// Shares its name with BeEffectProto's skillId, but it is tag 2 here and tag 6 there, so the
    /// two messages are not wire-interchangeable.
    /// </summary>
    private int _skillId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="skillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skillId
    {
      get { return _skillId; }
      set { _skillId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
