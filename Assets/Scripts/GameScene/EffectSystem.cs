/*
 * Spawns particle prefabs for the actor it sits on, tracks each spawned instance with a countdown,
 * and destroys it when the countdown runs out. The two Play methods instantiate and place the
 * prefab, then add a ParticleEffect record to m_particles. Update counts the records down and
 * destroys expired objects. It drops a record only on a later frame, once its object is gone.
 * ClearAllParticle stops emission on every tracked effect when a level loads, and OnDestroy
 * destroys any instances still alive when this component goes away.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class EffectSystem : MonoBehaviour
{
	/// <summary>
	/// Bookkeeping for one spawned particle instance: the data it came from, its components, and
	/// the seconds left before Update destroys it.
	/// </summary>
	public class ParticleEffect
	{
		public ParticleData m_data;
		
		public ParticleSystem m_particleSystem;
		
		public ParticleSystemRenderer m_renderer;
		
		public GameObject m_particleObject;
		
		public float m_timer;
		
		public ParticleEffect()
		{
		}
	}
	
	/// <summary>
	/// Holds a model effect's data, its spawned object and a countdown, in the same shape as
	/// ParticleEffect.
	/// </summary>
	public class ModelEffect
	{
		public ModelData m_data;
		
		public GameObject m_modelObject;
		
		public float m_timer;
		
		public ModelEffect()
		{
		}
	}
	
	private Actor m_actor = null;

	private readonly string[] StandardSocketNames = new string[]
	{
		"Fx-Feet",              //0
		"Fx-Mid",               //1
		"Fx-Top",               //2
		"Fx-Weapon",            //3
		"Fx-LHand",             //4
		"Fx-RHand"              //5
	};

	/// <summary>
	/// Every effect spawned by the Play methods. Entries leave only in Update, after their object
	/// has been destroyed.
	/// </summary>
	private HashSet<EffectSystem.ParticleEffect> m_particles = new HashSet<EffectSystem.ParticleEffect>();
	
	private void OnLevelWasLoaded(int level)
	{
		// Unity calls this after a new level loads, so effects still tracked from the previous
		// scene are cleared and stop emitting.
		this.ClearAllParticle();
	}
	
	public void ClearParticles()
	{
		// Turns off emission on every ParticleSystem under this object. Particles already alive
		// are left to finish.
		ParticleSystem[] componentsInChildren = base.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].particleEmitter.emit = false;
		}
	}
	
	public void ClearAllParticle()
	{
		foreach (EffectSystem.ParticleEffect current in this.m_particles)
		{
			// With the timer at 0, the next Update subtracts deltaTime, the timer drops below zero
			// and the object is destroyed, so cleared effects do not linger.
			current.m_timer = 0f;
			if (current.m_particleSystem)
			{
				current.m_particleSystem.particleEmitter.ClearParticles();
				current.m_particleSystem.particleEmitter.emit = false;
				// Children of the instance can emit on their own, so each one is switched off too.
				ParticleSystem[] componentsInChildren = current.m_particleObject.GetComponentsInChildren<ParticleSystem>();
				ParticleSystem[] array = componentsInChildren;
				for (int i = 0; i < array.Length; i++)
				{
					ParticleSystem particleSystem = array[i];
					particleSystem.particleEmitter.emit = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Variant with a fixed 2-second life and no ParticleData. With bFixed the instance is parented
	/// to the "Sprite" child, so pos and rot are local to it.
	/// </summary>
	public EffectSystem.ParticleEffect PlayParticleEffect_Test(GameObject particle, Vector3 pos, Quaternion rot, bool bFixed = false)
	{
		if (particle == null)
		{
			return null;
		}
		EffectSystem.ParticleEffect particleEffect = new EffectSystem.ParticleEffect();
		particleEffect.m_particleObject = (UnityEngine.Object.Instantiate(particle) as GameObject);
		particleEffect.m_particleSystem = particle.GetComponent<ParticleSystem>();
		particleEffect.m_renderer = particle.GetComponent<ParticleSystemRenderer>();
		particleEffect.m_timer = 2f;
		if (bFixed)
		{
			particleEffect.m_particleObject.transform.parent = base.transform.FindChild("Sprite").transform;
			particleEffect.m_particleObject.transform.localPosition = pos;
			particleEffect.m_particleObject.transform.localRotation = rot;
		}
		else
		{
			particleEffect.m_particleObject.transform.position = pos;
			particleEffect.m_particleObject.transform.localRotation = rot;
		}
		this.m_particles.Add(particleEffect);
		return particleEffect;
	}
	
	/// <summary>
	/// Spawns pd.particle and returns its record, or null when no prefab is set. With bFixed or
	/// pd.attach, pos and rot are used as world values. Otherwise pos is an offset from this
	/// object: pos (0,-30,-10) on an actor at (100,200,0) lands at (100,170,-10).
	/// </summary>
	public EffectSystem.ParticleEffect PlayParticleEffect(ParticleData pd, Vector3 pos, Quaternion rot, bool bFixed = false)
	{
		if (!pd.particle)
		{
			return null;
		}
		EffectSystem.ParticleEffect particleEffect = new EffectSystem.ParticleEffect();
		particleEffect.m_data = pd;
		particleEffect.m_particleObject = (UnityEngine.Object.Instantiate(pd.particle) as GameObject);
		particleEffect.m_particleSystem = particleEffect.m_particleObject.GetComponent<ParticleSystem>();
		particleEffect.m_renderer = particleEffect.m_particleObject.GetComponent<ParticleSystemRenderer>();
		// A duration of zero or less falls back to 3 seconds, so duration 0 gives 3 and duration
		// 1.5 gives 1.5.
		particleEffect.m_timer = ((pd.duration <= 0f) ? 3f : pd.duration);
		if (!bFixed)
		{
			if (particleEffect.m_data.attach)
			{
				particleEffect.m_particleObject.transform.position = pos;
				particleEffect.m_particleObject.transform.rotation = rot;
			}
			else
			{
				particleEffect.m_particleObject.transform.position = pos + base.transform.position;
				// The requested rotation is combined with this object's rotation, so the effect
				// turns with the actor.
				particleEffect.m_particleObject.transform.rotation = rot * base.transform.rotation;
			}
		}
		else
		{
			particleEffect.m_particleObject.transform.position = pos;
			particleEffect.m_particleObject.transform.rotation = rot;
		}
		this.m_particles.Add(particleEffect);
		return particleEffect;
	}
	
	private void Awake()
	{
		this.m_actor = base.GetComponent<Actor>();
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
		// Removal goes through a separate list because a HashSet cannot be changed while it is
		// being enumerated.
		List<EffectSystem.ParticleEffect> list = new List<EffectSystem.ParticleEffect>();
		foreach (EffectSystem.ParticleEffect current in this.m_particles)
		{
			// A destroyed Unity object compares equal to null, so a record whose object was
			// destroyed on an earlier frame, here or elsewhere, is dropped.
			if (current.m_particleObject == null)
			{
				list.Add(current);
			}
			else if (current.m_particleSystem)
			{
                current.m_timer -= Time.deltaTime;
				if (current.m_timer < 0f)
				{
					// Destroy takes effect at the end of the frame. The record stays in the set
					// until the null check above catches it on a later frame.
					UnityEngine.Object.Destroy(current.m_particleObject);
				}
			}
		}
		foreach (EffectSystem.ParticleEffect current2 in list)
		{
			this.m_particles.Remove(current2);
		}
	}
	
	public void OnDestroy()
	{
		// Only the spawned instances are destroyed; the records go away with this component.
		foreach (EffectSystem.ParticleEffect current in this.m_particles)
		{
			if (current.m_particleObject != null)
			{
				UnityEngine.Object.Destroy(current.m_particleObject);
			}
		}
	}
}
