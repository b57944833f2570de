/*
 * Runs the level-won panel. On start it titles the panel with the level number, reveals the earned
 * stars one by one in a coroutine, and saves progress to PlayerPrefs. Progress means the best star
 * count per level and the highest level reached, plus a one-time rating prompt at two set levels.
 * Its button handlers load scene 1 to replay or continue, or scene 0 for the level list.
 * SiguienteNivel also advances the shared GLOBALS level counter before reloading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelGanado : MonoBehaviour {
    private GLOBALS global;
    private GameObject titulo;
    private ManagerInGame manager;
    private GameObject estrella1, estrella2, estrella3;
    public int record;
    private int nivelMaximo;
    public AudioClip sonidoEstrella;
    public AudioClip todasLasEstrellas;
    public GameObject ratePanel;
    private int rateTheGameContador;

	// Use this for initialization
	void Start ()
    {
        Camera.main.GetComponent<Animation>().Play();
        ratePanel.SetActive(false);

        global = FindObjectOfType<GLOBALS>();

        manager = FindObjectOfType<ManagerInGame>();

        titulo = GameObject.Find("Titulo");
        titulo.GetComponent<Text>().text = "Level " + global.contador;

        estrella1 = GameObject.Find("Estrella1");
        estrella2 = GameObject.Find("Estrella2");
        estrella3 = GameObject.Find("Estrella3");

        estrella1.SetActive(false);
        estrella2.SetActive(false);
        estrella3.SetActive(false);

        // The coroutine runs over the next second and a half, so the saving below finishes before
        // any star appears.
        StartCoroutine("WaitAndPrint");

        // The PlayerPrefs key is the level number as text, so level 7 keeps its best score under
        // the key "7".
        record = PlayerPrefs.GetInt(global.contador.ToString(), 0);

        // Only a better result is saved: stored 2 and earned 3 saves 3, while earned 1 keeps 2.
        if (record < manager.contadorEstrellas)
        {
            PlayerPrefs.SetInt(global.contador.ToString(), manager.contadorEstrellas);
        }

        nivelMaximo = PlayerPrefs.GetInt("nivelActual", 0);

        if(global.contador > nivelMaximo)
        {
            PlayerPrefs.SetInt("nivelActual", global.contador);
        }

        rateTheGameContador = PlayerPrefs.GetInt("rate", 0);

        // The "rate" value works as a stage counter. Winning level 20 at stage 0 moves it to 1,
        // and winning level 38 at stage 1 moves it to 2. Each prompt therefore shows at most once,
        // and the second shows only after the first.
        if(global.contador == 20 && rateTheGameContador == 0)
        {
            ratePanel.SetActive(true);
            rateTheGameContador = 1;
            PlayerPrefs.SetInt("rate", 1);
        }

        if (global.contador == 38 && rateTheGameContador == 1)
        {
            ratePanel.SetActive(true);
            rateTheGameContador = 2;
            PlayerPrefs.SetInt("rate", 2);
        }
        
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void RetryLevel()
    {
        SceneManager.LoadScene(1);
    }

    public void ANiveles()
    {
        SceneManager.LoadScene(0);
    }

    public void SiguienteNivel()
    {
        // contador is 1-based, so after the increment, index contador - 1 is the new level's
        // entry. For example, finishing level 3 of 10 gives contador 4, which reads index 3 from
        // each list. On the last level it goes back to scene 0 instead.
        if(global.contador < global.niveles.Count)
        {
            global.contador++;

            global.metrosNormal = global.metrosNormalList[global.contador - 1];

            global.metrosFast = global.metrosFastList[global.contador - 1];

            global.metrosBouncy = global.metrosBouncyList[global.contador - 1];

            SceneManager.LoadScene(1);
        }
        else
        {
            SceneManager.LoadScene(0);
        }
        
    }

    /// <summary>
    /// Checks the star count at half-second steps, showing the stars at 0.5, 1.0 and 1.5 seconds. A
    /// full three stars adds a second sound 0.3 seconds later.
    /// </summary>
    IEnumerator WaitAndPrint()
    {
        yield return new WaitForSeconds(0.5f);
        if(manager.contadorEstrellas >= 1)
        {
            AudioManager.instance.PlayAudio(sonidoEstrella);
            estrella1.SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        if (manager.contadorEstrellas >= 2)
        {
            AudioManager.instance.PlayAudio(sonidoEstrella);
            estrella2.SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        if (manager.contadorEstrellas >= 3)
        {
            AudioManager.instance.PlayAudio(sonidoEstrella);
            estrella3.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            AudioManager.instance.PlayAudio(todasLasEstrellas);
        }
    }

    public void cerrarRatePanel()
    {
        ratePanel.SetActive(false);
    }

    public void rateTheGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app&hl");
    }

}
