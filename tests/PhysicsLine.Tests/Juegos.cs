/*
 * Drives the game through Juego.Ejecuta with the same typed actions the example reads from the
 * console, then checks scenes, live objects, saved PlayerPrefs and printed lines. Inicia clears
 * PlayerPrefs, seeds the given keys, restarts the game and runs a semicolon-separated batch. Nivel
 * builds on it by unlocking up to level n and clicking that level's button. Haz sends Console
 * output to a fresh writer per batch, so each returned string holds only the sound, ad and url
 * lines of that batch. Because the game, PlayerPrefs, Console and Advertisement.resultado are all
 * static, test parallelization is turned off for the assembly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of the game, started as the example starts it and played by its typed actions.</summary>
public class Juegos
{
    /// <summary>
    /// A press, two drags and a release along y = 500; G3 shows it leaves a three-point normal line
    /// that costs 2 m (10m down to 8m), so each segment costs 1 m.
    /// </summary>
    const string Traza = "down 400 500; drag 460 500; drag 520 500; up 520 500";
    /// <summary>
    /// Same shape as Traza at y = 300, so a second line can be drawn apart from the first.
    /// </summary>
    const string Traza2 = "down 400 300; drag 460 300; drag 520 300; up 520 300";
    /// <summary>
    /// G10 shows the win panel appears only after a one-second wait, so 1.2 s is enough to reach
    /// it.
    /// </summary>
    const string Gana = "touch Personaje Final; wait 1.2";

    /// <summary>
    /// Keys are written after DeleteAll and before Arranca, so the restarted game starts from
    /// exactly these saved values.
    /// </summary>
    static string Inicia(string acciones = "", params (string clave, int valor)[] guardado)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (clave, valor) in guardado) PlayerPrefs.SetInt(clave, valor);
        Juego.Arranca();
        return Haz(acciones);
    }

    /// <summary>
    /// Prepends ("nivelActual", n - 1) so level n is open; for example, Nivel(2) saves 1. A
    /// caller's own nivelActual is written later and wins, as the ("nivelActual", 40) in G11 relies
    /// on.
    /// </summary>
    static string Nivel(int n, string acciones = "", params (string, int)[] guardado) =>
        Inicia($"click {n}; {acciones}", guardado.Prepend(("nivelActual", n - 1)).ToArray());

    static string Haz(string acciones)
    {
        var salida = new StringWriter();
        Console.SetOut(salida);
        // Split keeps the leading spaces of each action, and Nivel's default empty actions leave a
        // blank last entry; Ejecuta receives these unchanged.
        foreach (var accion in acciones.Split(';')) Juego.Ejecuta(accion);
        return salida.ToString();
    }

    static GameObject G(string nombre) => GameObject.Find(nombre);
    static bool Activo(string nombre) => G(nombre) != null;
    /// <summary>
    /// Reaches the child through its parent and reads activeSelf, so a hidden child still gives
    /// false instead of a failed lookup.
    /// </summary>
    static bool Visible(string boton, string hijo) => G(boton).transform.FindChild(hijo).gameObject.activeSelf;
    static string Texto(string nombre) => G(nombre).GetComponent<Text>().text;
    static string Escena => SceneManager.GetActiveScene().name;
    static T F<T>() => UnityEngine.Object.FindObjectOfType<T>();
    /// <summary>
    /// Each drawn line is one direct child of GrupoLineas, which is why G3 expects exactly one.
    /// </summary>
    static Transform[] Lineas() => G("GrupoLineas").transform.Cast<Transform>().ToArray();

    [Fact]
    public void H1_los_botones_muestran_numero_candado_y_estrellas()
    {
        // With nivelActual 2, buttons 1 to 3 show their numbers and 4 shows its lock; level 1
        // saved with 2 stars shows star children 1 and 2 only.
        Inicia("", ("nivelActual", 2), ("1", 2));
        Assert.Equal("3", G("3").transform.FindChild("Numero").GetComponent<Text>().text);
        Assert.Equal((true, false), (Visible("3", "Numero"), Visible("3", "Candado")));
        Assert.Equal((false, true), (Visible("4", "Numero"), Visible("4", "Candado")));
        Assert.Equal((true, true, false), (Visible("1", "1"), Visible("1", "2"), Visible("1", "3")));
    }

    [Fact]
    public void H2_un_nivel_abierto_carga_InGame_con_sus_metros()
    {
        // nivelActual 3 opens level 4, whose meters are 11 normal, 6 fast and 0 bouncy.
        Inicia("click 4", ("nivelActual", 3));
        var global = F<GLOBALS>();
        Assert.Equal("InGame", Escena);
        Assert.Equal((4, 11, 6, 0), (global.contador, global.metrosNormal, global.metrosFast, global.metrosBouncy));
    }

    [Fact]
    public void H3_el_video_recompensado_abre_el_siguiente_nivel()
    {
        // The first batch only checks that closing hides the panel. The second watches the
        // rewarded video, which raises nivelActual from 0 to 1 and unlocks button 2.
        Inicia("click aPanelUnlockNextLevel; click cerrarPanelNextLevel");
        Assert.False(Activo("PanelNextLevel"));
        Assert.Contains("ad: rewardedVideo", Haz("click aPanelUnlockNextLevel; click verVideo"));
        Assert.Equal(1, PlayerPrefs.GetInt("nivelActual"));
        Assert.False(Visible("2", "Candado"));
    }

    [Fact]
    public void H2_H3_nivel_cerrado_video_saltado_o_fallido_y_todos_los_niveles_abiertos()
    {
        // With nothing saved, level 3 is locked, so the click stays on Home and opens the unlock
        // panel instead.
        Inicia("click 3");
        Assert.Equal("Home", Escena);
        Assert.True(Activo("PanelNextLevel"));
        foreach (var resultado in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            // A skipped or failed video must leave both the saved and the in-memory nivelActual at
            // 0.
            Advertisement.resultado = resultado;
            Assert.Contains("ad: rewardedVideo", Haz("click verVideo"));
            Assert.Equal((0, 0), (PlayerPrefs.GetInt("nivelActual"), F<ManagerHome>().nivelActual));
        }
        // nivelActual 39 opens all 40 levels (button n opens when n ≤ nivelActual + 1), so no
        // video is offered and the all-levels text shows instead.
        Assert.DoesNotContain("ad:", Inicia("click aPanelUnlockNextLevel; click verVideo", ("nivelActual", 39)));
        Assert.True(Activo("TextoAllLevels"));
    }

    [Fact]
    public void H4_el_volumen_silencia_cambia_de_boton_y_se_recuerda()
    {
        // Muting comes before opening the info panel, so its click prints no sound. GetInt's
        // default of 1 means the 0 read back was actually saved.
        Assert.DoesNotContain("sound:", Inicia("click Encendido; click aInfo"));
        Assert.True(F<AudioManager>().GetComponent<AudioSource>().mute && F<GLOBALS>().GetComponent<AudioSource>().mute);
        Assert.Equal(0, PlayerPrefs.GetInt("volumen", 1));
        // Restarts without clearing PlayerPrefs to check that the muted state is remembered.
        Juego.Arranca();
        Assert.Equal((true, false), (Activo("Apagado"), Activo("Encendido")));
        Assert.Contains("sound: clic", Haz("click Apagado"));
        Assert.False(F<GLOBALS>().GetComponent<AudioSource>().mute);
        Assert.Equal((false, true), (Activo("Apagado"), Activo("Encendido")));
    }

    [Fact]
    public void H5_el_panel_de_info_se_abre_y_se_cierra()
    {
        Inicia("click aInfo");
        Assert.True(Activo("PanelInfo"));
        Haz("click cerrarInfo");
        Assert.False(Activo("PanelInfo"));
    }

    [Fact]
    public void H6_el_panel_de_valorar_y_los_enlaces_a_la_tienda()
    {
        var salida = Inicia("click aRatePanel; click rateTheGame; click noAds; click formasAd; click blockBallAd");
        Assert.True(Activo("RatePanel"));
        foreach (var id in new[] { "selvilin.physicsline", "physics.dropcomplete", "draw.formas", "block.ballarcade" })
            Assert.Contains("url: market://details?id=com." + id, salida);
        Haz("click cerrarRatePanel");
        Assert.False(Activo("RatePanel"));
    }

    [Fact]
    public void H7_todas_las_estrellas_muestran_la_victoria_una_vez()
    {
        // Three stars saved for each of the 40 levels shows the victory panel. After it is closed,
        // a restart without clearing PlayerPrefs must not show it again.
        Inicia("", Enumerable.Range(1, 40).Select(n => (n.ToString(), 3)).ToArray());
        Assert.True(Activo("PanelVictoria"));
        Haz("click CerrarPanelVic");
        Assert.False(Activo("PanelVictoria"));
        Juego.Arranca();
        Assert.False(Activo("PanelVictoria"));
    }

    [Fact]
    public void H8_camara_animacion_y_parpadeo_en_Home()
    {
        Inicia();
        Assert.Equal(8f, Camera.main.orthographicSize);
        Assert.Equal(0.8f, F<AnimacionHome>().anim["PersonajeHome"].speed);
        Assert.False(Activo("Parpados"));
        // Steps up to 60 waits of 0.1 s and passes once Parpados is active after a step that
        // printed nothing.
        Assert.Contains(Enumerable.Range(0, 60), _ => Haz("wait 0.1") == "" && Activo("Parpados"));
    }

    [Fact]
    public void G1_el_nivel_empieza_con_sus_metros_y_un_anuncio_cada_cuatro()
    {
        // With videoAd saved as 3, this entry is the fourth and shows an interstitial; the next
        // entry, after Atras, shows none.
        var salida = Nivel(2, "", ("videoAd", 3));
        Assert.True(Activo("Nivel2(Clone)"));
        Assert.Equal(("0m", "6m", "0m"), (Texto("TextoNormal"), Texto("TextoFast"), Texto("TextoBouncy")));
        Assert.Equal((false, true, false), (Activo("Btn_Normal"), Activo("Btn_Fast"), Activo("Btn_Bouncy")));
        // Level 2 only offers the fast line, and index 1 is fast (G2 shows 0 is normal).
        Assert.Equal(1, F<LineCreator>().MetrosSeleccionados);
        Assert.Contains("ad: interstitial", salida);
        Assert.DoesNotContain("ad:", Haz("click Atras; click 2"));
    }

    [Fact]
    public void G2_los_botones_eligen_el_tipo_de_linea()
    {
        // Draws a line after choosing the bouncy type; only the bouncy meters change.
        Nivel(6, "click Btn_Bouncy; " + Traza);
        Assert.Equal(("11m", "6m", "3m"), (Texto("TextoNormal"), Texto("TextoFast"), Texto("TextoBouncy")));
        Haz("click Btn_Fast");
        Assert.Equal(1, F<LineCreator>().MetrosSeleccionados);
        Haz("click Btn_Normal");
        Assert.Equal(0, F<LineCreator>().MetrosSeleccionados);
    }

    [Fact]
    public void G3_arrastrar_dibuja_una_linea_que_gasta_metros()
    {
        Assert.Contains("sound: boli", Nivel(1, Traza));
        var linea = Lineas().Single();
        Assert.Equal("normal", linea.gameObject.tag);
        Assert.Equal(3, linea.GetComponent<LineRenderer>().numPositions);
        Assert.Equal("8m", Texto("TextoNormal"));
    }

    [Fact]
    public void G3_pulsar_sin_mover_sobre_los_botones_o_sin_metros_no_dibuja()
    {
        // A press without movement draws nothing, and neither does a drag that starts over the
        // buttons at y = 40.
        Nivel(1, "down 400 500; up 400 500; down 640 40; drag 700 40; up 700 40");
        Assert.Empty(Lineas());
        // Thirteen points from x 100 to 820 are offered, but level 1's 10 normal meters at 1 m per
        // segment allow only 10 segments, so 11 positions.
        Haz("down 100 500; " + string.Join("; ", Enumerable.Range(1, 12).Select(i => $"drag {100 + 60 * i} 500")) + "; up 820 500");
        Assert.Equal(11, Lineas().Single().GetComponent<LineRenderer>().numPositions);
        Assert.Equal("0m", Texto("TextoNormal"));
        // With 0m left, this trace adds no line.
        Haz(Traza2);
        Assert.Single(Lineas());
    }

    [Fact]
    public void G4_deshacer_y_borrar_devuelven_los_metros()
    {
        // Undoing the second line refunds its 2 m. Erasing all refunds everything, back to 10m,
        // and so does undoing a lone line.
        Nivel(1, Traza + "; " + Traza2 + "; click EliminarUltimaLinea");
        Assert.Single(Lineas());
        Assert.Equal("8m", Texto("TextoNormal"));
        Haz(Traza2 + "; click ElminarTodasLasLineas");
        Assert.Empty(Lineas());
        Assert.Equal("10m", Texto("TextoNormal"));
        Haz(Traza + "; click EliminarUltimaLinea");
        Assert.Empty(Lineas());
        Assert.Equal("10m", Texto("TextoNormal"));
    }

    [Fact]
    public void G5_jugar_y_reintentar()
    {
        Nivel(1, "click PlayRetry");
        var personaje = G("Personaje");
        Assert.Equal(RigidbodyType2D.Dynamic, personaje.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal("pause", G("PlayRetry").GetComponent<Image>().sprite.name);
        // Tilts, moves and scores a star before the retry, so the retry must reset position,
        // rotation, body type, icon, star and count.
        personaje.transform.eulerAngles = new Vector3(0, 0, 45);
        Haz("place Personaje 2 -3; touch Personaje Estrella01; wait 1; click PlayRetry; wait 1");
        Assert.Equal((-10f, 4f, 0f), (personaje.transform.position.x, personaje.transform.position.y, personaje.transform.eulerAngles.z));
        Assert.Equal(RigidbodyType2D.Kinematic, personaje.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal("play", G("PlayRetry").GetComponent<Image>().sprite.name);
        Assert.True(Activo("Estrella01"));
        Assert.Equal(0, F<ManagerInGame>().contadorEstrellas);
    }

    [Fact]
    public void G6_el_personaje_que_sale_del_nivel_vuelve_al_inicio()
    {
        // y = -13 lies below the level; after a wait the character is back at (-10, 4) with play
        // stopped.
        Nivel(1, "click PlayRetry; place Personaje 0 -13; wait 1");
        Assert.Equal((-10f, 4f), (G("Personaje").transform.position.x, G("Personaje").transform.position.y));
        Assert.False(F<ManagerInGame>().playRetry);
    }

    [Fact]
    public void G7_tocar_una_estrella_la_cuenta_y_la_desvanece()
    {
        // Touching a star prints its sound, counts it, spawns a particle and disables its
        // collider. It then grows and fades, and is gone after a second.
        var salida = Nivel(1, "touch Personaje Estrella02");
        var estrella = G("Estrella02");
        Assert.Contains("sound: estrella", salida);
        Assert.Equal(1, F<ManagerInGame>().contadorEstrellas);
        Assert.True(Activo("ParticulaEstrella(Clone)"));
        Assert.False(estrella.GetComponent<BoxCollider2D>().enabled);
        Assert.True(estrella.transform.localScale.x > 1 && estrella.GetComponent<SpriteRenderer>().color.a < 1);
        Haz("wait 1");
        Assert.False(Activo("Estrella02"));
    }

    [Fact]
    public void G8_un_teleport_lleva_al_otro_sin_rebote()
    {
        // Entering A jumps to B at x 5, and the touch on B that follows at once is ignored. After
        // a second, B sends the character back to A at x -4.
        Nivel(3, "touch Personaje TeleportA; touch Personaje TeleportB");
        Assert.Equal(5f, G("Personaje").transform.position.x);
        Haz("wait 1; touch Personaje TeleportB");
        Assert.Equal(-4f, G("Personaje").transform.position.x);
    }

    [Fact]
    public void G9_la_linea_rapida_limita_la_velocidad()
    {
        // A speed of ±25 on the fast line leaves the effector at ±18 in the same direction.
        Nivel(2, Traza + "; speed Personaje 25 0");
        var efector = G("Linea_fast(Clone)").GetComponent<SurfaceEffector2D>();
        Assert.Equal(18f, efector.speed);
        Haz("speed Personaje -25 0");
        Assert.Equal(-18f, efector.speed);
    }

    [Fact]
    public void G10_llegar_a_la_meta_gana()
    {
        // Winning gives the sound, both particles and the winning sprite at once, but the panel
        // only after the wait.
        var salida = Nivel(1, "touch Personaje Final");
        Assert.Contains("sound: ganado", salida);
        Assert.True(Activo("ParticulaGanado(Clone)") && Activo("ParticulaGanado2(Clone)"));
        Assert.Equal("ganado", G("Personaje").GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(Activo("PanelGanado(Clone)"));
        Haz("wait 1");
        Assert.True(Activo("PanelGanado(Clone)"));
    }

    [Fact]
    public void G11_el_panel_de_victoria_muestra_y_guarda_las_estrellas()
    {
        // After 1.8 s only the first earned star shows; 1.5 s more shows the rest with their
        // sound. Three stars are saved under "1", and level 2 is opened.
        Nivel(1, "touch Personaje Estrella01; touch Personaje Estrella02; touch Personaje Estrella03; touch Personaje Final; wait 1.8");
        Assert.Equal("Level 1", Texto("Titulo"));
        Assert.Equal((true, false), (Activo("Estrella1"), Activo("Estrella2")));
        Assert.Contains("sound: todasLasEstrellas", Haz("wait 1.5"));
        Assert.True(Activo("Estrella2") && Activo("Estrella3"));
        Assert.False(Activo("RatePanel"));
        Assert.Equal((3, 1), (PlayerPrefs.GetInt("1"), PlayerPrefs.GetInt("nivelActual")));
        // SiguienteNivel loads level 2; RetryLevel replays it without the panel, and ANiveles
        // returns to Home.
        Haz("click SiguienteNivel");
        Assert.True(Activo("Nivel2(Clone)"));
        Haz(Gana + "; click RetryLevel");
        Assert.True(Activo("Nivel2(Clone)") && !Activo("PanelGanado(Clone)"));
        Haz(Gana + "; click ANiveles");
        Assert.Equal("Home", Escena);
    }

    [Fact]
    public void G11_valorar_solo_en_20_y_38_y_el_ultimo_nivel_vuelve_a_Home()
    {
        // The ("nivelActual", 40) written after Nivel's own value opens every level, so 38 and 40
        // can be clicked later.
        Nivel(20, Gana, ("nivelActual", 40));
        Assert.True(Activo("RatePanel"));
        Assert.Contains("url: https://play.google.com/", Haz("click rateTheGame; click cerrarRatePanel"));
        Assert.False(Activo("RatePanel"));
        // Winning level 20 again after a retry does not reopen the rate panel.
        Haz("click RetryLevel; " + Gana);
        Assert.False(Activo("RatePanel"));
        Haz("click ANiveles; click 38; " + Gana);
        Assert.True(Activo("RatePanel"));
        // SiguienteNivel after the last level goes back to Home.
        Haz("click ANiveles; click 40; " + Gana + "; click SiguienteNivel");
        Assert.Equal("Home", Escena);
    }

    [Fact]
    public void G12_atras_vuelve_a_Home()
    {
        Nivel(1, "click Atras");
        Assert.Equal("Home", Escena);
    }

    [Fact]
    public void G13_el_tutorial_del_nivel_1()
    {
        // Level 1 shows the tutorial. Drawing hides the line hint and switches the hand animation,
        // and pressing play removes the tutorial.
        Nivel(1);
        Assert.True(Activo("Lineas"));
        Haz(Traza);
        Assert.False(Activo("Lineas"));
        Assert.Equal("Mano02", G("Mano").GetComponent<Animation>().reproduciendo);
        Haz("click PlayRetry");
        Assert.False(Activo("Tutorial"));
    }

    [Fact]
    public void G14_los_botones_y_los_paneles_suenan()
    {
        // Opening the info panel prints both the button click and the panel sound.
        var salida = Inicia("click aInfo");
        Assert.Contains("sound: panel", salida);
        Assert.Contains("sound: clic", salida);
    }
}
