/*
 * Destroys its GameObject on the first frame where every ParticleSystem on it and its children
 * reports stopped; with none found, that is the first Update.
 */
using UnityEngine;

public class ParticleAutoDestruction : MonoBehaviour 
{
    private ParticleSystem[] particleSystems;

    void Start()
    {
        particleSystems = GetComponentsInChildren<ParticleSystem>();
    }

    void Update()
    {
        bool allStopped = true;
        foreach (ParticleSystem ps in particleSystems)
        {
            if (!ps.isStopped)
            {
                allStopped = false;
            }
        }

        if (allStopped)
        {
            Destroy(gameObject);
        }
    }
}
