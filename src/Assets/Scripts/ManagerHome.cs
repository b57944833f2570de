/*
 * Runs the level-select scene. Start reads saved progress, volume and stars from PlayerPrefs and
 * sets up the level buttons, and the public methods serve UI buttons. aInGame copies the chosen
 * level's number and metre budgets into the persistent GLOBALS object before loading scene 1,
 * where ManagerInGame reads them. verVideo hands unlocking to AdsManager, whose reward callback
 * raises nivelActual here and reloads this scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ManagerHome : MonoBehaviour
{
    GLOBALS global;
    GameObject nivelSeleccionado;
    public GameObject info;
    public GameObject ratePanel;
    public GameObject panelNextLevel;
    public GameObject textoAllLevels;

    public GameObject panelVic;

    public int nivelActual;

    public int numeroVol;

    public GameObject apagado;
    public GameObject encendido;


    public int contador;

    public List<GameObject> botonesNiveles;

    MusicaFondo musica;

    public static ManagerHome instance;

    AdsManager ads;

    public int contadorEstrellas;

    // Start is called before the first frame update
    void Start()
    {
        global = FindObjectOfType<GLOBALS>();
        musica = FindObjectOfType<MusicaFondo>();
        ads = FindObjectOfType<AdsManager>();

        // nivelActual is the zero-based index of the highest unlocked level, so 0 means only the
        // first level is open.
        nivelActual = PlayerPrefs.GetInt("nivelActual", 0);

        info.SetActive(false);
        ratePanel.SetActive(false);
        panelNextLevel.SetActive(false);
        textoAllLevels.SetActive(false);
        panelVic.SetActive(false);

        contador = global.niveles.Count;

        // Volume is stored as 1 for on and 0 for off, defaulting to on. This also switches
        // AudioManager, which plays nothing until told it is on.
        numeroVol = PlayerPrefs.GetInt("volumen", 1);

        if(numeroVol == 0)
        {
            AudioManager.instance.SetAudioListener(false);
            encendido.SetActive(false);
        }

        if(numeroVol == 1)
        {
            AudioManager.instance.SetAudioListener(true);
            apagado.SetActive(false);
        }
        

        for(int i=0; i<global.niveles.Count; i++)
        {
            // Buttons are found by their names "1", "2" and so on. Level i+1 is open when
            // nivelActual >= i, so nivelActual 2 opens buttons 1 to 3.
            GameObject boton = GameObject.Find((i + 1).ToString());
            if(nivelActual >= i)
            {
                boton.GetComponent<NivelInfo>().cerradoAbierto = true;
            }
            else
            {
                boton.GetComponent<NivelInfo>().cerradoAbierto = false;
            }
        }


        //Estrellas nivel
        for(int i=0; i< global.niveles.Count; i++)
        {
            GameObject boton = botonesNiveles[i];
            // Stars per level are saved under the level number as a string, and up to three child
            // objects named "1", "2" and "3" are shown to match. botonesNiveles must hold at least
            // as many entries as GLOBALS.niveles.
            int estrellas = PlayerPrefs.GetInt((i + 1).ToString(), 0);

            if(estrellas >= 1)
            {
                Transform uno = boton.transform.FindChild("1");
                uno.gameObject.SetActive(true);
            }

            if(estrellas >= 2)
            {
                Transform dos = boton.transform.FindChild("2");
                dos.gameObject.SetActive(true);
            }

            if(estrellas >= 3)
            {
                Transform tres = boton.transform.FindChild("3");
                tres.gameObject.SetActive(true);
            }

            contadorEstrellas += estrellas;
        }

        // When every level has three stars (for example 30 stars over 10 levels), the victory
        // panel shows once, guarded by the saved Victoria flag.
        if(contadorEstrellas == global.niveles.Count * 3)
        {
            int contador = PlayerPrefs.GetInt("Victoria", 0);

            if(contador == 0)
            {
                panelVic.SetActive(true);
                PlayerPrefs.SetInt("Victoria", 1);
            }
        }
    }

    public void aInGame()
    {
        // The level is taken from the UI object that was just clicked, so this must be wired to a
        // level button that carries NivelInfo.
        nivelSeleccionado = EventSystem.current.currentSelectedGameObject;
        NivelInfo nivelInfo = nivelSeleccionado.GetComponent<NivelInfo>();
        
        if(nivelInfo.cerradoAbierto)
        {
            global.contador = nivelSeleccionado.GetComponent<NivelInfo>().numeroNivel;
            // numeroNivel counts from 1, so level 1 reads index 0 of each budget list.
            global.metrosNormal = global.metrosNormalList[nivelSeleccionado.GetComponent<NivelInfo>().numeroNivel - 1];
            global.metrosFast = global.metrosFastList[nivelSeleccionado.GetComponent<NivelInfo>().numeroNivel - 1];
            global.metrosBouncy = global.metrosBouncyList[nivelSeleccionado.GetComponent<NivelInfo>().numeroNivel - 1];
            SceneManager.LoadScene(1);
        }

        else
        {
            panelNextLevel.SetActive(true);
        }
    }

    public void aInfo()
    {
        info.SetActive(true);
    }

    public void aRatePanel()
    {
        ratePanel.SetActive(true);
    }

    public void cerrarRatePanel()
    {
        ratePanel.SetActive(false);
    }

    public void rateTheGame()
    {
        Application.OpenURL("market://details?id=com.selvilin.physicsline");
    }

    public void noAds()
    {
        Application.OpenURL("market://details?id=com.physics.dropcomplete");
    }

    public void formasAd()
    {
        Application.OpenURL("market://details?id=com.draw.formas");
    }

    public void blockBallAd()
    {
        Application.OpenURL("market://details?id=com.block.ballarcade");
    }

    public void cerrarInfo()
    {
        info.SetActive(false);
    }

    /// <summary>
    /// Toggles between 0 and 1, updating the icons, AudioManager and the saved value together.
    /// </summary>
    public void OnClickVolumeButton()
    {
        //Mute
        if(numeroVol == 0)
        {
            encendido.SetActive(true);
            apagado.SetActive(false);

            AudioManager.instance.SetAudioListener(true);
            numeroVol = 1;
            PlayerPrefs.SetInt("volumen", numeroVol);

        }

        //UnMute
        else if(numeroVol == 1)
        {
            encendido.SetActive(false);
            apagado.SetActive(true);

            AudioManager.instance.SetAudioListener(false);
            numeroVol = 0;
            PlayerPrefs.SetInt("volumen", numeroVol);
        }
    }

    public void aPanelUnlockNextLevel()
    {
        panelNextLevel.SetActive(true);
    }

    public void cerrarPanelNextLevel()
    {
        panelNextLevel.SetActive(false);
    }

    public void verVideo()
    {
        // A rewarded video is offered only while a locked level remains; with 5 levels this works
        // up to nivelActual 3.
        if(nivelActual <(global.niveles.Count-1))
        {
            ads.ShowRewardedAd();
        }

        else
        {
            textoAllLevels.SetActive(true);
        }
    }

    public void CerrarPanelVic()
    {
        panelVic.SetActive(false);
    }
}
