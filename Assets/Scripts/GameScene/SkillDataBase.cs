/*
 * Serializable data describing a skill: its action name, sounds, action and hit particles, model
 * and soul effects, and per-hit lists of which hit particles to play. SkillDataBase is the
 * component that holds this data. CreateRunner attaches the runner that plays it, and StartSkill
 * hands it to the caster Actor.
 */
using System;
using UnityEngine;

[Serializable]
public class SoulParticleData
{
	public GameObject particle;
	
	public Transform emitTrans;
	
	public Transform target;
	
	public bool start = true;
}

[Serializable]
public class ParticleData
{
	public GameObject particle;
	
	public float time;
	
	public float duration;
	
	public bool attach;
	
	public Vector3 bias;
	
	public MassSkillType skillType;
}

[Serializable]
public class ModelData
{
	public GameObject model;
	
	public float time;
	
	public float duration;
	
	public bool attach;
	
	public bool tremble;
	
	public float scope;
	
	public float interval;
	
	public float lastTime;
	
    public string socketName = string.Empty;
}

[Serializable]
public class ActionData
{
	public int randNum;
	
	public string actionName = string.Empty;
}

[Serializable]
public class HitInfo
{
	/// <summary>
	/// Indices into SkillDataBase.m_HitParticle. SkillRunner plays every particle listed for the
	/// hit point it is given.
	/// </summary>
	public int[] m_hitEffects;
}

[AddComponentMenu("M/SkillDatabase/SkillDataBase")]
public class SkillDataBase : MonoBehaviour
{
	public ActionData m_Action;
	
	public AudioClip start_Clip;
	
	public AudioClip end_Clip;
	
	public ParticleData[] m_ActionParticle = new ParticleData[0];
	
	public ParticleData[] m_HitParticle = new ParticleData[0];
	
	public ModelData[] m_ModelEffect = new ModelData[0];
	
	public SoulParticleData[] m_SoulEffect = new SoulParticleData[0];
	
	public HitInfo[] m_hitInfo = new HitInfo[0];
	
	/// <summary>
	/// Subclasses override this to attach their own runner type to obj.
	/// </summary>
	public virtual SkillRunner CreateRunner(GameObject obj)
	{
		return obj.AddComponent<SkillRunner>();
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	public void StartSkill(int id, Actor caster, Actor target, BattleArgs arg)
	{
		caster.StartSkill(id, this, target, arg);
	}
	
	public void StartSkill(int id, Actor caster, bool bBottom)
	{
		caster.StartSkill(id, this, bBottom);
	}
}
