/*
 * Skill data for a projectile that accelerates up to a capped speed, with
 * SkillRunner_LinearProjectile as its runner.
 */
using UnityEngine;

[AddComponentMenu("M/SkillDatabase/LinearProjectile")]
public class SkillDataBase_LinearProjectile : SkillDataBase
{
	
	public ParticleData[] m_projectileParticle;
	
	public ParticleData m_projectileHit;
	
	public AudioClip m_ProjectileClip;
	
	public AudioClip m_ProjectileHitClip;
	
	public float m_initVelocity;
	
	public float m_acceleration;
	
	public float m_maxVelocity;
	
	public override SkillRunner CreateRunner(GameObject obj)
	{
		return obj.AddComponent<SkillRunner_LinearProjectile>();
	}
	
	/// <summary>
	/// Adds acceleration × deltaTime and caps the result at m_maxVelocity. For example, 100 + 200 ×
	/// 0.05 = 110, which is held to 105 if that is the maximum. No lower bound is applied.
	/// </summary>
	public float CalcVelocity(float currentVel)
	{
		currentVel += this.m_acceleration * Time.deltaTime;
		if (currentVel > this.m_maxVelocity)
		{
			currentVel = this.m_maxVelocity;
		}
		return currentVel;
	}
}
