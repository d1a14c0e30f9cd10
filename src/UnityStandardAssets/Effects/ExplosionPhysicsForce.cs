/*
 * Pushes nearby rigidbodies away from an explosion one frame after it spawns, scaling radius,
 * force and upward lift by the ParticleSystemMultiplier on the same object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace UnityStandardAssets.Effects
{


    public class ExplosionPhysicsForce : MonoBehaviour
    {
        public float explosionForce = 4f;

        private IEnumerator Start()
        {
            // wait one frame because some explosions instantiate debris which should then
            // be pushed by physics force
            yield return null;

            // For a multiplier of 0.5, the radius is 5, the impulse 2 and the upward modifier 0.5.
            float r = 10*GetComponent<ParticleSystemMultiplier>().multiplier;
            var cols = Physics.OverlapSphere(transform.position, r);
            var rigidbodies = new List<Rigidbody>();
            foreach (var col in cols)
            {
                // A body with several colliders in range is added once, so it gets one impulse.
                if (col.attachedRigidbody != null && !rigidbodies.Contains(col.attachedRigidbody))
                {
                    rigidbodies.Add(col.attachedRigidbody);
                }
            }
            foreach (var rb in rigidbodies)
            {
                rb.AddExplosionForce(explosionForce*GetComponent<ParticleSystemMultiplier>().multiplier, transform.position, r, 1*GetComponent<ParticleSystemMultiplier>().multiplier, ForceMode.Impulse);
            }
        }
         
    }
}
