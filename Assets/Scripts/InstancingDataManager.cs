/*
 * Defines the reward records that ActiveManager fills from config entries: consecutive sign-in
 * rewards, VIP gifts and accumulated-login gifts. The VIP and accumulated-login records read their
 * card-reward text as newline-separated lines. Each line holds four colon-separated integers in
 * the order type:id:level:num.
 */
using System;
using UnityEngine;
using m = m_client;

// 签到奖励
public class ContSignData
{
    /// <summary>
    /// Holds the signTarget text unchanged.
    /// </summary>
    public string days;
    public string m_rewardIcon;       // icon
    public int m_rewardSilver;        // 奖励金币
    public int m_rewardGold;          // 奖励玉币
    public int m_rewardEnergy;        // 浓缩剂
    public int m_rewardExp;           // 奖励经验
    public string m_rewardCard;       // 奖励卡
    
    public void SetData(m.loginGiftConfig info)
    {
        days            = info.signTarget;
        m_rewardIcon    = info.rewardIcon;
        m_rewardSilver  = info.rewardSilver;
        m_rewardGold    = info.rewardGold;
        m_rewardEnergy  = info.rewardEnergy;
        m_rewardExp     = info.rewardExp;
        m_rewardCard    = info.rewardCard;
    }
}

// vip奖励
public class VipGiftData
{
    public class RewardData
    {
        public int type;             // 类型1表示卡牌碎片 2 表示道具
        public int id;               // 卡牌碎片是卡牌id,道具是道具id
        public int level;            // 卡牌碎片的星级别
        public int num;              // 卡牌碎片表示数量
    }
    
    public int m_money;               // 花费的玉币
    public string m_RewardIcon;       // icon
    public int m_RewardSilver;        // 奖励金币
    public int m_RewardGold;          // 返回玉币
    public int m_rewardEnergy;        // 返回浓缩剂
    public int m_RewardExp;           // 返回经验
    public RewardData[] m_rewardCard; // 返回卡片碎片
    
    public void SetData(m.vipGiftConfig info)
    {
        m_money         = info.money;
        m_RewardIcon    = info.rewardIcon;
        m_RewardSilver  = info.rewardSilver;
        m_RewardGold    = info.rewardGold;
        m_rewardEnergy  = info.rewardEnergy;
        m_RewardExp     = info.rewardExp;

        // Split always returns at least one element, so the array is created even when the text is
        // empty. For example, "1:2001:3:5\n2:10:0:1" gives two records. A line that does not split
        // into exactly four parts leaves its slot null.
        string[] cardinfo = info.rewardCard.Split('\n');
        int num = cardinfo.Length;
        if (num > 0)
        {
            m_rewardCard = new RewardData[num];
            for (int i = 0; i < num; ++i)
            {
                string[] infoitem = cardinfo[i].Split(':');
                if (infoitem.Length == 4)
                {
                    RewardData rd = new RewardData();
                    rd.type  = int.Parse(infoitem[0]);
                    rd.id = int.Parse(infoitem[1]);
                    rd.level = int.Parse(infoitem[2]);
                    rd.num = int.Parse(infoitem[3]);
                    m_rewardCard[i] = rd;
                }
            }
        }
    }
}

// 累积登陆
public class AccumulateLoginGiftData
{
    public int days;                  // 需要登陆的天数
    public string rewardIcon;         // icon
    public int silver;                // 金币
    public int gold;                  // 玉币
    /// <summary>
    /// A single record created with the object, so it is never null even when no line parses.
    /// </summary>
    public VipGiftData.RewardData rewardCard = new VipGiftData.RewardData(); // 返回卡片碎片
    
    public void SetData(m.adduploginGiftConfig info)
    {
        days        = info.days;
        rewardIcon  = info.rewardIcon;
        silver      = info.rewardSilver;
        gold        = info.rewardGold;

        // Every valid line overwrites this same record, so only the last four-part line is kept.
        string[] cardinfo = info.rewardCard.Split('\n');
        int num = cardinfo.Length;
        if (num > 0)
        {
            for (int i = 0; i < num; ++i)
            {
                string[] infoitem = cardinfo[i].Split(':');
                if (infoitem.Length == 4)
                {
                    rewardCard.type = int.Parse(infoitem[0]);
                    rewardCard.id = int.Parse(infoitem[1]);
                    rewardCard.level = int.Parse(infoitem[2]);
                    rewardCard.num = int.Parse(infoitem[3]);
                }
            }
        }
    }
}
