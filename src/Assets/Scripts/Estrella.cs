/*
 * A collectible star. When the object named Personaje touches it, it spawns a particle, adds one
 * to ManagerInGame.contadorEstrellas and starts a grow-and-fade animation in Update. The animation
 * ends by deactivating the star and restoring its size and colour. ManagerInGame later reactivates
 * the star and re-enables its collider.
 */
using UnityEngine;

public class Estrella : MonoBehaviour
{
    public bool estrellaConseguida;

    Vector3 tamanyoInicial;
    Color colorInicial;

    GameObject canvasParticulas;

    public GameObject particulaEstrella;
    ManagerInGame manager;

    int random;
    public AudioClip estrellaSound;
    // Start is called before the first frame update
    void Start()
    {
        manager = FindObjectOfType<ManagerInGame>();
        canvasParticulas = GameObject.Find("CanvasParticulas");
        tamanyoInicial = transform.localScale;
        colorInicial = gameObject.GetComponent<SpriteRenderer>().color;

        // Random.Range with ints excludes the upper bound, so the starting tilt is 0 to 358
        // degrees.
        random = Random.Range(0, 359);
        gameObject.transform.eulerAngles = new Vector3(0, 0, random);

    }

   

    // Update is called once per frame
    void Update()
    {
        if (estrellaConseguida)
        {
            transform.localScale += new Vector3(0.1f, 0.1f, 0);
            gameObject.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.1f);

            // Scale grows by 0.1 per frame, so from scale 1 this takes 31 frames, while alpha
            // falls by 0.1 per frame alongside.
            if (transform.localScale.x > 4)
            {
                gameObject.SetActive(false);
                transform.localScale = tamanyoInicial;
                gameObject.GetComponent<SpriteRenderer>().color = colorInicial;

                estrellaConseguida = false;
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Personaje")
        {
            GameObject particula = Instantiate(particulaEstrella, new Vector3(-15, 55, -1721), Quaternion.Euler(0, 0, 0), canvasParticulas.transform);
            particula.transform.localPosition = new Vector3(transform.localPosition.x * 19.64f, transform.localPosition.y * 12.79f, -1721);

            estrellaConseguida = true;
            // Disabling the collider stops a second count while the animation plays.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            manager.contadorEstrellas++;

            AudioManager.instance.PlayAudio(estrellaSound);
        }
    }

    
}
