/*
 * Keeps the form in a static that outlives scene reloads; restart resets it to particle and to the
 * position read at Start.
 */
using UnityEngine;

public class Particle : MonoBehaviour
{
    public enum statesParticle { particle, wave }
    public static statesParticle state;
    private Vector3 startPosition;

    private void Start()
    {
        startPosition = transform.position;
    }

    public void RestartParticle()
    {
        state = statesParticle.particle;
        transform.position = startPosition;
    }
}
