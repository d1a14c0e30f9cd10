using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        // a simple script to scale the size, speed and lifetime of a particle system
        // Because each particle is animated when it is created, we can't just scale the
        // whole transform, because that would only affect newly-created particles

        public float multiplier = 1;
        // Use this for initialization


        private void Start()
        {
            var systems = GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem system in systems)
            {
                ParticleSystem.MainModule main = system.main;
                main.startSizeMultiplier *= multiplier;
                main.startSpeedMultiplier *= multiplier;
                // Lifetime is scaled only halfway toward the multiplier, so 3 gives ×2 and 0.5
                // gives ×0.75.
                main.startLifetimeMultiplier *= Mathf.Lerp (multiplier, 1, 0.5f);   // make the change to particle life not so extreme
                // Clearing drops particles already emitted with the old values, and Play restarts
                // the system with the scaled settings.
                system.Clear();
                system.Play();
            }
        }
    }
}
