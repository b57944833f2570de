/*
 * Caps the surface effector's speed at 18 in the player's direction of travel, once the player's
 * horizontal speed passes 18 either way. Below that, the effector speed is left unchanged.
 * velocidad only mirrors the current x velocity so it can be viewed.
 */
using UnityEngine;

public class FastDirection : MonoBehaviour
{
    GameObject player;
    Rigidbody2D rb;
    public SurfaceEffector2D se;
    private bool estaTocando;
    public float velocidad;

    void Start()
    {
        player = GameObject.Find("Personaje");
        rb = player.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        velocidad = rb.velocity.x;
        
        if (rb.velocity.x > 18 || rb.velocity.x < -18)
        {
            if (rb.velocity.x >= 0)
            {
                se.speed = 18;
            }

            else if (rb.velocity.x < 0)
            {
                se.speed = -18;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject == player)
        {
            estaTocando = true;
        }
    }

    private void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject == player)
        {
            estaTocando = false;
        }
    }
}
