// The game's config table rows (namespace m_client): one class per Resources/ClientProto/<Name>.protodata table,
// with the fields the managers read. Read by ProtoData<T>.
using ProtoBuf;

namespace m_client
{
    /// <summary>
    /// One row of CardDataConfig.protodata. Members are matched by their ProtoMember tag, not by
    /// name or order, so renaming a property is harmless but changing or reusing a tag breaks
    /// reading the existing table.
    /// </summary>
    [ProtoContract]
    public class CardDataConfig
    {
        /// <summary>
        /// The key into TutorialBattleResult's card dictionary. Ids below 100000 count there as
        /// base cards.
        /// </summary>
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public int group { get; set; }
        /// <summary>
        /// The tutorial uses this to pick its plainest (lowest) and strongest (highest) opponents.
        /// </summary>
        [ProtoMember(3)] public int starLvl { get; set; }
        /// <summary>
        /// Rows with a nonzero value here are left out of the tutorial's base-card pool.
        /// </summary>
        [ProtoMember(4)] public int zhuanVal { get; set; }
        [ProtoMember(5)] public int maxLvl { get; set; }
        [ProtoMember(6)] public int maxstarLv { get; set; }
        [ProtoMember(7)] public int leadership { get; set; }
        /// <summary>
        /// The string initializers run when a row object is built, so a row that has no value for
        /// the field reads as an empty string rather than null.
        /// </summary>
        [ProtoMember(8)] public string cardName { get; set; } = "";
        [ProtoMember(9)] public string cardIcon { get; set; } = "";
        [ProtoMember(10)] public string cardTypeName { get; set; } = "";
        [ProtoMember(11)] public int cardTypeid { get; set; }
        [ProtoMember(12)] public string cardTypeDesc { get; set; } = "";
        [ProtoMember(13)] public string title { get; set; } = "";
        [ProtoMember(14)] public int wu { get; set; }
        [ProtoMember(15)] public int zhi { get; set; }
        [ProtoMember(16)] public int ti { get; set; }
        /// <summary>
        /// Used for tutorial hp as baselife + level * lifefactor, with a minimum of 1. For example,
        /// baselife 100 and lifefactor 10 at level 20 give 300.
        /// </summary>
        [ProtoMember(17)] public int baselife { get; set; }
        /// <summary>
        /// Used for tutorial attack as baseattack + level * attackfactor. For example, baseattack
        /// 30 and attackfactor 5 at level 1 give 35.
        /// </summary>
        [ProtoMember(18)] public int attackfactor { get; set; }
        [ProtoMember(19)] public int lifefactor { get; set; }
        [ProtoMember(20)] public int baseattack { get; set; }
        [ProtoMember(21)] public int cri { get; set; }
        [ProtoMember(22)] public int ten { get; set; }
        [ProtoMember(23)] public int hit { get; set; }
        [ProtoMember(24)] public int dod { get; set; }
        [ProtoMember(25)] public string zhanName { get; set; } = "";
        [ProtoMember(26)] public string zhanDesc { get; set; } = "";
        [ProtoMember(27)] public int zhanPeriod { get; set; }
        [ProtoMember(28)] public int zhanPrepare { get; set; }
        [ProtoMember(29)] public string personSkillDesc { get; set; } = "";
        /// <summary>
        /// Written as the skillId of the tutorial's StartSkill and HitEffect messages for this
        /// card.
        /// </summary>
        [ProtoMember(30)] public int mainSkillID { get; set; }
        [ProtoMember(31)] public string mainSkillName { get; set; } = "";
        [ProtoMember(32)] public string mainSkillDesc { get; set; } = "";
        [ProtoMember(33)] public int zhuanTarget { get; set; }
        [ProtoMember(34)] public int basePrice { get; set; }
        [ProtoMember(35)] public int priceFactor { get; set; }
        [ProtoMember(36)] public string originName1 { get; set; } = "";
        [ProtoMember(37)] public string originType1 { get; set; } = "";
        [ProtoMember(38)] public string originId1 { get; set; } = "";
        [ProtoMember(39)] public string originName2 { get; set; } = "";
        [ProtoMember(40)] public string originType2 { get; set; } = "";
        [ProtoMember(41)] public string originId2 { get; set; } = "";
        [ProtoMember(42)] public string cardExplain { get; set; } = "";
        [ProtoMember(43)] public string needCard { get; set; } = "";
        [ProtoMember(44)] public string needItem { get; set; } = "";
    }

    /// <summary>
    /// One row of CardbagConfig.protodata, with ten members on tags 1 to 10 in declaration order.
    /// </summary>
    [ProtoContract]
    public class CardbagConfig
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public string name { get; set; } = "";
        [ProtoMember(3)] public string desc { get; set; } = "";
        [ProtoMember(4)] public string icon { get; set; } = "";
        [ProtoMember(5)] public int silver { get; set; }
        [ProtoMember(6)] public int gold { get; set; }
        [ProtoMember(7)] public int continusSilver { get; set; }
        [ProtoMember(8)] public int continusGold { get; set; }
        [ProtoMember(9)] public int show { get; set; }
        [ProtoMember(10)] public int priority { get; set; }
    }

    /// <summary>
    /// One row of CardExpConfig.protodata, holding three integers per level.
    /// </summary>
    [ProtoContract]
    public class CardExpConfig
    {
        [ProtoMember(1)] public int level { get; set; }
        [ProtoMember(2)] public int levelupExp { get; set; }
        [ProtoMember(3)] public int totalExp { get; set; }
    }

    /// <summary>
    /// The login gift row has no id member. Its first tag is the string signTarget.
    /// </summary>
    [ProtoContract]
    public class loginGiftConfig
    {
        [ProtoMember(1)] public string signTarget { get; set; } = "";
        [ProtoMember(2)] public string rewardIcon { get; set; } = "";
        [ProtoMember(3)] public int rewardSilver { get; set; }
        [ProtoMember(4)] public int rewardGold { get; set; }
        [ProtoMember(5)] public int rewardEnergy { get; set; }
        [ProtoMember(6)] public int rewardExp { get; set; }
        [ProtoMember(7)] public string rewardCard { get; set; } = "";
    }

    /// <summary>
    /// This has the same reward columns as loginGiftConfig on the same tags 2 to 7, but tag 1 is an
    /// int money field instead of a string.
    /// </summary>
    [ProtoContract]
    public class vipGiftConfig
    {
        [ProtoMember(1)] public int money { get; set; }
        [ProtoMember(2)] public string rewardIcon { get; set; } = "";
        [ProtoMember(3)] public int rewardSilver { get; set; }
        [ProtoMember(4)] public int rewardGold { get; set; }
        [ProtoMember(5)] public int rewardEnergy { get; set; }
        [ProtoMember(6)] public int rewardExp { get; set; }
        [ProtoMember(7)] public string rewardCard { get; set; } = "";
    }

    /// <summary>
    /// Unlike the other gift rows, this one has no energy or exp reward, so rewardCard sits on tag
    /// 5 instead of 7.
    /// </summary>
    [ProtoContract]
    public class adduploginGiftConfig
    {
        [ProtoMember(1)] public int days { get; set; }
        [ProtoMember(2)] public string rewardIcon { get; set; } = "";
        [ProtoMember(3)] public int rewardSilver { get; set; }
        [ProtoMember(4)] public int rewardGold { get; set; }
        [ProtoMember(5)] public string rewardCard { get; set; } = "";
    }

    [ProtoContract]
    public class StrategyConfig
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public string icon { get; set; } = "";
        [ProtoMember(3)] public string title { get; set; } = "";
        [ProtoMember(4)] public string content { get; set; } = "";
    }

    /// <summary>
    /// One row of SectionDataConfig.protodata. SectionDesc on tag 5 is the only member that
    /// hardSectionDataConfig lacks.
    /// </summary>
    [ProtoContract]
    public class SectionDataConfig
    {
        [ProtoMember(1)] public int sectionID { get; set; }
        [ProtoMember(2)] public string Name1 { get; set; } = "";
        [ProtoMember(3)] public string Name2 { get; set; } = "";
        [ProtoMember(4)] public string SectionIcon { get; set; } = "";
        [ProtoMember(5)] public string SectionDesc { get; set; } = "";
    }

    /// <summary>
    /// This matches SectionDataConfig on tags 1 to 4 and has no tag 5.
    /// </summary>
    [ProtoContract]
    public class hardSectionDataConfig
    {
        [ProtoMember(1)] public int sectionID { get; set; }
        [ProtoMember(2)] public string Name1 { get; set; } = "";
        [ProtoMember(3)] public string Name2 { get; set; } = "";
        [ProtoMember(4)] public string SectionIcon { get; set; } = "";
    }

    /// <summary>
    /// One row of StageDataConfig.protodata. Here sceneId is tag 7.
    /// </summary>
    [ProtoContract]
    public class StageDataConfig
    {
        [ProtoMember(1)] public int SectionID { get; set; }
        [ProtoMember(2)] public int StageID { get; set; }
        [ProtoMember(3)] public string StageName { get; set; } = "";
        [ProtoMember(4)] public string StageIcon { get; set; } = "";
        [ProtoMember(5)] public int NeedEnergy { get; set; }
        [ProtoMember(6)] public int levelLimit { get; set; }
        [ProtoMember(7)] public string sceneId { get; set; } = "";
    }

    /// <summary>
    /// preStageID takes tag 7, which moves sceneId to tag 8. Because of that, this class and
    /// StageDataConfig cannot read each other's tables even though most of their members match.
    /// </summary>
    [ProtoContract]
    public class hardStageConfig
    {
        [ProtoMember(1)] public int SectionID { get; set; }
        [ProtoMember(2)] public int StageID { get; set; }
        [ProtoMember(3)] public string StageName { get; set; } = "";
        [ProtoMember(4)] public string StageIcon { get; set; } = "";
        [ProtoMember(5)] public int NeedEnergy { get; set; }
        [ProtoMember(6)] public int levelLimit { get; set; }
        [ProtoMember(7)] public int preStageID { get; set; }
        [ProtoMember(8)] public string sceneId { get; set; } = "";
    }

    /// <summary>
    /// This has the same members and tags as StageDataConfig. It is a separate type for its own
    /// actStageConfig table.
    /// </summary>
    [ProtoContract]
    public class actStageConfig
    {
        [ProtoMember(1)] public int SectionID { get; set; }
        [ProtoMember(2)] public int StageID { get; set; }
        [ProtoMember(3)] public string StageName { get; set; } = "";
        [ProtoMember(4)] public string StageIcon { get; set; } = "";
        [ProtoMember(5)] public int NeedEnergy { get; set; }
        [ProtoMember(6)] public int levelLimit { get; set; }
        [ProtoMember(7)] public string sceneId { get; set; } = "";
    }

    [ProtoContract]
    public class QuestDataConfig
    {
        [ProtoMember(1)] public int questID { get; set; }
        [ProtoMember(2)] public string questName { get; set; } = "";
        [ProtoMember(3)] public string rewardIcon { get; set; } = "";
        [ProtoMember(4)] public int rewardSilver { get; set; }
        [ProtoMember(5)] public int rewardGold { get; set; }
        [ProtoMember(6)] public int rewardEnergy { get; set; }
        [ProtoMember(7)] public int rewardExp { get; set; }
        [ProtoMember(8)] public string rewardCard { get; set; } = "";
    }

    /// <summary>
    /// Twenty string columns, armType0 to armType19. Each column's tag is its index plus 2, so
    /// armType0 is tag 2 and armType19 is tag 21.
    /// </summary>
    [ProtoContract]
    public class armsConfig
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public string armType0 { get; set; } = "";
        [ProtoMember(3)] public string armType1 { get; set; } = "";
        [ProtoMember(4)] public string armType2 { get; set; } = "";
        [ProtoMember(5)] public string armType3 { get; set; } = "";
        [ProtoMember(6)] public string armType4 { get; set; } = "";
        [ProtoMember(7)] public string armType5 { get; set; } = "";
        [ProtoMember(8)] public string armType6 { get; set; } = "";
        [ProtoMember(9)] public string armType7 { get; set; } = "";
        [ProtoMember(10)] public string armType8 { get; set; } = "";
        [ProtoMember(11)] public string armType9 { get; set; } = "";
        [ProtoMember(12)] public string armType10 { get; set; } = "";
        [ProtoMember(13)] public string armType11 { get; set; } = "";
        [ProtoMember(14)] public string armType12 { get; set; } = "";
        [ProtoMember(15)] public string armType13 { get; set; } = "";
        [ProtoMember(16)] public string armType14 { get; set; } = "";
        [ProtoMember(17)] public string armType15 { get; set; } = "";
        [ProtoMember(18)] public string armType16 { get; set; } = "";
        [ProtoMember(19)] public string armType17 { get; set; } = "";
        [ProtoMember(20)] public string armType18 { get; set; } = "";
        [ProtoMember(21)] public string armType19 { get; set; } = "";
    }

    /// <summary>
    /// One row of vipConfig.protodata: an int level, an int gold amount, a description and an int
    /// maxSlot.
    /// </summary>
    [ProtoContract]
    public class vipConfig
    {
        [ProtoMember(1)] public int vipLvl { get; set; }
        [ProtoMember(2)] public int gold { get; set; }
        [ProtoMember(3)] public string vipDesc { get; set; } = "";
        [ProtoMember(4)] public int maxSlot { get; set; }
    }

    /// <summary>
    /// The VIP column is named vipLevel here and in pvpcostsConfig, but vipLvl in bagcostsConfig.
    /// It is tag 2 in all three, so only the C# name differs.
    /// </summary>
    [ProtoContract]
    public class tpcostsConfig
    {
        [ProtoMember(1)] public int buyTimes { get; set; }
        [ProtoMember(2)] public int vipLevel { get; set; }
        [ProtoMember(3)] public int buyPrice { get; set; }
    }

    /// <summary>
    /// This has the same layout and tags as tpcostsConfig. Only the name of the tag 2 property is
    /// different.
    /// </summary>
    [ProtoContract]
    public class bagcostsConfig
    {
        [ProtoMember(1)] public int buyTimes { get; set; }
        [ProtoMember(2)] public int vipLvl { get; set; }
        [ProtoMember(3)] public int buyPrice { get; set; }
    }

    /// <summary>
    /// This has the same layout and tags as tpcostsConfig, for its own pvpcostsConfig table.
    /// </summary>
    [ProtoContract]
    public class pvpcostsConfig
    {
        [ProtoMember(1)] public int buyTimes { get; set; }
        [ProtoMember(2)] public int vipLevel { get; set; }
        [ProtoMember(3)] public int buyPrice { get; set; }
    }

    /// <summary>
    /// A row here is an id, a name and a float Value. Any integer setting stored in this table
    /// comes back as a float.
    /// </summary>
    [ProtoContract]
    public class othersConfig
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public string name { get; set; } = "";
        [ProtoMember(3)] public float Value { get; set; }
    }

    // The player level table (LevelManager): one row a level, from 1.
    [ProtoContract]
    public class LevelConfig
    {
        [ProtoMember(1)] public int level { get; set; }
        [ProtoMember(2)] public int maxEnergy { get; set; }
        [ProtoMember(3)] public int needExp { get; set; }
        [ProtoMember(4)] public int leaderShip { get; set; }
        [ProtoMember(5)] public int baseSlots { get; set; }
        [ProtoMember(6)] public int barrackSlotNum { get; set; }
        [ProtoMember(7)] public int ordnanceSlotNum { get; set; }
        [ProtoMember(8)] public int councilSlotNum { get; set; }
        [ProtoMember(9)] public int wallSlotNum { get; set; }
        [ProtoMember(10)] public int mineSlotNum { get; set; }
    }

    // Items (ItemManager); needItem "id:count" for an item composed of others, else empty.
    [ProtoContract]
    public class ItemConfig
    {
        /// <summary>
        /// ItemManager copies id, name, desc and icon straight into ItemData as m_itemId,
        /// m_itemName, m_itemDesc and m_ItemIcon.
        /// </summary>
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public string name { get; set; } = "";
        [ProtoMember(3)] public string desc { get; set; } = "";
        [ProtoMember(4)] public string icon { get; set; } = "";
        /// <summary>
        /// ItemManager splits this on ':' and parses both parts as ints. For example, "2001:5"
        /// records 5 of item 2001. An empty string leaves m_needItems empty, which keeps the item
        /// out of GetComposedItemData.
        /// </summary>
        [ProtoMember(5)] public string needItem { get; set; } = "";
    }

    // The PVP ranks (PVPManager): one row a rank, from 1.
    [ProtoContract]
    public class PvpConfig
    {
        [ProtoMember(1)] public int rank { get; set; }
        [ProtoMember(2)] public string title { get; set; } = "";
        [ProtoMember(3)] public int exp { get; set; }
        [ProtoMember(4)] public int silver { get; set; }
        [ProtoMember(5)] public int gold { get; set; }
        /// <summary>
        /// upAttack, upLife, factor and silverFactor are stored as floats, unlike the int exp,
        /// silver and gold columns before them.
        /// </summary>
        [ProtoMember(6)] public float upAttack { get; set; }
        [ProtoMember(7)] public float upLife { get; set; }
        [ProtoMember(8)] public float factor { get; set; }
        [ProtoMember(9)] public float silverFactor { get; set; }
    }
}
