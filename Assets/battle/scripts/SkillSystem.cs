/*
 * Starts skills for the Actor on the same GameObject. It looks up skill data in a SkillDataManager
 * found in the scene and passes the actor, target and arguments to it.
 */
using UnityEngine;

public class SkillSystem : MonoBehaviour {

    private Actor m_actor;
    public  SkillDataManager m_skillDataMgr;

    void Awake()
    {
        m_actor = this.gameObject.GetComponent<Actor>();
        // A single manager found anywhere in the scene, so every actor shares it.
        m_skillDataMgr = GameObject.FindObjectOfType(typeof(SkillDataManager)) as SkillDataManager;
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
    void Update()
    {
	}

    public void SkillStart(int skillID, Actor target, BattleArgs arg)
    {
        SkillDataBase skillData = m_skillDataMgr.GetSkillData(skillID);
        // The implicit bool test skips the start when the lookup yields no object.
        if (skillData)
        {
            // A critical hit puts the skill data with ID 10000 into the arguments before the skill
            // starts.
            if (arg.type == attackType.crit)
            {
                arg.skillDataArg = m_skillDataMgr.GetSkillData(10000);
            }
            skillData.StartSkill(skillID, m_actor, target, arg);
        }
    }

    public void SkillStart(int skillID, bool bBottom)
    {
        SkillDataBase skillData = m_skillDataMgr.GetSkillData(skillID);
        if (skillData)
        {
            skillData.StartSkill(skillID, m_actor, bBottom);
        }
    }
}
