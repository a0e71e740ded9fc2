/*
 * The same one-shot rectangle-outline burst as RectParticle, except that lifetimes fall between
 * 0.1 and 0.5 seconds and sizes between fixed bounds of 10 and 25 instead of configurable fields.
 */
using System;
using UnityEngine;

public class RectParticle_Box : MonoBehaviour

{
	
	public float recH = 100f;
	
	public float recV = 50f;
	
	public int emitNum = 50;
	
	public float delay = 1.5f;
	
	public Vector2 bias;
	
	private ParticleEmitter emitter;
	
	private float t;
	
	private float interval;
	
	private Transform myTransform;
	
	private Particle[] particles;
	
	private int A;
	
	private int B;
	
	private int C;
	
	private void Awake()
	{
		this.myTransform = base.transform;
	}
	
	private void Start()
	{
		this.emitter = base.particleEmitter;
		this.emitter.emit = false;
		// Perimeter over count: the defaults give 300 / 50 = 6 units between particles.
		this.interval = (this.recH + this.recV) * 2f / (float)this.emitNum;
		this.emitter.Emit(this.emitNum);
		this.particles = this.emitter.particles;
		// Default boundaries: A = 8, B = floor(8 + 16.67) = 24 and C = 32. Indices 0–7 go on the
		// left edge, 8–23 on the top, 24–31 on the right and 32–49 on the bottom.
		this.A = Mathf.FloorToInt(this.recV / this.interval);
		this.B = Mathf.FloorToInt((float)this.A + this.recH / this.interval);
		this.C = this.A + this.B;
		for (int i = 0; i < this.emitNum; i++)
		{
			if (i >= 0 && i < this.A)
			{
				// Each edge starts at a corner and steps by interval, so the outline is traced
				// clockwise from the bottom-left corner.
				this.particles[i].position = this.myTransform.position + new Vector3(-this.recH / 2f, -this.recV / 2f + (float)i * this.interval, 0f) + new Vector3(this.bias.x, this.bias.y, 0f);
			}
			else if (i >= this.A && i < this.B)
			{
				this.particles[i].position = this.myTransform.position + new Vector3(-this.recH / 2f + (float)(i - this.A) * this.interval, this.recV / 2f, 0f) + new Vector3(this.bias.x, this.bias.y, 0f);
			}
			else if (i >= this.B && i < this.C)
			{
				this.particles[i].position = this.myTransform.position + new Vector3(this.recH / 2f, this.recV / 2f - (float)(i - this.B) * this.interval, 0f) + new Vector3(this.bias.x, this.bias.y, 0f);
			}
			else if (i >= this.C && i < this.emitNum)
			{
				this.particles[i].position = this.myTransform.position + new Vector3(this.recH / 2f - (float)(i - this.C) * this.interval, -this.recV / 2f, 0f) + new Vector3(this.bias.x, this.bias.y, 0f);
			}
			this.particles[i].energy = UnityEngine.Random.Range(0.1f, 0.5f);
			this.particles[i].size = UnityEngine.Random.Range(10f, 25f);
		}
		this.emitter.particles = this.particles;
		UnityEngine.Object.Destroy(base.gameObject, this.delay);
	}
}
