/*
 * Caches skill data by ID. On the first request for an ID it loads the skill's prefab from the
 * "Skill" bundle group and keeps its SkillDataBase component.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillDataManager : MonoBehaviour {
    /// <summary>
    /// Created in Start, so GetSkillData cannot be used before Start has run.
    /// </summary>
    public Dictionary<int, SkillDataBase> m_SkillDict;

    // Use this for initialization
    void Start () {
        this.m_SkillDict = new Dictionary<int, SkillDataBase>();
	}

    // Update is called once per frame
    void Update () {
	}

    public SkillDataBase GetSkillData(int skillID)
    {
        SkillDataBase skillData = null;
        if (!this.m_SkillDict.TryGetValue(skillID, out skillData))
        {
            string resourceName = string.Format("{0:0000}_SkillPrefab", skillID);
            if(skillID >= 10000)
                resourceName = string.Format("{0:00000}_SkillPrefab", skillID);
            GameObject skillObj = null;

            // The resource is looked up by the plain ID string, so ID 42 asks for "42".
            skillObj = Globals.Instance.BundleManager.LoadResource("Skill", skillID.ToString()) as GameObject;
            if (skillObj == null)
            {
                Utility.DebugLogError("Skill resource[" + skillID + "] not exist.", this);
                return null;
            }
            skillData = skillObj.GetComponent<SkillDataBase>();
            // A prefab without SkillDataBase yields null and is not cached, so the prefab is
            // loaded again on each request.
            if (skillData)
            {
                this.m_SkillDict.Add(skillID, skillData);
            }
        }

        return skillData;
    }
}
