/*
 * Holds back emission for delayTime seconds, then turns emission on and destroys the object after
 * the emitter's maximum particle lifetime. Without an emitter it just destroys the object.
 */
using System;
using UnityEngine;

public class ParticleDelay : MonoBehaviour
{
	
	public float delayTime;
	
	private float t;
	
	private void Awake()
	{
		if (this.delayTime > 0f && base.particleEmitter)
		{
			base.particleEmitter.emit = false;
		}
	}
	
	private void Update()
	{
		// A negative delayTime skips all of this.
		if (this.delayTime >= 0f)
		{
			if (this.t < this.delayTime)
			{
				this.t += Time.deltaTime;
			}
			else if (base.particleEmitter)
			{
				base.particleEmitter.emit = true;
				UnityEngine.Object.Destroy(base.gameObject, base.particleEmitter.maxEnergy);
			}
			else
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}
}
