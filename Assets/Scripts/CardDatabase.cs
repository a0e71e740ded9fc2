/*
 * Defines CardData, the client-side record of one card's static config, filled from a
 * CardDataConfig entry by Parse. Most fields are copied across unchanged. The four combat rates
 * are scaled from percentages to fractions. The origin type and id strings become integers only
 * when they are non-empty. The needed-card and needed-item strings are each parsed as a single
 * colon-separated pair.
 */
using System.Collections.Generic;
using UnityEngine;
using m = m_client;

// 卡牌基础数据
public class CardData
{
    public int m_CardID;                // 卡牌ID
    public string m_CardName;           // 卡牌名

    public string m_CardIcon;           // 卡牌头像

    public int m_GroupID;               // 卡牌属性

    public int m_StarLevel;             // 卡牌初始星级

    public int m_MaxStarLevel;          // 卡牌最大星级

    public int m_ZhuanVal;              // 超控值

    public int m_MaxLevel;              // 卡牌最大等级

    public int m_LeaderShip;            // 所需统帅

    public string m_CardTypeName;       // 卡牌类型名

    public int m_CardTypeID;            // 卡牌类型ID

    public string m_CardTypeDesc;       // 卡牌类型详细

    public string m_Title;              // 卡牌称号

    public int m_Wu;                    // 武

    public int m_Int;                   // 智

    public int m_Ti;                    // 体

    public int m_BaseAttack;            // 基础攻击

    public int m_AttackFactor;          // 攻击成长值

    public int m_LifeFactor;            // 体力成长值

    public int m_BaseLife;              // 基础血量

    public float m_Cri;                  // 暴击

    public float m_Ten;                  // 坚韧

    public float m_Hit;                  // 命中

    public float m_Dod;                  // 闪避

    public string m_ZhanName;           // 战法名

    public string m_ZhanDesc;           // 战法描述

    public int m_ZhanPrepare;           // 战法准备回合

    public int m_ZhanPeriod;            // 战法持续回合

    public string m_PersonSkillDesc;    // 人物技能描述

    public int m_MainSkillID;           // 外形技能ID

    public string m_MainSkillName;      // 外形技能名称

    public string m_MainSkillDesc;      // 外形技能描述

    public int m_ZhuanTargetID;         // 超控后形象

    public int m_BasePrice;             // 基础价格  
    public int m_PriceFactor;           // 等级成长价格值    

    public string m_OriginName1;        // 来源1名称
    public int m_OriginType1;           // 来源1类型
    public int m_OriginID1;             // 来源1ID

    public string m_OriginName2;        // 来源2名称
    public int m_OriginType2;           // 来源2类型
    public int m_OriginID2;             // 来源2ID

    public string m_CardExplain;        // 卡牌说明  

    /// <summary>
    /// After Parse this holds at most one entry: the two parts of needCard, split at its colon, as
    /// key and value.
    /// </summary>
    public Dictionary<int, int> m_NeedCards = new Dictionary<int, int>();

    /// <summary>
    /// Filled in the same way from needItem.
    /// </summary>
    public Dictionary<int, int> m_NeedItems = new Dictionary<int, int>();

    public void Parse(m.CardDataConfig info)
    {
        m_CardID            = info.id;
        m_CardName          = info.cardName;
        m_CardIcon          = info.cardIcon;
        m_GroupID           = info.group;
        m_StarLevel         = info.starLvl;
        m_ZhuanVal          = info.zhuanVal;
        m_MaxLevel          = info.maxLvl;
        m_MaxStarLevel      = info.maxstarLv;
        m_LeaderShip        = info.leadership;
        m_CardTypeName      = info.cardTypeName;
        m_CardTypeID        = info.cardTypeid;
        m_CardTypeDesc      = info.cardTypeDesc;
        m_Title             = info.title;
        m_Wu                = info.wu;
        m_Int               = info.zhi;
        m_Ti                = info.ti;
		m_BaseLife          = info.baselife;
		m_AttackFactor      = info.attackfactor;
	    m_LifeFactor        = info.lifefactor;
		m_BaseAttack        = info.baseattack;
        // Each rate is multiplied by 0.01; for example, a config value of 15 becomes 0.15.
        m_Cri               = info.cri * 0.01f;
        m_Ten               = info.ten * 0.01f;
        m_Hit               = info.hit * 0.01f;
        m_Dod               = info.dod * 0.01f;
        m_ZhanName          = info.zhanName;
        m_ZhanDesc          = info.zhanDesc;
        m_ZhanPeriod        = info.zhanPeriod;
        m_ZhanPrepare       = info.zhanPrepare;
        m_PersonSkillDesc   = info.personSkillDesc;
        m_MainSkillID       = info.mainSkillID;
        m_MainSkillName     = info.mainSkillName;
        m_MainSkillDesc     = info.mainSkillDesc;
        m_ZhuanTargetID     = info.zhuanTarget;
        m_BasePrice         = info.basePrice;
        m_PriceFactor       = info.priceFactor;
        m_OriginName1       = info.originName1;
        m_CardExplain       = info.cardExplain;

        // An empty string leaves the field at 0. A non-empty string that is not an integer makes
        // int.Parse throw.
        if (info.originType1.Length > 0)
        {
            m_OriginType1   = int.Parse(info.originType1);
        }
        if (info.originId1.Length > 0)
        {
            m_OriginID1     = int.Parse(info.originId1);
        }
        m_OriginName2       = info.originName2;
        if (info.originType2.Length > 0)
        {
            m_OriginType2   = int.Parse(info.originType2);
        }
        if (info.originId2.Length > 0)
        {
            m_OriginID2     = int.Parse(info.originId2);
        }
        // Splitting "1001:2" gives two parts and adds key 1001 with value 2. An empty string, or
        // one with no colon or more than one, gives a different count and adds nothing. Add throws
        // if Parse runs twice on the same object with the same key.
        string[] needCardInfo = info.needCard.Split(':');
        if (needCardInfo.Length == 2)
        {
            m_NeedCards.Add(int.Parse(needCardInfo[0]), int.Parse(needCardInfo[1]));
        }
        // Reuses the array for needItem under the same two-part rule.
        needCardInfo = info.needItem.Split(':');
        if (needCardInfo.Length == 2)
        {
            m_NeedItems.Add(int.Parse(needCardInfo[0]), int.Parse(needCardInfo[1]));
        }

    }
}
