using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class SmokeParticles : MonoBehaviour
    {
        public AudioClip[] extinguishSounds;             // An array of sounds that the fire will make as it's put out.


        /// <summary>
        /// With int arguments Random.Range excludes the upper bound, so every clip can be picked;
        /// an empty array throws.
        /// </summary>
        private void Start()
        {
            // Play a random extinguishing sound.
            GetComponent<AudioSource>().clip = extinguishSounds[Random.Range(0, extinguishSounds.Length)];
            GetComponent<AudioSource>().Play();
        }
    }
}
