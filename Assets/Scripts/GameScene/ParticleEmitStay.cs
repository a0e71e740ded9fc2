/*
 * Scatters num particles in a sphere around the object and pulls them toward the centre while
 * speed decays to zero. The particles then fall under gravity onto a floor biasY below the
 * starting height, where they bounce and fade. Start emits and places the particles once. Update
 * moves the cached array and writes it back to the emitter each frame.
 */
using System;
using UnityEngine;

public class ParticleEmitStay : MonoBehaviour
{
	
	public float maxRadius = 5f;
	
	public int num = 100;
	
	public float speed = 1f;
	
	public float stayTime = 2f;
	
	public Vector3 gravity = new Vector3(0f, -9.8f, 0f);
	
	public float fallTime = 2f;
	
	public float biasY = -3f;
	
	public Vector2 randomXZ = new Vector2(1f, 1f);
	
	private Particle[] particles;
	
	private int i;
	
	private Transform myTransform;
	
	private Vector3[] fallSpeeds;
	
	private float Y;
	
	private bool[] onces;
	
	private void Awake()
	{
		this.myTransform = base.transform;
		// The floor height is fixed here, so moving the object later does not move the floor.
		this.Y = this.myTransform.position.y + this.biasY;
	}
	
	private void Start()
	{
		base.particleEmitter.emit = false;
		base.particleEmitter.minEnergy = 1f;
		base.particleEmitter.maxEnergy = 1f;
		base.particleEmitter.useWorldSpace = true;
		base.particleEmitter.Emit(this.num);
		Particle[] array = base.particleEmitter.particles;
		this.particles = array;
		this.i = 0;
		while (this.i < this.particles.Length)
		{
			this.particles[this.i].position = this.myTransform.position + UnityEngine.Random.insideUnitSphere * this.maxRadius;
			this.i++;
		}
		base.particleEmitter.particles = array;
		this.fallSpeeds = new Vector3[this.num];
		this.onces = new bool[this.num];
		this.i = 0;
		while (this.i < this.num)
		{
			this.onces[this.i] = true;
			this.i++;
		}
	}
	
	private void Update()
	{
		if (this.speed > 0f)
		{
			this.i = 0;
			while (this.i < this.particles.Length)
			{
				// Particles within about 0.45 units of the centre (squared distance 0.2) stop
				// moving, so they do not jitter across it.
				if ((this.myTransform.position - this.particles[this.i].position).sqrMagnitude > 0.2f)
				{
					this.particles[this.i].position = this.particles[this.i].position + (this.myTransform.position - this.particles[this.i].position).normalized * Time.deltaTime * this.speed;
				}
				this.i++;
			}
			base.particleEmitter.particles = this.particles;
			// speed falls by 1/stayTime per second. With the defaults, speed 1 and stayTime 2
			// reach zero after 2 seconds, which starts the fall phase.
			this.speed -= Time.deltaTime / this.stayTime;
		}
		else
		{
			this.speed = 0f;
			this.i = 0;
			while (this.i < this.particles.Length)
			{
				this.fallSpeeds[this.i] += this.gravity * Time.deltaTime;
				// A particle below the floor is put back on it and its vertical speed is
				// reflected. The first bounce keeps half the speed and gets a random sideways push
				// of up to half of randomXZ each way. Later bounces keep 35% and keep their
				// sideways speed, so a fall at -4 bounces up at 2.
				if (this.particles[this.i].position.y < this.Y)
				{
					this.particles[this.i].position = new Vector3(this.particles[this.i].position.x, this.Y, this.particles[this.i].position.z);
					if (this.onces[this.i])
					{
						this.fallSpeeds[this.i] = new Vector3((UnityEngine.Random.value - 0.5f) * this.randomXZ.x, -this.fallSpeeds[this.i].y * 0.5f, (UnityEngine.Random.value - 0.5f) * this.randomXZ.y);
						this.onces[this.i] = false;
					}
					else
					{
						this.fallSpeeds[this.i] = new Vector3(this.fallSpeeds[this.i].x, -this.fallSpeeds[this.i].y * 0.35f, this.fallSpeeds[this.i].z);
					}
				}
				this.particles[this.i].position = this.particles[this.i].position + Time.deltaTime * this.fallSpeeds[this.i];
				// Energy and alpha both drop by 1/fallTime per second, so with fallTime 2 an
				// opaque particle fades out in 2 seconds.
				this.particles[this.i].energy = this.particles[this.i].energy - Time.deltaTime / this.fallTime;
				Color color = this.particles[this.i].color;
				this.particles[this.i].color = new Color(color.r, color.g, color.b, color.a - Time.deltaTime / this.fallTime);
				this.i++;
			}
			base.particleEmitter.particles = this.particles;
		}
	}
}
