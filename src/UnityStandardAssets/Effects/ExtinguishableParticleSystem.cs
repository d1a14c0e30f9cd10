/*
 * Caches every particle system on this object and its children at Start. Extinguish turns off
 * their emission, so particles already emitted play out, and it needs Start to have run first.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ExtinguishableParticleSystem : MonoBehaviour
    {
        private ParticleSystem[] m_Systems;
        public float multiplier = 1;


        // Use this for initialization
        private void Start()
        {
            m_Systems = GetComponentsInChildren<ParticleSystem>();
        }


        public void Extinguish()
        {
            foreach (var system in m_Systems)
            {
                var emission = system.emission;
                emission.enabled = false;
            }
        }
    }
}
