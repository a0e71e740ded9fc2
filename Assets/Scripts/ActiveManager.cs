/*
 * Loads three reward tables from the "ClientProto" bundle and keeps them in memory: consecutive
 * sign-in gifts, VIP gifts and accumulated-login gifts. Each Init method loads a protodata asset
 * and wraps its bytes in ProtoData. It then turns every entry into a data object through that
 * object's SetData, keeping the asset's order. The constructor runs all three loads, so the
 * collections are filled as soon as an instance exists.
 */
using System.Collections.Generic;
using UnityEngine;
using m = m_client;

public class ActiveManager
{
    public List<ContSignData> m_ContSignData = new List<ContSignData>(); // 连续签到
    public List<VipGiftData> m_VipGiftData = new List<VipGiftData>();    // vip礼品
    /// <summary>
    /// Created in InitAccumulateLoginGiftData with one slot per config entry.
    /// </summary>
    public AccumulateLoginGiftData[] m_AccuLoginGiftData;                // 累计登陆
    
    public ActiveManager()
    {
        InitContSign();
        InitVipGift();
        InitAccumulateLoginGiftData();
    }

    void InitContSign()
    {
        // The cast assumes LoadResource returns a TextAsset, and data.bytes is read with no null
        // check, so a missing asset throws here.
        TextAsset data = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "loginGiftConfig.protodata");
        ProtoData<m.loginGiftConfig> loginGiftConfig = new ProtoData<m.loginGiftConfig>(data.bytes);
        for (int i = 0; i < loginGiftConfig.Count; ++i)
        {
            m.loginGiftConfig info = loginGiftConfig[i];
            ContSignData item = new ContSignData();
            item.SetData(info);
            m_ContSignData.Add(item);
        }
    }
    void InitVipGift()
    {
        TextAsset data = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "vipGiftConfig.protodata");
        ProtoData<m.vipGiftConfig> vipGiftConfig = new ProtoData<m.vipGiftConfig>(data.bytes);
        for (int i = 0; i < vipGiftConfig.Count; ++i)
        {
            m.vipGiftConfig info = vipGiftConfig[i];
            VipGiftData item = new VipGiftData();
            item.SetData(info);
            m_VipGiftData.Add(item);
        }
    }

    void InitAccumulateLoginGiftData()
    {
        TextAsset data = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "adduploginGiftConfig.protodata");
        ProtoData<m.adduploginGiftConfig> vipGiftConfig = new ProtoData<m.adduploginGiftConfig>(data.bytes);
        // The array length equals the entry count, so the loop fills each index exactly once.
        m_AccuLoginGiftData = new AccumulateLoginGiftData[vipGiftConfig.Count];
        for (int i = 0; i < vipGiftConfig.Count; ++i)
        {
            m.adduploginGiftConfig info = vipGiftConfig[i];
            AccumulateLoginGiftData item = new AccumulateLoginGiftData();
            item.SetData(info);
            m_AccuLoginGiftData[i] = item;
        }
    }
}
