/*
 * Lists CardDrawActivityProto entries as repeated field 1. Each entry may carry its own discount
 * and add-card sub-messages, so this sits at the top of a three-level nest.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CardDrawActivitiesProto")]
  public class CardDrawActivitiesProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Entries go on the wire in Add order. This class does not sort them by priority.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CardDrawActivityProto> _cardDrawActivities = new global::System.Collections.Generic.List<CardDrawActivityProto>();
    [global::ProtoBuf.ProtoMember(1, Name="cardDrawActivities", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CardDrawActivityProto> cardDrawActivities
    {
      get { return _cardDrawActivities; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
