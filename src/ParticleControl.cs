/*
 * At start, calls Play or Stop on the serialized particle system four times, each time based on
 * isPlaying. If isPlaying reflects each call immediately, the sequence ends with the system
 * playing.
 */
using UnityEngine;

public class ParticleControl : MonoBehaviour
{
    [SerializeField]  private ParticleSystem particleSystem;
    void Start()
    {
        if (!particleSystem.isPlaying)
        {
             particleSystem.Play();
        }
        
        if (particleSystem.isPlaying)
        {
            particleSystem.Stop();
        }
        
        if (particleSystem.isPlaying)
        {
            particleSystem.Stop();
        }
        
        if (!particleSystem.isPlaying)
        {
            particleSystem.Play();
        }
    }
}
