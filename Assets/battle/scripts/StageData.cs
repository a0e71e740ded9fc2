/*
 * Holds section and stage descriptions copied from config records. Both classes offer one Parse
 * overload per record type, so normal, hard and act stages share one shape for StageManager.
 */
using UnityEngine;
using m = m_client;


public class SectionData
{
    public int                  SectionID;
    public string               SectionName;
    public string               SectionIcon;
    public string               SectionDesc;

    public void Parse(m.SectionDataConfig info)
    {
        SectionID = info.sectionID;
        // Joined with one space, so Name1 "A" and Name2 "B" become "A B".
        SectionName = info.Name1 + " " + info.Name2;
        SectionIcon = info.SectionIcon;
        SectionDesc = info.SectionDesc;
    }

    /// <summary>
    /// The hard-section overload sets no description, so SectionDesc stays null.
    /// </summary>
    public void Parse(m.hardSectionDataConfig info)
    {
        SectionID = info.sectionID;
        SectionName = info.Name1 + " " + info.Name2;
        SectionIcon = info.SectionIcon;
    }
}

public class StageData {
    public int                  SectionID;
    public int                  StageID;
    public string               StageName;
    public string               StageIcon;
    public int                  needEnergy;
    public int                  levelLimit;
    public string               sceneID;

    /// <summary>
    /// Filled only by the hardStageConfig overload; it stays 0 for normal and act stages.
    /// </summary>
    public int preStageID;

    public void Parse(m.StageDataConfig info)
    {
        SectionID = info.SectionID;
        StageID = info.StageID;
        StageName = info.StageName;
        StageIcon = info.StageIcon;
        needEnergy = info.NeedEnergy;
        levelLimit = info.levelLimit;
        sceneID = info.sceneId;
    }

    public void Parse(m.hardStageConfig info)
    {
        SectionID = info.SectionID;
        StageID = info.StageID;
        StageName = info.StageName;
        StageIcon = info.StageIcon;
        needEnergy = info.NeedEnergy;
        levelLimit = info.levelLimit;
        preStageID = info.preStageID;
        sceneID = info.sceneId;
    }

    public void Parse(m.actStageConfig info)
    {
        SectionID = info.SectionID;
        StageID = info.StageID;
        StageName = info.StageName;
        StageIcon = info.StageIcon;
        needEnergy = info.NeedEnergy;
        levelLimit = info.levelLimit;
        sceneID = info.sceneId;
    }
}
