/*
 * Recolors every particle of this object's particleEmitter to clrParticle at Start and again in
 * each LateUpdate, so particles emitted later also take the color.
 */
using UnityEngine;

public class BalloonParticles : MonoBehaviour
{
    public Color clrParticle;

    private void Start()
    {
        Particle[] particles = particleEmitter.particles;
        for (int i = 0; i < particles.Length; ++i)
        {
            particles[i].color = clrParticle;
        }
        particleEmitter.particles = particles;
    }

    private void LateUpdate()
    {
        Particle[] particles = particleEmitter.particles;
        for (int i = 0; i < particles.Length; ++i)
        {
            particles[i].color = clrParticle;
        }
        particleEmitter.particles = particles;
    }
}
