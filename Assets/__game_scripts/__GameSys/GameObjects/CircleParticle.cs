/*
 * Emits emitNum particles once, places them evenly on a circle in the XY plane around this object
 * plus bias, and destroys the object after delay seconds.
 */
using UnityEngine;

public class CircleParticle : MonoBehaviour
{
    public int emitNum = 50;
    public float radius = 50;
    public float size = 50;
    public float delay = 1.5f;
    public Vector2 bias;

    private ParticleEmitter emitter;
    private Transform myTransform;
    private Particle[] particles;
    private float angleInterval;

    void Awake()
    {
        myTransform = transform;
        // Angle step between neighbours, e.g. 2π/50 ≈ 0.126 radians for the default 50.
        angleInterval = 2 * Mathf.PI / emitNum;
    }

    void Start()
    {
        emitter = particleEmitter;
        emitter.emit = false;
        emitter.Emit(emitNum);

        particles = emitter.particles;

        for (int i = 0; i < emitNum; i++)
        {
            particles[i].position = myTransform.position + radius*new Vector3(Mathf.Cos(i*angleInterval),Mathf.Sin(i*angleInterval),0) + new Vector3(bias.x,bias.y,0);
            // Each particle gets a random lifetime from 0.5 to 1 second.
            particles[i].energy = Random.Range(0.5f,1f);
            particles[i].size = size;
        }
        emitter.particles = particles;

        Destroy(this.gameObject, delay);
    }
}
