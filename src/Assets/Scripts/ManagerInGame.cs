/*
 * Runs a level. Start instantiates the chosen level prefab from GLOBALS and copies its three metre
 * budgets into LineCreator. It then hides the buttons for line types with no budget and selects
 * the first type that has one. PlayRetry toggles between letting the player move and resetting the
 * player and stars, and the Btn methods switch line type. The two delete methods remove lines and
 * give back their metres. Update only displays the remaining metres, which the Line objects write
 * back each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ManagerInGame : MonoBehaviour
{
    Player player;

    Vector3 posicionInicialPlayer;
    Vector3 rotacionInicialPlayer;

    public bool playRetry;
   
    LineCreator lineCreator;

    public Text textoNormal;
    public Text textoFast;
    public Text TextoBouncy;

    public GameObject estrella01;
    public GameObject estrella02;
    public GameObject estrella03;

    GLOBALS global;

    public GameObject botonNormal;
    public GameObject botonFast;
    public GameObject botonBouncy;

    public int contadorEstrellas;

    public Sprite play;
    public Sprite pause;
    public Image botonPlayImage;

    IEnumerator coroutine;

    bool tutorialbool;

    int contadorPubli;

    AdsManager ads;

    void Start()
    {
        ads = FindObjectOfType<AdsManager>();

        global = FindObjectOfType<GLOBALS>();

        //Cogemos el nivel correspondiente
        if(global)
        {
            // GLOBALS.contador holds the 1-based level number set on the level-select screen, so
            // level 1 loads niveles[0]. Instantiation happens before the lookups below, so a
            // Player or stars inside the level prefab are found.
            Instantiate(global.niveles[global.contador - 1]);
        }

        playRetry = false;

        player = FindObjectOfType<Player>();
        
        lineCreator = FindObjectOfType<LineCreator>();

        // The start pose is stored so that ResetRotacion can put the player back after each run.
        posicionInicialPlayer = player.transform.position;
        rotacionInicialPlayer = player.transform.eulerAngles;

        estrella01 = GameObject.Find("Estrella01");
        estrella02 = GameObject.Find("Estrella02");
        estrella03 = GameObject.Find("Estrella03");

        if(global)
        {
            lineCreator.metros[0] = global.metrosNormal;
            lineCreator.metros[1] = global.metrosFast;
            lineCreator.metros[2] = global.metrosBouncy;
        }

        if (lineCreator.metros[0] == 0)
        {
            botonNormal.SetActive(false);
        }

        if (lineCreator.metros[1] == 0)
        {
            botonFast.SetActive(false);
        }

        if (lineCreator.metros[2] == 0)
        {
            botonBouncy.SetActive(false);
        }


        // Selects the first type with a positive budget, in the order normal, fast, bouncy; if all
        // budgets are zero, nothing is selected.
        if (lineCreator.metros[0] > 0)
        {
            lineCreator.MetrosSeleccionados = 0;
            lineCreator.linePrefab = lineCreator.lineTypes[0];
        }

        else if(lineCreator.metros[1] > 0)
        {
            lineCreator.MetrosSeleccionados = 1;
            lineCreator.linePrefab = lineCreator.lineTypes[1];
        }

        else if(lineCreator.metros[2] > 0)
        {
            lineCreator.MetrosSeleccionados = 2;
            lineCreator.linePrefab = lineCreator.lineTypes[2];
        }

        contadorEstrellas = 0;

        contadorPubli = PlayerPrefs.GetInt("videoAd", 0);

        contadorPubli += 1;
        
        // Counts level starts across sessions and shows an interstitial on every fourth start.
        // Stored values 0, 1 and 2 become 1, 2 and 3; a stored 3 becomes 4, which shows the ad and
        // saves 0.
        if(contadorPubli >= 4)
        {
            ads.ShowAd();
            contadorPubli = 0;
        }

        PlayerPrefs.SetInt("videoAd", contadorPubli);


    }

    void Update()
    {
        
        textoNormal.text = (lineCreator.metros[0].ToString() + "m");
        textoFast.text = (lineCreator.metros[1].ToString() + "m");
        TextoBouncy.text = (lineCreator.metros[2].ToString() + "m");
    }

    public void PlayRetry()
    {
        if(playRetry == false)
        {
            botonPlayImage.sprite = pause;
            player.moverse = true;
            playRetry = true;

            // On level 1, the tutorial object is hidden the first time play is pressed in this
            // scene.
            if(global.contador == 1 && tutorialbool == false)
            {
                Tutorial tutorial = FindObjectOfType<Tutorial>();
                tutorial.gameObject.SetActive(false);
                tutorialbool = true;
            }
        }

        else if(playRetry == true)
        {
            player.moverse = false;
            botonPlayImage.sprite = play;
            playRetry = false;

            // Stopping restores the stars after 0.5 s and the player's pose after 0.1 s. The
            // coroutine field is reused, but both coroutines are already running by then.
            coroutine = AparecerEstrellas(0.5f);
            StartCoroutine(coroutine);

            coroutine = ResetRotacion(0.1f);
            StartCoroutine(coroutine);
        }
    }

    public void Btn_Normal()
    {
        lineCreator.linePrefab = lineCreator.lineTypes[0];
        lineCreator.MetrosSeleccionados = 0;
    }

    public void Btn_Fast()
    {
        lineCreator.linePrefab = lineCreator.lineTypes[1];
        lineCreator.MetrosSeleccionados = 1;
    }

    public void Btn_Bouncy()
    {
        lineCreator.linePrefab = lineCreator.lineTypes[2];
        lineCreator.MetrosSeleccionados = 2;
    }

    public void EliminarUltimaLinea()
    {
        if (lineCreator.lineList.Count > 0)
        {
            // The last line's tag decides which budget gets back the points that line used; for
            // example, a normal line of 6 points turns 4 remaining metres into 10.
            if(lineCreator.lineList[lineCreator.lineList.Count - 1].gameObject.tag == "normal")
            {
                lineCreator.metros[0] += lineCreator.metrosUsadoEnCadaLinea[lineCreator.metrosUsadoEnCadaLinea.Count-1];
            }

            if (lineCreator.lineList[lineCreator.lineList.Count - 1].gameObject.tag == "fast")
            {
                lineCreator.metros[1] += lineCreator.metrosUsadoEnCadaLinea[lineCreator.metrosUsadoEnCadaLinea.Count - 1];
            }

            if (lineCreator.lineList[lineCreator.lineList.Count - 1].gameObject.tag == "bouncy")
            {
                lineCreator.metros[2] += lineCreator.metrosUsadoEnCadaLinea[lineCreator.metrosUsadoEnCadaLinea.Count - 1];
            }


            // When at most one usage entry is left, the list is cleared and all budgets are reset
            // to the level's full values from GLOBALS instead of keeping the refund.
            if(lineCreator.metrosUsadoEnCadaLinea.Count <= 1)
            {
                lineCreator.metrosUsadoEnCadaLinea.Clear();
                lineCreator.metros[0] = global.metrosNormal;
                lineCreator.metros[1] = global.metrosFast;
                lineCreator.metros[2] = global.metrosBouncy;
            }
            else
            {
                lineCreator.metrosUsadoEnCadaLinea.RemoveAt(lineCreator.metrosUsadoEnCadaLinea.Count - 1);
            }


            Destroy(lineCreator.lineList[lineCreator.lineList.Count - 1].gameObject);
            lineCreator.lineList.RemoveAt(lineCreator.lineList.Count - 1);
        }
    }

    public void ElminarTodasLasLineas()
    {
        if (lineCreator.lineList.Count > 0)
        {

            // Every child of grupoLineas is destroyed, not only those in lineList. The budgets are
            // reset to their full values even when no line was listed.
            foreach (Transform child in lineCreator.grupoLineas.transform)
            {
                Destroy(child.gameObject);
            }

            lineCreator.lineList.Clear();
            lineCreator.metrosUsadoEnCadaLinea.Clear();
        }

        lineCreator.metros[0] = global.metrosNormal;
        lineCreator.metros[1] = global.metrosFast;
        lineCreator.metros[2] = global.metrosBouncy;
    }

    public void Atras()
    {
        SceneManager.LoadScene(0);

    }

    IEnumerator AparecerEstrellas(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // Estrella deactivated the stars after collection; reactivating them and their colliders
        // lets them be collected again on the next run.
        estrella01.SetActive(true);
        estrella02.SetActive(true);
        estrella03.SetActive(true);

        estrella01.GetComponent<BoxCollider2D>().enabled = true;
        estrella02.GetComponent<BoxCollider2D>().enabled = true;
        estrella03.GetComponent<BoxCollider2D>().enabled = true;

        contadorEstrellas = 0;
    }

    IEnumerator ResetRotacion(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        player.transform.localEulerAngles = new Vector3(0, 0, 0);
        player.transform.position = posicionInicialPlayer;
    }
}
