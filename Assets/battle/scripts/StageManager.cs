/*
 * Loads normal sections and stages, hard ("Big") stages and sections, and act stages from five
 * protodata resources through the bundle manager when constructed. It then serves them by position
 * or by section ID. Lookups treat the given ID as a position in load order. Normal and hard
 * lookups clamp IDs past the end to the last entry, while act lookups return null.
 */
using UnityEngine;
using System.Collections.Generic;
using m = m_client;

public class StageManager
{
    List<StageData>             m_StageData = new List<StageData>();
    List<SectionData>           m_SectionData = new List<SectionData>();

    //big stage data
    StageData[]                 m_BigStageData;
    List<SectionData>           m_BigSectionData = new List<SectionData>();

    //act stage data
    StageData[]                 m_ActStageDatas;

    /// <summary>
    /// Construction needs Globals.Instance.BundleManager to be ready, because every loader reads
    /// through it.
    /// </summary>
    public StageManager()
    {
        InitSectionData();
        InitStageData();
        InitBigStageData();
        InitBigSectionData();
        InitActStageData();
    }

    void InitSectionData()
    {
        TextAsset binAsset = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "SectionDataConfig.protodata");
        ProtoData<m.SectionDataConfig> stageDataInfo = new ProtoData<m.SectionDataConfig>(binAsset.bytes);
        for (int i=0; i<stageDataInfo.Count; ++i)
        {
            m.SectionDataConfig node = stageDataInfo[i];
            SectionData s = new SectionData();
            s.Parse(node);
            m_SectionData.Add(s);
        }
    }

    void InitStageData()
    {        
        TextAsset binAsset = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "StageDataConfig.protodata");
        ProtoData<m.StageDataConfig> stageDataInfo = new ProtoData<m.StageDataConfig>(binAsset.bytes);
        for (int i=0; i<stageDataInfo.Count; ++i)
        {
            m.StageDataConfig node = stageDataInfo[i];
            StageData s = new StageData();
            s.Parse(node);
            m_StageData.Add(s);
        }
    }

    void InitBigStageData()
    {
        var binAsset = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "hardStageConfig.protodata");
        ProtoData<m.hardStageConfig> stageDataInfo = new ProtoData<m.hardStageConfig>(binAsset.bytes);
        // Sized to the record count, so positions in the array match positions in the resource.
        m_BigStageData = new StageData[stageDataInfo.Count];

        for (int i = 0; i < stageDataInfo.Count; ++i)
        {
            m.hardStageConfig node = stageDataInfo[i];
            StageData s = new StageData();
            s.Parse(node);
            m_BigStageData[i] = s;
        }
    }

    void InitBigSectionData()
    {
        TextAsset binAsset = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "hardSectionDataConfig.protodata");
        ProtoData<m.hardSectionDataConfig> stageDataInfo = new ProtoData<m.hardSectionDataConfig>(binAsset.bytes);

        for (int i = 0; i < stageDataInfo.Count; ++i)
        {
            m.hardSectionDataConfig node = stageDataInfo[i];
            SectionData s = new SectionData();
            s.Parse(node);
            m_BigSectionData.Add(s);
        }
    }

    /// <summary>
    /// Returns matches in load order and stops at the first stage with a larger SectionID, which
    /// relies on the table being sorted by SectionID. Example: SectionIDs 1, 1, 2, 2, 3 queried
    /// with 2 return the two middle entries and stop at the 3; an unsorted table would miss later
    /// matches.
    /// </summary>
    public List<StageData> GetStageDataBySectionID(int sectionID)
    {
        List<StageData> ret = new List<StageData>();
        for (int i = 0, len = m_StageData.Count; i < len; ++i)
        {
            if (m_StageData[i].SectionID == sectionID)
            {
                ret.Add(m_StageData[i]);
            }
            
            if (m_StageData[i].SectionID > sectionID)
            {
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// An ID of -1 returns null with bEnd false. An ID past the end returns the last stage with
    /// bEnd true; for example, with 10 stages, ID 12 returns index 9.
    /// </summary>
    public StageData GetStageData(int stageid, out bool bEnd)
    {
        bEnd = false;
        if (stageid == -1) return null;

        if (stageid < m_StageData.Count)
        {
            return m_StageData[stageid];
        }
        else
        {
            bEnd = true;
            return m_StageData[m_StageData.Count - 1];
        }
    }

    /// <summary>
    /// IDs past the end return the last section, with no flag to signal it.
    /// </summary>
    public SectionData GetSectionData(int sectionid)
    {
        if (sectionid < m_SectionData.Count)
        {
            return m_SectionData[sectionid];
        }
        else
        {
            return m_SectionData[m_SectionData.Count - 1];
        }
    }

    /// <summary>
    /// Unlike GetStageData, any negative ID returns null here.
    /// </summary>
    public StageData GetBigStageData(int stageid, out bool bEnd)
    {
        bEnd = false;
        if (stageid < 0) return null;

        if (stageid < m_BigStageData.Length)
        {
            return m_BigStageData[stageid];
        }
        else
        {
            bEnd = true;
            return m_BigStageData[m_BigStageData.Length - 1];
        }
    }

    public SectionData GetBigSectionData(int sectionid)
    {
        if (sectionid < m_BigSectionData.Count)
        {
            return m_BigSectionData[sectionid];
        }
        else
        {
            return m_BigSectionData[m_BigSectionData.Count - 1];
        }
    }

    /// <summary>
    /// Uses the same early stop as GetStageDataBySectionID, so the hard table must also be sorted
    /// by SectionID.
    /// </summary>
    public List<StageData> GetBigStageDataBySectionID(int sectionID)
    {
        var ret = new List<StageData>();
        for (int i = 0, len = m_BigStageData.Length; i < len; ++i)
        {
            if (m_BigStageData[i].SectionID == sectionID)
            {
                ret.Add(m_BigStageData[i]);
            }

            if (m_BigStageData[i].SectionID > sectionID)
            {
                break;
            }
        }
        return ret;
    }

    void InitActStageData()
    {
        var binAsset = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "actStageConfig.protodata");
        var stageDataInfo = new ProtoData<m.actStageConfig>(binAsset.bytes);
        m_ActStageDatas = new StageData[stageDataInfo.Count];

        for (int i = 0; i < stageDataInfo.Count; ++i)
        {
            var node = stageDataInfo[i];
            var s = new StageData();
            s.Parse(node);
            m_ActStageDatas[i] = s;
        }
    }

    public StageData GetActStageData(int stageID)
    {
        // Act stages return null outside the table instead of clamping to the last entry.
        if (stageID < 0 || stageID >= m_ActStageDatas.Length)
            return null;

        return m_ActStageDatas[stageID];
    }
}
