/*
 * Advances the attached ParticleSystem by unscaled frame time each Update, so it keeps animating
 * while timeScale is zero.
 */
using UnityEngine;
 
public class UnscaledTimeParticle : MonoBehaviour
{
    ParticleSystem pSystem;
 
    public void Awake()
    {
        pSystem = gameObject.GetComponent<ParticleSystem>();
    }
    public void Play()
    {
        pSystem.Simulate(Time.unscaledDeltaTime, true, true);
    }
    public void Update()
    {
        pSystem.Simulate(Time.unscaledDeltaTime, true, false);
    }
}
