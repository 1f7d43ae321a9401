/*
 * Every 0.025 s, stops food particles once they reach the height stored in their Custom1.x, sets
 * their size to 60% height and moves them left by 0.01 per tick, about 0.4 units per second.
 */
using System.Collections.Generic;
using UnityEngine;

public class FoodParticlesToWater : MonoBehaviour
{
    private ParticleSystem system;
    int particleCount;
    private List<Vector4> customData = new List<Vector4>();
    /// <summary>
    /// A static buffer shared by all instances; GetParticles reads at most 1000 particles into it.
    /// </summary>
    private static ParticleSystem.Particle[] particles = new ParticleSystem.Particle[1000];
    void Start()
    {
        if (system == null)
        {
            system = GetComponent<ParticleSystem>();
        }
        InvokeRepeating("MoveParticles", 0.0f, 0.025f);
        particleCount = system.particleCount;
    }

    void MoveParticles()
    {
        if (system.particleCount > 0)
        {
            int particlesNum = system.GetParticles(particles);
            system.GetCustomParticleData(customData, ParticleSystemCustomData.Custom1);
            for (int i = 0; i < particlesNum; i++)
            {
                ParticleSystem.Particle p = particles[i];
                // customData is filled in the same particle order, so index i refers to the same
                // particle in both lists.
                if (p.position.y <= customData[i].x)
                {
                    p.velocity = Vector3.zero;
                    p.startSize3D = new Vector3(p.GetCurrentSize(system), p.GetCurrentSize(system) * 0.6f);
                    p.position -= new Vector3(0.01f, 0, 0);
                }
                particles[i] = p;
            }          
            system.SetParticles(particles, particlesNum);
        }
    }
}
