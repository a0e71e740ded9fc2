/*
 * Emits emitNum particles once, then after delay seconds checks every frame and destroys the
 * object as soon as no particle has energy left; an empty particle array counts as finished.
 */
using UnityEngine;

public class DestroyDelay : MonoBehaviour
{
    public int emitNum = 50;
    public float delay = 1.5f;

    private ParticleEmitter emitter;
    private float t = 0;
    private Particle[] particles;

    void Start()
    {
        emitter = particleEmitter;
        emitter.emit = false;
        emitter.Emit(emitNum);
    }

    void Update()
    {
        if (t < delay)
        {
            t += Time.deltaTime;
        }
        else
        {
            emitter.emit = false;
            particles = emitter.particles;
            bool b = true;
            for (int i = 0; i < particles.Length; i++)
            {
                if (particles[i].energy > 0)
                {
                    b = false;
                    break;
                }
            }
            if (b)
            {
                Destroy(this.gameObject);
            }
        }
    }

}
