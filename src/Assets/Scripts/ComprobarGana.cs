/*
 * Acts as the level goal. The first trigger contact plays the win sound and spawns two particle
 * effects under CanvasParticulas. One second later it places the win panel at the centre of the
 * main Canvas. Both canvases are looked up by name in Start, so they must exist by then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComprobarGana : MonoBehaviour
{
    public GameObject panelGanado;

    public GameObject ParticulaGanado;
    public GameObject ParticulaGanado2;

    private GameObject canvasParticulas;
    private GameObject canvasNormal;

    public AudioClip ganadoSound;

    IEnumerator coroutine;

    bool ganado;

    // Start is called before the first frame update
    void Start()
    {
        canvasNormal = GameObject.Find("Canvas");
        canvasParticulas = GameObject.Find("CanvasParticulas");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        // Any collider counts here; the ganado flag makes the effects run only once per object.
        if (!ganado)
        {
            AudioManager.instance.PlayAudio(ganadoSound);
            Debug.Log("He ganado!");

            GameObject particula = Instantiate(ParticulaGanado, new Vector3(-15, 55, -1721), Quaternion.Euler(0, 0, 0), canvasParticulas.transform);
            // Maps the goal's local position to the particle canvas by scaling x by 20 and y by
            // 18, so (1, 2) becomes (20, 36).
            particula.transform.localPosition = new Vector3(transform.localPosition.x * 20, transform.localPosition.y * 18, -1721);

            GameObject particula2 = Instantiate(ParticulaGanado2, new Vector3(-15, 55, -1721), Quaternion.Euler(0, 0, 0), canvasParticulas.transform);
            particula2.transform.localPosition = new Vector3(transform.localPosition.x * 20, transform.localPosition.y * 18, -1721);

            coroutine = HeGanado(1);
            StartCoroutine(coroutine);

            ganado = true;
        }
    }

    IEnumerator HeGanado(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        GameObject panel = Instantiate(panelGanado, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0), canvasNormal.transform) ;
        panel.transform.localPosition = new Vector3(0, 0, 0);
    }
}
