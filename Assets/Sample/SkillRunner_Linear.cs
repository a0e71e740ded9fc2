/// <summary>
/// 这个脚本纯粹是为了方便测试用的，客户端实现时候不需要这么做。
/// </summary>
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Test-only runner: after three seconds, it launches one particle from source toward target along
/// a three-point path, and plays particleEnd on arrival.
/// </summary>
public class SkillRunner_Linear : MonoBehaviour
{
	private class ProjectileInfo
	{
		public EffectSystem.ParticleEffect m_effect;
		public GameObject m_target;
		public float m_velocity;
		public Vector3 bias;
		public Vector3 start, end;
		public Vector3[] path;
		public float time;
		public float t;
	}
	
	public GameObject source;
	public GameObject target;
	public GameObject particleObject;
	public GameObject particleEnd;
	List<ProjectileInfo> m_projectile = new List<ProjectileInfo>();
	
	void Start ()
	{
		StartCoroutine(DoStart());
	}
	
	IEnumerator DoStart()
	{
		yield return new WaitForSeconds(3);
		
		ProjectileInfo pi = new ProjectileInfo();

		if(source.GetComponent<Actor>())
		{
			// The effect offset and both path endpoints are shifted by -10 on z. bias is left at
			// zero, so the middle point sits on the straight line and the path is linear.
			pi.m_effect = source.GetComponent<Actor>().m_effectSystem.PlayParticleEffect_Test(particleObject, new Vector3(0,0,-10.0f), Quaternion.identity);
			pi.m_target = target;
			pi.start = source.transform.position + new Vector3(0,0,-10.0f);
			pi.end = pi.m_target.transform.position + new Vector3(0,0,-10.0f);
			pi.path = new Vector3[]{pi.start,
				(pi.start + pi.end)/2.0f + pi.bias,
				pi.end
			};
			// With time set to 1.0, t reaches 1 after about one second of frames.
			pi.time = 1.0f;
			
			m_projectile.Add(pi);
		}
	}
	
	void Update ()
	{
		List<ProjectileInfo> deathList = new List<ProjectileInfo>();
		foreach(ProjectileInfo info in m_projectile)
		{
			if(info.m_target == null || info.m_effect == null || info.m_effect.m_particleObject == null)
			{
				deathList.Add(info);
				continue;
			}
			
			Transform trans = info.m_effect.m_particleObject.transform;
			info.m_velocity = 1000;
				
			Vector3 newPos = info.m_target.transform.position;
			
			info.t += Time.deltaTime/info.time;
			// Once t passes 1, the projectile is queued for removal, but PutOnPath below still
			// runs once more for this frame.
			if(info.t > 1.0f)
			{
				if(particleEnd!=null)
				{
					info.m_target.GetComponent<Actor>().m_effectSystem.PlayParticleEffect_Test(particleEnd, new Vector3(0,0,-10.0f), Quaternion.identity, true);
				}
				
				info.m_effect.m_timer = 0.0f;
				deathList.Add(info);		
			}
			
			iTween.PutOnPath(trans.gameObject,info.path,info.t);
		}
		
		// Removal waits until after the loop because changing m_projectile inside its own foreach
		// would throw InvalidOperationException.
		foreach(ProjectileInfo info in deathList)
		{
			m_projectile.Remove(info);
		}
	}
}
