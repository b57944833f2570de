/*
 * Drives the player character. Its rigidbody stays kinematic until moverse is set true, and the
 * eyelids blink at random intervals. Each frame it picks a sprite from poses by win state and
 * velocity, so poses needs at least five entries. In the "InGame" scene, leaving the play area
 * calls ManagerInGame.PlayRetry while retry is allowed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour {

    public bool moverse;
    public Rigidbody2D rb;
    public List<Sprite> poses;
    public GameObject parpados;
    private int random;
    private float timer;
    private bool ganado;
    private IEnumerator coroutine;
    private ManagerInGame manager;

    void Start ()
    {
        // The manager is found only in the "InGame" scene; the reset check in Update is guarded by
        // the same scene test.
        if(SceneManager.GetActiveScene().name == "InGame")
            manager = FindObjectOfType<ManagerInGame>();
        moverse = false;

        rb.bodyType = RigidbodyType2D.Kinematic;
        gameObject.GetComponent<SpriteRenderer>().sprite = poses[0];

        // The integer Random.Range excludes its maximum, so the blink interval is 1 to 4 whole
        // seconds.
        random = Random.Range(1, 5);

        parpados.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
        timer += Time.deltaTime;
        if(timer >= random)
        {
            parpados.SetActive(true);
            random = Random.Range(1, 5);
            coroutine = Parpados(0.3f);
            StartCoroutine(coroutine);
            timer = 0;
        }

        // The body type is re-applied every frame, so flipping moverse back to false freezes the
        // physics again.
        if(moverse == true)
        {
            rb.bodyType = RigidbodyType2D.Dynamic;
        }

        if(moverse == false)
        {
            rb.bodyType = RigidbodyType2D.Kinematic;
        }

        //ANIMACIONES//
        if(ganado == true)
        {
            // The checks are ordered: the win pose first, then horizontal speed beyond 5 either
            // way, then falling, then idle. A velocity of (6, -2) shows poses[1], because x is
            // tested before y.
            gameObject.GetComponent<SpriteRenderer>().sprite = poses[4];
        }
        else if(rb.velocity.x > 5)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = poses[1];
        }
        else if(rb.velocity.x < -5)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = poses[2];
        }
        else if(rb.velocity.y < 0)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = poses[3];
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = poses[0];
        }

        //- Reset fuera del escenario -//
        if (SceneManager.GetActiveScene().name == "InGame")
        {
            if (manager.playRetry == true)
            {
                // This is the out-of-bounds box: below y -12, or x outside -19 to 13.
                if ((gameObject.transform.position.y < -12) || (gameObject.transform.position.x < -19) || (gameObject.transform.position.x > 13))
                {
                    manager.PlayRetry();

                    // Clears any spin picked up in the fall so the character restarts upright.
                    gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
                    gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
            }
        }


    }

    /// <summary>
    /// ganado is never set back to false here, so the win pose stays for the rest of the scene.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.name == "Final")
        {
            ganado = true;
        }
    }

    IEnumerator Parpados(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        parpados.SetActive(false);
        
    }
}
