/*
 * Loads card definitions and card packs once, at construction. Cards are stored by id in a
 * dictionary and also in a filtered list. Packs are kept in a list only when their show value is
 * 0. The lookup methods search these collections by id or icon.
 */
using System.Collections.Generic;
using UnityEngine;
using m = m_client;

public class CardBagData
{
    public int m_ID;                // ID

    public string m_Name;           // 卡包名

    public string m_Desc;           // 卡包描述

    public string m_Icon;           // 卡包图标

    public int m_Silver;            // 需要银币

    public int m_Gold;              // 需要金币

    public int m_SixContSilver;     // 连抽6次需要银币

    public int m_SixContGold;       // 连抽6次需要金币

    public bool m_bShow;            // 是否显示

    public int m_priority;          // 优先级

    public void SetData(m.CardbagConfig info)
    {
        m_ID = info.id;
        m_Name = info.name;
        m_Desc = info.desc;
        m_Icon = info.icon;
        m_Silver = info.silver;
        m_Gold = info.gold;
        m_SixContSilver = info.continusSilver;
        m_SixContGold = info.continusGold;
        // show 0 means the pack is shown; any other value means it is hidden.
        if (info.show == 0)
        {
            m_bShow = true;
        }
        else
        {
            m_bShow = false;
        }

        m_priority = info.priority;
    }
}

public class CardManager
{
    /// <summary>
    /// The capacity of 2100 only presizes the dictionary; Add throws on a duplicate card id.
    /// </summary>
    private Dictionary<int, CardData> m_CardData = new Dictionary<int, CardData>(2100); // 卡牌数据
    public List<CardData> m_CardData1 = new List<CardData>();
    public List<CardBagData> m_CardBagDatas;

    public CardManager()
    {
        InitCardData();
        InitCardBagData();
    }

    void InitCardData()
    {
        TextAsset data = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "CardDataConfig.protodata");
        ProtoData<m.CardDataConfig> CardDataConfig = new ProtoData<m.CardDataConfig>(data.bytes);
        string idStr = string.Empty;
        for (int i = 0; i < CardDataConfig.Count; ++i)
        {
            m.CardDataConfig info = CardDataConfig[i];
            CardData item = new CardData();
            item.Parse(info);
            m_CardData.Add(item.m_CardID, item);

            // m_CardData1 keeps only cards whose id is below 100000, whose zhuan value is 0 and
            // whose first origin name is non-empty.
            if (item.m_CardID < 100000 && item.m_ZhuanVal == 0 && item.m_OriginName1.Length > 0)
            {
                m_CardData1.Add(item);
                idStr += item.m_CardID + ",";
            }

        }
    }

    void InitCardBagData()
    {
        TextAsset data = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "CardbagConfig.protodata");
        ProtoData<m.CardbagConfig> CardbagConfig = new ProtoData<m.CardbagConfig>(data.bytes);
        m_CardBagDatas = new List<CardBagData>(CardbagConfig.Count);
        for (int i = 0; i < CardbagConfig.Count; ++i)
        {
            m.CardbagConfig info = CardbagConfig[i];
            CardBagData item = new CardBagData();
            item.SetData(info);
            // Only packs with show 0, the same ones whose m_bShow is true, are kept, so the list
            // can hold fewer items than its initial capacity.
            if (info.show == 0)
            {
                m_CardBagDatas.Add(item);
            }
        }
    }

    public CardData GetCardData(int cardID)
    {
        if (m_CardData.ContainsKey(cardID))
            return m_CardData[cardID];

        return null;
    }

    /// <summary>
    /// Linear scan over every card. If several cards share an icon, the one returned depends on the
    /// dictionary's enumeration order.
    /// </summary>
    public CardData GetCardData(string headIcon)
    {
        foreach (var cardData in m_CardData)
        {
            if (cardData.Value.m_CardIcon == headIcon)
            {
                return cardData.Value;
            }
        }
        return null;
    }

    public CardBagData GetCardBagData(int id)
    {
        if (m_CardBagDatas == null)
        {
            return null;
        }
        foreach (var cardBag in m_CardBagDatas)
        {
            if (cardBag.m_ID == id)
            {
                return cardBag;
            }
        }
        return null;
    }
}
