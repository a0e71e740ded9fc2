/*
 * Plays the object's animation clip once and holds its last frame. Just before the end it spawns
 * nextParticle once as a sibling, enlarges this emitter's particles and fires
 * nextParticalCallback. When the clip completes, the object destroys itself half a second later.
 */
using System;
using UnityEngine;

public class ParticleAnimEnd : MonoBehaviour
{
	
	public delegate void NextParticalCallback();
	
	private string animName;
	
	public float time;
	
	public UnityEngine.Object nextParticle;
	
	private GameObject nextClone;
	
	public ParticleAnimEnd.NextParticalCallback nextParticalCallback;
	
	private void Start()
	{
		base.animation.clip.wrapMode = WrapMode.ClampForever;
		this.animName = base.animation.clip.name;
		base.animation.Play();
	}
	
	private void Update()
	{
		this.time = base.animation[this.animName].normalizedTime;
		// The 0.02-second margin fires the handoff just before the clip ends, and the nextClone
		// check makes it happen only once.
		if (base.animation[this.animName].time >= base.animation[this.animName].length - 0.02f && this.nextParticle != null && this.nextClone == null)
		{
			this.nextClone = (GameObject)UnityEngine.Object.Instantiate(this.nextParticle, base.transform.position, Quaternion.identity);
			this.nextClone.transform.parent = base.transform.parent;
			base.particleEmitter.minSize = 10f;
			base.particleEmitter.maxSize = 15f;
			if (this.nextParticalCallback != null)
			{
				this.nextParticalCallback();
			}
		}
		if (base.animation[this.animName].normalizedTime >= 1f)
		{
			UnityEngine.Object.Destroy(base.gameObject, 0.5f);
		}
	}
}
