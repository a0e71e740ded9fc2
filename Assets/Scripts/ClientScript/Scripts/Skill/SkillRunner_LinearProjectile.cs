/*
 * Spawns projectile particles at the times listed in the skill data and flies each along a
 * three-point iTween path from the caster to the target. On arrival it plays the hit sound, hit
 * particle and Hurt animation, and updates the popup number and blood bar. Each Update lets the
 * base class advance m_timer, moves the projectiles already in flight, then spawns entries whose
 * time fell inside this frame's timer step. SkillEnd holds until every listed entry has been
 * counted, nothing is in flight and the base also reports the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillRunner_LinearProjectile : SkillRunner
{
	/// <summary>
	/// t is flight progress from 0; it grows by deltaTime/time each frame, and time is the path
	/// length divided by the initial velocity.
	/// </summary>
	private class ProjectileInfo
	{
		public EffectSystem.ParticleEffect m_effect;
		public Actor m_target;
		public float m_velocity;
		public Vector3 bias;
		public Vector3 start, end;
		public Vector3[] path;
		public float time;
		public float t;
	}

	int m_projectileCount = 0;
	List<ProjectileInfo> m_projectile = new List<ProjectileInfo>();

	protected override void Start ()
	{
		base.Start ();
		m_projectileCount = 0;
	}
	
	protected override void Update ()
	{
		SkillDataBase_LinearProjectile data = m_data as SkillDataBase_LinearProjectile;
		
		// With no target, Update returns before base.Update, so the skill timer does not advance
		// either.
		if(m_target == null) {
			return;
		}
		
		// The timer is captured before base.Update so that (oldTimer, m_timer) covers exactly this
		// frame's advance, with strict bounds on both sides.
		float oldTimer = m_timer;
		
		base.Update ();
		
		List<ProjectileInfo> deathList = new List<ProjectileInfo>();
		foreach(ProjectileInfo info in m_projectile)
		{
			if(info.m_target == null || info.m_effect == null || info.m_effect.m_particleObject == null)
			{
				deathList.Add(info);
				if(info.m_effect!=null)
					info.m_effect.m_timer = 0.0f;
				continue;
			}
			
			Transform trans = info.m_effect.m_particleObject.transform;

			info.m_velocity = data.CalcVelocity(info.m_velocity);
			
			// Example: a path length of 600 and an m_initVelocity of 300 give time 2, so t grows
			// by deltaTime/2 and passes 1 after about two seconds.
			info.t += Time.deltaTime/info.time;
			if(info.t > 1.0f)
			{
				//play sound
				if(data.m_ProjectileHitClip!=null)
				{
					Globals.Instance.SoundManager.PlayAudioClip(data.m_ProjectileHitClip);
				}
					
				EffectSystem.ParticleEffect pe = null;
				if(data.m_projectileHit!=null)
				{
					pe = info.m_target.m_effectSystem.PlayParticleEffect(data.m_projectileHit, new Vector3(0,0,-10.0f), Quaternion.identity);
				}
					
				info.m_target.m_animController.PlayAnim("Hurt",WrapMode.Once);
					
						//popup number incolor being hit
				if(m_BattleArgs.type == 2)
					{
						Globals.Instance.PopupNumberManager.NotifyMissing(info.m_target.gameObject);
					}
					else
					{
						Globals.Instance.PopupNumberManager.AddElement(info.m_target.gameObject, m_BattleArgs.changeHp,
							(m_BattleArgs.type == 1)?true:false); 		
					}
					
					
					//Hit particle.
					if(m_BattleArgs.type == 3)
					{
						SkillDataBase hitSkillData=m_BattleArgs.skillDataArg;
						if(hitSkillData != null && hitSkillData.m_HitParticle.Length > 0)
						{
							info.m_target.m_effectSystem.PlayParticleEffect(hitSkillData.m_HitParticle[0], new Vector3(0,0,-10.0f), Quaternion.identity);
						}
							
					}

				Globals.Instance.GUIListener.battleSceneUI.SetBloodbar(m_BattleArgs.slot,m_BattleArgs.hp, m_BattleArgs.reward);
				// If the hit effect has a particle system, the finish flag is left to
				// DoSkillFinish after its duration; otherwise it is set at once.
				if(pe!=null && pe.m_particleSystem != null) {
					StartCoroutine(DoSkillFinish(data.m_projectileHit.duration));
				} else {
					Globals.Instance.BattleManager.m_bSkillFinish = true;
				}
					
				info.m_effect.m_timer = 0.0f;
				deathList.Add(info);		
			}

			iTween.PutOnPath(trans.gameObject,info.path,info.t);
			
			// The projectile looks at a point slightly further along the path, so it faces its
			// direction of travel.
			Vector3 look = iTween.PointOnPath(info.path,info.t + 0.01f);
			iTween.LookUpdate(trans.gameObject,look,0.1f);
		}
		
		foreach(ProjectileInfo info in deathList)
		{
			m_projectile.Remove(info);
		}
		
		foreach(ParticleData pd in data.m_projectileParticle)
		{
			// Entries without a particle still count toward m_projectileCount, so SkillEnd can be
			// reached, but they spawn nothing.
			if(!pd.particle)
			{
				if(pd.time > oldTimer && pd.time < m_timer)
					m_projectileCount ++;
				continue;
			}
			
			if(pd.time > oldTimer && pd.time < m_timer)
			{
				ProjectileInfo info = new ProjectileInfo();
				
				info.m_effect = m_actor.m_effectSystem.PlayParticleEffect(pd, new Vector3(0,0,-10.0f), Quaternion.identity);
				
				info.m_target = m_target;
				info.bias = pd.bias;
				
				info.start = info.m_effect.m_particleObject.transform.position;
				// The end point is the target's position at spawn time, so the path does not
				// follow a target that moves later.
				info.end = info.m_target.transform.position;
				
				info.path = new Vector3[]{info.start,
					(info.start + info.end)/2.0f + info.bias,
					info.end
				};

				Utility.DebugLog("!!!!!!!!!!Length:"+iTween.PathLength(info.path),this);
				
				info.time = iTween.PathLength(info.path)/data.m_initVelocity;
							
				
				m_projectile.Add(info);
				m_projectileCount ++;
				
				//play sound
				if(data.m_ProjectileClip!=null)
				{
					Globals.Instance.SoundManager.PlayAudioClip(data.m_ProjectileClip);
				}
			}
		}
	}
	public void OnDestroy()
	{
		Globals.Instance.BattleManager.m_bSkillFinish = true;	
	}
	protected override bool SkillEnd
	{
		get
		{
			SkillDataBase_LinearProjectile data = m_data as SkillDataBase_LinearProjectile;
			// The skill ends only when every particle entry has been counted, no projectile is
			// left in flight and the base condition holds.
			return m_projectileCount >= data.m_projectileParticle.Length && m_projectile.Count == 0 && base.SkillEnd;
		}
	}
}
