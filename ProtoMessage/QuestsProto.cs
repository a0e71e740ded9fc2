/*
 * Carries a repeated list of QuestProto entries.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="QuestsProto")]
  public class QuestsProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Decoded quests are appended to this readonly list in stream order. An empty list writes
    /// nothing, so a message with no quests still decodes to an empty, non-null list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<QuestProto> _quests = new global::System.Collections.Generic.List<QuestProto>();
    [global::ProtoBuf.ProtoMember(1, Name="quests", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<QuestProto> quests
    {
      get { return _quests; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
