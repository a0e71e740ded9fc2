/*
 * Describes a character's full state as one protobuf-net message; EnterGameRetProto carries it as
 * its enterGameChar member. Tags 1 to 12 are required scalars written on every serialization. The
 * remaining members are optional: nested messages are written only when non-null, and numbers only
 * when they differ from their DefaultValue. Five members, tags 45 to 49, reuse IntValuesProto as
 * plain integer lists. Tag numbers, not member names or declaration order, identify each field on
 * the wire, so renaming a member keeps wire compatibility while renumbering one does not.
 */
namespace myth
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="EnterGameCharProto")]
  public class EnterGameCharProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Tag 1. Because it is required, a cid of 0 is written explicitly rather than dropped.
    /// </summary>
    private int _cid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="cid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cid
    {
      get { return _cid; }
      set { _cid = value; }
    }
    /// <summary>
    /// No initializer, so a new instance holds null here until set, unlike CreateCharProto's name,
    /// which starts as an empty string.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _gold1;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="gold1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gold1
    {
      get { return _gold1; }
      set { _gold1 = value; }
    }
    private int _gold2;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="gold2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gold2
    {
      get { return _gold2; }
      set { _gold2 = value; }
    }
    /// <summary>
    /// silver is declared long, unlike gold1 and gold2, so it can exceed the 2,147,483,647 limit of
    /// an int.
    /// </summary>
    private long _silver;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long silver
    {
      get { return _silver; }
      set { _silver = value; }
    }
    private int _energy;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int energy
    {
      get { return _energy; }
      set { _energy = value; }
    }
    private int _token;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="token", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int token
    {
      get { return _token; }
      set { _token = value; }
    }
    private int _lv;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lv
    {
      get { return _lv; }
      set { _lv = value; }
    }
    private int _exp;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name="exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    private int _rankLv;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name="rankLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rankLv
    {
      get { return _rankLv; }
      set { _rankLv = value; }
    }
    private int _rankExp;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name="rankExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rankExp
    {
      get { return _rankExp; }
      set { _rankExp = value; }
    }
    /// <summary>
    /// Last required member. Tags 13 and 14 are not declared, so any such tags from a sender land
    /// in extensionObject.
    /// </summary>
    private int _maxPower;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name="maxPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxPower
    {
      get { return _maxPower; }
      set { _maxPower = value; }
    }
    /// <summary>
    /// First of the nested messages. Each defaults to null and is written as a length-delimited
    /// sub-message only when set, so a reader must null-check before use.
    /// </summary>
    private CardsProto _cards = null;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name="cards", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public CardsProto cards
    {
      get { return _cards; }
      set { _cards = value; }
    }
    private ItemsProto _items = null;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name="items", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public ItemsProto items
    {
      get { return _items; }
      set { _items = value; }
    }
    private StagesProto _stages = null;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name="stages", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public StagesProto stages
    {
      get { return _stages; }
      set { _stages = value; }
    }
    private StageStateProto _stageState = null;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name="stageState", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public StageStateProto stageState
    {
      get { return _stageState; }
      set { _stageState = value; }
    }
    private SandboxProto _sandbox = null;
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name="sandbox", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public SandboxProto sandbox
    {
      get { return _sandbox; }
      set { _sandbox = value; }
    }
    private QuestsProto _quests = null;
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name="quests", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public QuestsProto quests
    {
      get { return _quests; }
      set { _quests = value; }
    }
    private ContSignProto _contSign = null;
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name="contSign", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public ContSignProto contSign
    {
      get { return _contSign; }
      set { _contSign = value; }
    }
    /// <summary>
    /// Tag 22 is skipped before this member. guideStep and the later optional ints default to 0 and
    /// are omitted when 0, so a reader cannot tell a sent 0 from an absent field.
    /// </summary>
    private int _guideStep = (int)0;
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name="guideStep", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int guideStep
    {
      get { return _guideStep; }
      set { _guideStep = value; }
    }
    private VipProto _vip = null;
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name="vip", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public VipProto vip
    {
      get { return _vip; }
      set { _vip = value; }
    }
    private int _vipGift = (int)0;
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name="vipGift", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int vipGift
    {
      get { return _vipGift; }
      set { _vipGift = value; }
    }
    /// <summary>
    /// Tags 27 to 29 are undeclared; numbering resumes at 30 here.
    /// </summary>
    private int _buyEnergyCount = (int)0;
    [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name="buyEnergyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int buyEnergyCount
    {
      get { return _buyEnergyCount; }
      set { _buyEnergyCount = value; }
    }
    /// <summary>
    /// Paired by name with buyEnergyCount, but both are plain ints and nothing in this class links
    /// or resets them.
    /// </summary>
    private int _lastBuyEnergyDay = (int)0;
    [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name="lastBuyEnergyDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int lastBuyEnergyDay
    {
      get { return _lastBuyEnergyDay; }
      set { _lastBuyEnergyDay = value; }
    }
    /// <summary>
    /// Declared long with default 0, so a 0 value is not written. Tags 32 to 34 before it are
    /// undeclared.
    /// </summary>
    private long _currentTime = (long)0;
    [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name="currentTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((long)0)]
    public long currentTime
    {
      get { return _currentTime; }
      set { _currentTime = value; }
    }
    private long _endForbidTalkTime = (long)0;
    [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name="endForbidTalkTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((long)0)]
    public long endForbidTalkTime
    {
      get { return _endForbidTalkTime; }
      set { _endForbidTalkTime = value; }
    }
    /// <summary>
    /// Tags 37 to 39 are undeclared. The three Hegemony ints at tags 40 to 42 are independent
    /// fields with no logic tying them together here.
    /// </summary>
    private int _refreshHegemonyCount = (int)0;
    [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name="refreshHegemonyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int refreshHegemonyCount
    {
      get { return _refreshHegemonyCount; }
      set { _refreshHegemonyCount = value; }
    }
    private int _lastRefreshHegemonyDay = (int)0;
    [global::ProtoBuf.ProtoMember(41, IsRequired = false, Name="lastRefreshHegemonyDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int lastRefreshHegemonyDay
    {
      get { return _lastRefreshHegemonyDay; }
      set { _lastRefreshHegemonyDay = value; }
    }
    private int _lastHegemonyPayDay = (int)0;
    [global::ProtoBuf.ProtoMember(42, IsRequired = false, Name="lastHegemonyPayDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int lastHegemonyPayDay
    {
      get { return _lastHegemonyPayDay; }
      set { _lastHegemonyPayDay = value; }
    }
    private HegemonyTargetsProto _hegemonyTargets = null;
    [global::ProtoBuf.ProtoMember(43, IsRequired = false, Name="hegemonyTargets", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public HegemonyTargetsProto hegemonyTargets
    {
      get { return _hegemonyTargets; }
      set { _hegemonyTargets = value; }
    }
    /// <summary>
    /// training, mine, barrack, ordnance and council all use IntValuesProto, whose single repeated
    /// field holds the integers. An absent member stays null rather than becoming an empty list.
    /// Tag 44 before this member is undeclared.
    /// </summary>
    private IntValuesProto _training = null;
    [global::ProtoBuf.ProtoMember(45, IsRequired = false, Name="training", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public IntValuesProto training
    {
      get { return _training; }
      set { _training = value; }
    }
    private IntValuesProto _mine = null;
    [global::ProtoBuf.ProtoMember(46, IsRequired = false, Name="mine", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public IntValuesProto mine
    {
      get { return _mine; }
      set { _mine = value; }
    }
    private IntValuesProto _barrack = null;
    [global::ProtoBuf.ProtoMember(47, IsRequired = false, Name="barrack", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public IntValuesProto barrack
    {
      get { return _barrack; }
      set { _barrack = value; }
    }
    private IntValuesProto _ordnance = null;
    [global::ProtoBuf.ProtoMember(48, IsRequired = false, Name="ordnance", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public IntValuesProto ordnance
    {
      get { return _ordnance; }
      set { _ordnance = value; }
    }
    private IntValuesProto _council = null;
    [global::ProtoBuf.ProtoMember(49, IsRequired = false, Name="council", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public IntValuesProto council
    {
      get { return _council; }
      set { _council = value; }
    }
    /// <summary>
    /// Lazily created store for any field with an undeclared tag, such as 13 or 22. Keeping it lets
    /// this message be read and written again without dropping fields added by a sender with a
    /// wider definition.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Called by protobuf-net. When createIfMissing is false and no unknown field has arrived, it
    /// returns null rather than allocating.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
