/*
 * Describes one card draw activity by cardDrawId and priority, with an optional
 * CardDrawDiscountProto and an optional CardDrawAddCardProto. Either sub-message may be absent
 * independently of the other.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CardDrawActivityProto")]
  public class CardDrawActivityProto : global::ProtoBuf.IExtensible
  {
    private int _cardDrawId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="cardDrawId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cardDrawId
    {
      get { return _cardDrawId; }
      set { _cardDrawId = value; }
    }
    /// <summary>
    /// Required varint, written even when 0.
    /// </summary>
    private int _priority;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="priority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int priority
    {
      get { return _priority; }
      set { _priority = value; }
    }
    /// <summary>
    /// Optional nested message. When null nothing is written; when set it goes out length-prefixed
    /// under key (3 &lt;&lt; 3) | 2 = 26. An absent field reads back as null, so check it before
    /// use.
    /// </summary>
    private CardDrawDiscountProto _discountInfo = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="discountInfo", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public CardDrawDiscountProto discountInfo
    {
      get { return _discountInfo; }
      set { _discountInfo = value; }
    }
    /// <summary>
    /// Follows the same rules as discountInfo, as field 4 with key byte 34.
    /// </summary>
    private CardDrawAddCardProto _addCardInfo = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="addCardInfo", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public CardDrawAddCardProto addCardInfo
    {
      get { return _addCardInfo; }
      set { _addCardInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
