/*
 * Plays every particle system on the effect and its children when Init is called.
 */
using UnityEngine;

public class EffectBase : MonoBehaviour
{
    public void Init()
    {
        foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
        {
            particle.Play();
        }
    }
}
