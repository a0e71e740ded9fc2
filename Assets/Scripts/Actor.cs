/*
 * Base component for a battle character. It caches its sibling effect, skill, property and
 * animation components, starts skills as child objects, and relays queued notifications to
 * observers. Callers queue a notification with SetNotifyInfo. LateUpdate then sends each pending
 * entry through Notify, which refreshes the first registered observer of the matching type, and
 * empties the queue. Skills run under a "RunningSkills" child that is created on demand:
 * StartSkill adds one child holding a SkillRunner, and FindRunningSkill searches those children by
 * id.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(SkillSystem))]
[RequireComponent(typeof(PropertyManager))] 
public class Actor : MonoBehaviour, IObservable
{
    public EffectSystem m_effectSystem;
    public SkillSystem m_SkillSystem;
    public PropertyManager m_property;
    public MyAnimController m_animController;

    /// <summary>
    /// A queued notification. mNotify marks it as pending, and reset clears it so that LateUpdate
    /// removes it in the same pass.
    /// </summary>
    public class NotifyInfo
    {
        public bool mNotify = false;
        public ObserverType type = ObserverType.OT_None;
        public int mEvent    = 0;

        public void reset()
        {
            mNotify = false;
            type    = ObserverType.OT_None;
            mEvent  = 0;
        }
    }

    // 观察者
    private List<IObserver> m_Container = new List<IObserver>();

    // 通知信息
    public List<NotifyInfo> mNotifyInfo = new List<NotifyInfo>();

    public void Register(IObserver obj)
    {
        // Duplicates are ignored, so an observer is registered at most once.
        if (!m_Container.Contains(obj))
            m_Container.Add(obj);
    }

    public void Unregister(IObserver obj)
    {
        if (m_Container.Contains(obj))
            m_Container.Remove(obj);
    }

    public virtual void Notify(int refreshEvent, ObserverType type)
    {
        // Entries that are null, or whose Equals reports null as a destroyed Unity object does,
        // are skipped. Only the first live observer whose GetType() equals type is refreshed; the
        // break stops the search, so later observers of the same type get nothing.
        foreach (var ob in m_Container)
        {
            if (ob == null || ob.Equals(null))
            { } 
            else
            {
                if (ob.GetType() == type)
                {
                    ob.Refresh(this, refreshEvent);
                    break;
                }
            }
        }
    }

    public void SetNotifyInfo(bool bNoti, ObserverType t, int eve)
    {
        // If an identical entry (same flag, type and event) is already queued, the call does
        // nothing, so repeated requests before the next LateUpdate send only one notification.
        foreach (var info in mNotifyInfo)
        {
            if(info.mNotify == bNoti && info.type == t && info.mEvent == eve)
                return;
        }

        NotifyInfo objInfo = new NotifyInfo();
        objInfo.mNotify = bNoti;
        objInfo.type = t;
        objInfo.mEvent = eve;
        mNotifyInfo.Add(objInfo);
    }

	// Use this for initialization
	void Awake() 
    {
        // These components are cached once here. EffectSystem and MyAnimController are not
        // required components, so these fields can be null if the object lacks them.
        m_effectSystem = GetComponent<EffectSystem>();
        m_SkillSystem = GetComponent<SkillSystem>();
        m_property = GetComponent<PropertyManager>();
        m_animController = GetComponent<MyAnimController>();
	}

    void Start()
    {
        // Start needs m_animController, so the object must carry a MyAnimController.
        m_animController.InitAnim();
    }

    // used for stage battle
    public void Init()
    {
        // Runs the same animation setup as Start, so callers can trigger it directly.
        m_animController.InitAnim();
    }

    void LateUpdate()
    {
        // This pass sends every pending entry and resets it. After that, no entry has its flag
        // set, so the two passes below remove every entry and the list is empty when LateUpdate
        // ends. An entry queued with bNoti false is therefore dropped without being sent.
        foreach (var info in mNotifyInfo)
        {
            if (info.mNotify)
            {
                Notify(info.mEvent, info.type);
                info.reset();
            }
        }

        // Entries are collected first and removed afterwards, because removing from mNotifyInfo
        // inside its own foreach would break the enumerator.
        List<NotifyInfo> removeList = new List<NotifyInfo>();
        foreach (var info in mNotifyInfo)
        {
            if (!info.mNotify)
            {
                removeList.Add(info);
            }
        }
        foreach (var info in removeList)
        {
            if (!info.mNotify)
            {
                mNotifyInfo.Remove(info);
            }
        }
    }

	// Update is called once per frame
	void Update() 
    {

	}

    /// <summary>
    /// Depth-first search. Transform.Find checks the direct children first; the method then
    /// recurses into each child in order and returns the first match, or null if nothing matches.
    /// </summary>
    public static GameObject FindChildInObject(GameObject parent, string name)
    {
        Transform t = parent.transform.Find(name);
        if (t != null)
        {
            return t.gameObject;
        }

        for (int i = 0; i < parent.transform.childCount; ++i)
        {
            GameObject child = FindChildInObject(parent.transform.GetChild(i).gameObject, name);
            if (child != null)
            {
                return child;
            }
        }

        return null;
    }

    public GameObject FindChild(string name)
    {
        return FindChildInObject(gameObject, name);
    }

	// use battleargs notice animation on trigger frame
	// use target skill set display by battleargs
	public void StartSkill(int id, SkillDataBase data, Actor target, BattleArgs arg)
    {
        // The holder is created on first use and parented under this actor, so later StartSkill
        // and FindRunningSkill calls reuse it.
        GameObject runningSkills = FindChild("RunningSkills");
        if (!runningSkills)
        {
            runningSkills = new GameObject("RunningSkills");
            runningSkills.isStatic = true;
            runningSkills.transform.parent = transform;
        }
        GameObject skillObj = new GameObject(data.gameObject.name);
        skillObj.isStatic = true;
        skillObj.transform.parent = runningSkills.transform;
        // The runner receives its data, owner, target, id and battle args right after it is
        // created.
        SkillRunner runner = data.CreateRunner(skillObj);
        runner.m_data   = data;
		runner.m_actor  = this;
        runner.m_target = target;
        runner.m_id     = id;
		runner.m_BattleArgs = arg;
    }

    // 只针对拉取战队信息的时候进行主动喊话的技能释放
    public void StartSkill(int id, SkillDataBase data, bool bBottom)
    {
        GameObject runningSkills = FindChild("RunningSkills");
        if (!runningSkills)
        {
            runningSkills = new GameObject("RunningSkills");
            runningSkills.isStatic = true;
            runningSkills.transform.parent = transform;
        }
        GameObject skillObj = new GameObject(data.gameObject.name);
        skillObj.isStatic = true;
        skillObj.transform.parent = runningSkills.transform;
        SkillRunner runner = data.CreateRunner(skillObj);
        runner.m_data = data;
        runner.m_actor = this;
        // This variant has no target and no battle args; it calls NotifyStartSkill with bBottom
        // instead.
        runner.m_target = null;
        runner.m_id = id;
        
        runner.NotifyStartSkill(bBottom);
    }

	public SkillRunner FindRunningSkill(int id)
	{
        GameObject runningSkills = FindChild("RunningSkills");
        if (!runningSkills)
            return null;
        // Returns the first child whose runner has this id. Every child under the holder is
        // expected to carry a SkillRunner, because the m_id read uses the result without a check.
        for (int i = 0; i < runningSkills.transform.childCount; ++i )
		{
            SkillRunner runner = runningSkills.transform.GetChild(i).GetComponent<SkillRunner>();
			if (runner.m_id == id)
			{
				return runner;
			}
		}
		return null;
	}
}
