/*
 * Flickers a fire's Light and jitters its position with Perlin noise until Extinguish stops it; a
 * random per-instance offset keeps several fires out of step.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class FireLight : MonoBehaviour
    {
        private float m_Rnd;
        private Light m_Light;
        private bool m_Burning = true;


        // Use this for initialization
        private void Start()
        {
            // The offset lies between 0 and 100 and shifts every noise sample for this instance.
            m_Rnd = UnityEngine.Random.value*100f;
            m_Light = GetComponent<Light>();
        }


        // Update is called once per frame
        private void Update()
        {
            if (m_Burning)
            {
                // update the light intensity based on perlin noise:
                m_Light.intensity = 2*Mathf.PerlinNoise(m_Rnd + Time.time, m_Rnd + 1 + Time.time*1);

                // add some position jitter too
                float jitterFactorX = (Mathf.PerlinNoise (m_Rnd + 2 * Time.time, m_Rnd + 1 + Time.time * 2) - 0.5f);
                float jitterFactorY = (Mathf.PerlinNoise (m_Rnd + 2 + 2 * Time.time, m_Rnd + 3 + Time.time * 2) - 0.5f);
                float jitterFactorZ = (Mathf.PerlinNoise (m_Rnd + 4 + 2 * Time.time, m_Rnd + 5 + Time.time * 2) - 0.5f);
                // Each noise value minus 0.5 lies roughly in -0.5 to 0.5, and the result
                // overwrites localPosition every frame, one unit above the parent.
                transform.localPosition = Vector3.up + new Vector3 (jitterFactorX, jitterFactorY, jitterFactorZ)*1;
            }
        }


        public void Extinguish()
        {
            m_Burning = false;
            m_Light.enabled = false;
        }
    }
}
