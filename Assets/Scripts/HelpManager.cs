/*
 * Loads the strategy/help entries into an array in asset order and returns them by position.
 */
using UnityEngine;
using m = m_client;

public class HelpData
{
    public int m_id;            // ID
    public string m_icon;       // icon
    public string m_title;      // 标题
    public string m_content;    // 内容

    public void SetData(m.StrategyConfig info)
    {
        m_id = info.id;
        m_icon    = info.icon;
        m_title  = info.title;
        m_content    = info.content;
    }
}

public class HelpManager
{
    public HelpData[] m_HelpDatas = null;

    public HelpManager()
    {
        TextAsset data = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "StrategyConfig.protodata");
        ProtoData<m.StrategyConfig> vipGiftConfig = new ProtoData<m.StrategyConfig>(data.bytes);
        // The array has one slot per config entry.
        m_HelpDatas = new HelpData[vipGiftConfig.Count];
        for (int i = 0; i < vipGiftConfig.Count; ++i)
        {
            m.StrategyConfig info = vipGiftConfig[i];
            HelpData item = new HelpData();
            item.SetData(info);
            m_HelpDatas[i] = item;
        }
    }

    public HelpData GetHelpData(int index)
    {
        // An index at or past the end of the array returns null.
        if (index < m_HelpDatas.Length)
        {
            return m_HelpDatas[index];
        }
        return null;
    }
}
