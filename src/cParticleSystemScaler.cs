/*
 * Makes a particle system's particles follow its transform's scale. It does this by simulating an
 * unscaled hidden copy and writing the copy's particles, scaled, into the original every frame.
 * Create clones the system, puts the clone on the ParticleCopies layer and attaches this component
 * to the original, holding the clone. From then on the clone is shown and hidden with the original
 * and destroyed with it.
 */
using UnityEngine;

public class cParticleSystemScaler : MonoBehaviour
{
    private ParticleSystem m_ParticleSystem;
    private ParticleSystem m_ParticleSystemCopy;
    private ParticleSystem.Particle[] m_Particles;
    private bool m_bLocalSpace;

    void Awake()
    {
        m_ParticleSystem = GetComponent<ParticleSystem>();
        cObjectManager.SetObjectsLayer(m_ParticleSystem.gameObject, "3DUI");
        m_ParticleSystem.gameObject.SetActive(true);      
        // Buffer sized by the original's maximum particle count; GetParticles fills no more than
        // that.
        m_Particles = new ParticleSystem.Particle[m_ParticleSystem.maxParticles];

        m_bLocalSpace = m_ParticleSystem.simulationSpace == ParticleSystemSimulationSpace.Local;
    }

    void OnEnable()
    {
        if (m_ParticleSystemCopy != null)
        {
            m_ParticleSystemCopy.gameObject.SetActive(true);
        }
    }

    void OnDisable()
    {
        if (m_ParticleSystemCopy != null)
        {
            m_ParticleSystemCopy.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        if (m_ParticleSystemCopy != null)
        {
            Destroy(m_ParticleSystemCopy.gameObject);
        }
    }

    void LateUpdate()
    {
        if (m_ParticleSystemCopy != null)
        {
            // Particles are read from the copy each frame, so the original only displays what the
            // copy simulates.
            int numParticles = m_ParticleSystemCopy.GetParticles(m_Particles);

            for (int i = 0; i < numParticles; i++)
            {
                // Size, velocity and position are multiplied by the x scale only; e.g. a lossy
                // scale of 0.5 halves each of them.
                m_Particles[i].size *= m_ParticleSystem.transform.lossyScale.x;
                m_Particles[i].velocity *= m_ParticleSystem.transform.lossyScale.x;
                m_Particles[i].position *= m_ParticleSystem.transform.lossyScale.x;

                if (!m_bLocalSpace)
                {
                    // In world space the scaled positions are shifted to this object's position.
                    m_Particles[i].position += gameObject.transform.position;
                }
            }

            m_ParticleSystem.SetParticles(m_Particles, numParticles);
        }
    }

    /// <summary>
    /// The clone has no parent, so its zeroed local position puts it at the world origin, and the
    /// added component's Awake moves the original onto the 3DUI layer.
    /// </summary>
    public static void Create(ParticleSystem particleSystem)
    {
        cParticleSystemScaler ParticleSystemScaler = particleSystem.gameObject.GetComponent<cParticleSystemScaler>();
        // Only the first call for a system makes a copy; later calls find the component and do
        // nothing.
        if (ParticleSystemScaler == null)
        {
            // it doesnt, so create a copy of the particle system
            ParticleSystem ParticleSystemCopy = GameObject.Instantiate(particleSystem);

            // set the copy to the same position as local
            ParticleSystemCopy.transform.localPosition = new Vector3(0, 0, 0);

            // chnage it's layer
            cObjectManager.SetObjectsLayer(ParticleSystemCopy.gameObject, "ParticleCopies");

            // turn it off
            ParticleSystemCopy.gameObject.SetActive(false);

            // now add particle system scaler
            ParticleSystemScaler = particleSystem.gameObject.AddComponent<cParticleSystemScaler>();

            // set it's copy
            ParticleSystemScaler.m_ParticleSystemCopy = ParticleSystemCopy;

            // on an active system OnEnable has already run without the copy, so turn it on here
            ParticleSystemCopy.gameObject.SetActive(particleSystem.gameObject.activeInHierarchy);
        }
    }
}
