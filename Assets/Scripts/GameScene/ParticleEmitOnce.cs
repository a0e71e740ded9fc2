/*
 * On Start, emits one particle biasY above the object with its animator removed, then zeroes the
 * object's position and rotation.
 */
using System;
using UnityEngine;

public class ParticleEmitOnce : MonoBehaviour
{
	
	public float biasY;
	
	public void EmitOnce()
	{
		UnityEngine.Object.Destroy(base.GetComponent<ParticleAnimator>());
		base.particleEmitter.emit = false;
		base.particleEmitter.useWorldSpace = false;
		base.particleEmitter.Emit(1);
		Particle[] particles = base.particleEmitter.particles;
		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].position = base.transform.position + new Vector3(0f, this.biasY, 0f);
		}
		base.particleEmitter.particles = particles;
		// Particles are in local space, so moving the object to the origin with no rotation lines
		// the written position up with the world point it was computed from.
		base.transform.position = Vector3.zero;
		base.transform.eulerAngles = Vector3.zero;
	}
	
	private void Start()
	{
		this.EmitOnce();
	}
}
