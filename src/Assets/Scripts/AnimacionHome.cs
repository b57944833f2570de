/*
 * Sets the playback speed of the PersonajeHome clip once at start.
 */
using UnityEngine;

public class AnimacionHome : MonoBehaviour
{
    public Animation anim;
    public float animSpeed = 0.8f;

    private void Start()
    {
        anim["PersonajeHome"].speed = animSpeed;
    }

    void Update()
    {

    }
}
