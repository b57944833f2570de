// The scenes and prefabs that the Unity editor would hold, built in code with blank placeholder art and sounds.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Juego
{
    /// <summary>
    /// Number of levels built. Both loops in Home run n = 1..40, so index n-1 of niveles, of each
    /// metros list and of botonesNiveles all belong to level n.
    /// </summary>
    const int numeroNiveles = 40;

    /// <summary>
    /// Builds scene 0. Juego.Arranca registers it with Motor.Escena, and Motor.Carga runs it while
    /// construyendo is set.
    /// </summary>
    static void Home()
    {
        var global = Nuevo("GLOBALS").AddComponent<GLOBALS>();
        global.gameObject.AddComponent<AudioSource>().clip = Clip("musica");
        global.niveles = new List<GameObject>();
        global.metrosNormalList = new List<int>();
        global.metrosFastList = new List<int>();
        global.metrosBouncyList = new List<int>();
        // A single PanelGanado prefab is built here and shared. Every level's ComprobarGana points
        // at this same object.
        var panelGanado = PanelGanado();
        // The three particle prefabs are made once and shared by all levels. Nivel reads index 0
        // as the star particle and indexes 1 and 2 as the two win particles, so this order
        // matters.
        var particulas = new[] { "ParticulaEstrella", "ParticulaGanado", "ParticulaGanado2" }.Select(Prefab).ToArray();
        for (int n = 1; n <= numeroNiveles; n++)
        {
            global.niveles.Add(Nivel(n, panelGanado, particulas));
            // The allowance for normal lines uses integer division. For n = 9 it gives 10 + 9/4 =
            // 12, and for n = 40 it gives 20. Any level ending in 2 (2, 12, 22, 32) gets 0.
            global.metrosNormalList.Add(n % 10 == 2 ? 0 : 10 + n / 4);
            // Even levels allow 6 of the fast line and odd levels allow none.
            global.metrosFastList.Add(n % 2 == 0 ? 6 : 0);
            // Every third level (3, 6, …, 39) allows 5 of the bouncy line. These are the same
            // levels that Nivel gives teleports.
            global.metrosBouncyList.Add(n % 3 == 0 ? 5 : 0);
        }

        var audio = Nuevo("AudioManager");
        audio.AddComponent<AudioManager>();
        audio.AddComponent<AudioListener>();
        audio.AddComponent<AudioSource>();
        Nuevo("AdsManager").AddComponent<AdsManager>();
        Camara();

        var manager = Nuevo("ManagerHome").AddComponent<ManagerHome>();
        Nuevo("MusicaFondo").AddComponent<MusicaFondo>().musica = Clip("musica");
        // The character is placed at the root, at (0, -3). It gets the Home animation script on
        // top of the usual Player parts.
        var personaje = Personaje(null, 0, -3).gameObject;
        personaje.AddComponent<AnimacionHome>().anim = personaje.AddComponent<Animation>();

        var canvas = Nuevo("Canvas");
        // Each name here is used twice: as the button object's name and as the ManagerHome method
        // bound by reflection in Boton. Renaming either side breaks the click, or makes
        // CreateDelegate throw while the scene is built.
        foreach (var metodo in new[] { "aInfo", "aRatePanel", "noAds", "formasAd", "blockBallAd", "aPanelUnlockNextLevel" })
            Boton(canvas, manager, metodo);
        // The two volume buttons share one handler. They get distinct names so each can be found
        // by name and gets its own sprite, since Boton names the sprite after the object.
        manager.encendido = Boton(canvas, manager, "OnClickVolumeButton", "Encendido");
        manager.apagado = Boton(canvas, manager, "OnClickVolumeButton", "Apagado");
        manager.info = Panel("PanelInfo", canvas, manager, "cerrarInfo");
        manager.info.AddComponent<PlayAudioOnEnable>().audioToPlay = Clip("panel");
        manager.ratePanel = Panel("RatePanel", canvas, manager, "rateTheGame", "cerrarRatePanel");
        manager.panelNextLevel = Panel("PanelNextLevel", canvas, manager, "verVideo", "cerrarPanelNextLevel");
        // The text is a child of the next-level panel, so it shows only while that panel is
        // active.
        manager.textoAllLevels = Nuevo("TextoAllLevels", manager.panelNextLevel);
        manager.textoAllLevels.AddComponent<Text>().text = "All levels are open";
        manager.panelVic = Panel("PanelVictoria", canvas, manager, "CerrarPanelVic");

        manager.botonesNiveles = new List<GameObject>();
        for (int n = 1; n <= numeroNiveles; n++)
        {
            // Each level button is named by its number, so a typed "click 5" finds it. All of them
            // call aInGame, and NivelInfo carries the level number that the handler can read.
            var boton = Boton(canvas, manager, "aInGame", n.ToString());
            boton.AddComponent<NivelInfo>().numeroNivel = n;
            Nuevo("Numero", boton).AddComponent<Text>();
            Nuevo("Candado", boton).AddComponent<Image>().sprite = Arte("candado");
            // Three star images named "1", "2" and "3" start inactive under each level button.
            for (int e = 1; e <= 3; e++)
            {
                var estrella = Nuevo(e.ToString(), boton);
                estrella.AddComponent<Image>().sprite = Arte("estrella");
                estrella.SetActive(false);
            }
            manager.botonesNiveles.Add(boton);
        }
    }

    /// <summary>
    /// Builds scene 1, the play screen. It needs its own camera because loading a scene destroys
    /// every root object that is not kept.
    /// </summary>
    static void InGame()
    {
        Camara();
        var canvas = Nuevo("Canvas");
        Nuevo("CanvasParticulas");
        var creador = Nuevo("LineCreator").AddComponent<LineCreator>();
        creador.grupoLineas = Nuevo("GrupoLineas");
        // Holds one counter per line type. The order (normal, fast, bouncy) must match lineTypes
        // on the line that builds the line prefabs.
        creador.metros = new List<float> { 0, 0, 0 };
        creador.penMarkerSound = Clip("boli");
        creador.lineTypes = new[] { "normal", "fast", "bouncy" }.Select(Linea).ToList();

        var manager = Nuevo("ManagerInGame").AddComponent<ManagerInGame>();
        manager.textoNormal = Nuevo("TextoNormal", canvas).AddComponent<Text>();
        manager.textoFast = Nuevo("TextoFast", canvas).AddComponent<Text>();
        manager.TextoBouncy = Nuevo("TextoBouncy", canvas).AddComponent<Text>();
        manager.botonNormal = Boton(canvas, manager, "Btn_Normal");
        manager.botonFast = Boton(canvas, manager, "Btn_Fast");
        manager.botonBouncy = Boton(canvas, manager, "Btn_Bouncy");
        manager.play = Arte("play");
        manager.pause = Arte("pause");
        manager.botonPlayImage = Boton(canvas, manager, "PlayRetry").GetComponent<Image>();
        manager.botonPlayImage.sprite = manager.play;
        // These names must match the ManagerInGame methods exactly, spelling included, because
        // they are bound by name.
        foreach (var metodo in new[] { "EliminarUltimaLinea", "ElminarTodasLasLineas", "Atras" }) Boton(canvas, manager, metodo);
        // A root box at y = -7, sized 40 by 2 with scale 1. It covers x from -20 to 20 and y from
        // -8 to -6.
        Nuevo("BoxCollider", null, 0, -7).AddComponent<BoxCollider2D>().size = new Vector2(40, 2);
    }

    /// <summary>
    /// Builds level n as a prefab. Its objects leave the live list at the end, so only copies made
    /// by Instantiate take part in play.
    /// </summary>
    static GameObject Nivel(int n, GameObject panelGanado, GameObject[] particulas)
    {
        var nivel = Nuevo("Nivel" + n);
        Personaje(nivel, -10, 4);
        for (int i = 1; i <= 3; i++)
        {
            // Stars are named Estrella01 to Estrella03. They step down to the right: i = 1 is at
            // (-4, 1), i = 2 at (0, -1) and i = 3 at (4, -3).
            var estrella = Nuevo("Estrella0" + i, nivel, -8 + 4 * i, 3 - 2 * i);
            estrella.AddComponent<SpriteRenderer>().sprite = Arte("estrella");
            estrella.AddComponent<BoxCollider2D>().isTrigger = true;
            var script = estrella.AddComponent<Estrella>();
            script.particulaEstrella = particulas[0];
            script.estrellaSound = Clip("estrella");
        }

        // The goal trigger sits at (9, -4). It gets the shared win panel and win particles.
        var final = Nuevo("Final", nivel, 9, -4);
        final.AddComponent<BoxCollider2D>().isTrigger = true;
        var gana = final.AddComponent<ComprobarGana>();
        gana.panelGanado = panelGanado;
        gana.ParticulaGanado = particulas[1];
        gana.ParticulaGanado2 = particulas[2];
        gana.ganadoSound = Clip("ganado");

        // Only level 1 gets the tutorial object with its lines and animated hand.
        if (n == 1)
        {
            var tutorial = Nuevo("Tutorial", nivel).AddComponent<Tutorial>();
            tutorial.lineas = Nuevo("Lineas", tutorial.gameObject);
            tutorial.mano = Nuevo("Mano", tutorial.gameObject);
            tutorial.mano.AddComponent<Animation>();
        }
        // Levels 3, 6, …, 39 get a pair of teleports at x = -4 and x = 5, both at y = -2. They are
        // tagged "Teleport" so they can be found with FindGameObjectsWithTag.
        if (n % 3 == 0)
            foreach (var (nombre, x) in new[] { ("TeleportA", -4f), ("TeleportB", 5f) })
            {
                var teleport = Nuevo(nombre, nivel, x, -2);
                teleport.tag = "Teleport";
                teleport.AddComponent<BoxCollider2D>().isTrigger = true;
                teleport.AddComponent<Teleport>();
            }
        // Marks the whole level hierarchy as a prefab. None of its scripts get Start or Update,
        // and GameObject.Find cannot see them, until the level is copied.
        return Prefab(nivel);
    }

    static GameObject PanelGanado()
    {
        var o = Nuevo("PanelGanado");
        var panel = o.AddComponent<PanelGanado>();
        panel.sonidoEstrella = Clip("estrella");
        panel.todasLasEstrellas = Clip("todasLasEstrellas");
        Nuevo("Titulo", o).AddComponent<Text>();
        for (int e = 1; e <= 3; e++) Nuevo("Estrella" + e, o).AddComponent<Image>().sprite = Arte("estrella");
        foreach (var metodo in new[] { "RetryLevel", "ANiveles", "SiguienteNivel" }) Boton(o, panel, metodo);
        // The win panel has its own rate panel. Its buttons call PanelGanado's methods, not
        // ManagerHome's.
        panel.ratePanel = Panel("RatePanel", o, panel, "rateTheGame", "cerrarRatePanel");
        return Prefab(o);
    }

    /// <summary>
    /// Builds one line prefab per type, tagged with the type name. Only "fast" also gets
    /// FastDirection, which is handed its SurfaceEffector2D.
    /// </summary>
    static GameObject Linea(string tipo)
    {
        var o = Nuevo("Linea_" + tipo);
        o.tag = tipo;
        var linea = o.AddComponent<Line>();
        linea.lineRenderer = o.AddComponent<LineRenderer>();
        linea.edgeCol = o.AddComponent<EdgeCollider2D>();
        if (tipo == "fast") o.AddComponent<FastDirection>().se = o.AddComponent<SurfaceEffector2D>();
        return Prefab(o);
    }

    /// <summary>
    /// Builds the character under padre at local (x, y). The pose sprites are listed in the order
    /// quieto, derecha, izquierda, cayendo, ganado, which Player may index by position.
    /// </summary>
    static Player Personaje(GameObject padre, float x, float y)
    {
        var o = Nuevo("Personaje", padre, x, y);
        o.AddComponent<SpriteRenderer>();
        o.AddComponent<BoxCollider2D>();
        var player = o.AddComponent<Player>();
        player.rb = o.AddComponent<Rigidbody2D>();
        player.poses = new[] { "quieto", "derecha", "izquierda", "cayendo", "ganado" }.Select(Arte).ToList();
        player.parpados = Nuevo("Parpados", o);
        return player;
    }

    static void Camara()
    {
        var o = Nuevo("Main Camera");
        var camara = o.AddComponent<Camera>();
        camara.pixelWidth = 1280;
        camara.pixelHeight = 720;
        o.AddComponent<CameraSize>();
        o.AddComponent<Animation>();
    }

    /// <summary>
    /// Adds one button per method name, each named after its method and wired to destino.
    /// </summary>
    static GameObject Panel(string nombre, GameObject padre, MonoBehaviour destino, params string[] metodos)
    {
        var o = Nuevo(nombre, padre);
        foreach (var metodo in metodos) Boton(o, destino, metodo);
        return o;
    }

    /// <summary>A button whose onClick calls destino.metodo (as wired in the inspector) and plays the click sound.</summary>
    static GameObject Boton(GameObject padre, MonoBehaviour destino, string metodo, string nombre = null)
    {
        // Without an explicit name, the button is named after its method. The sprite takes the
        // object's name either way.
        var o = Nuevo(nombre ?? metodo, padre);
        o.AddComponent<Image>().sprite = Arte(o.name);
        // Binds by method name to an instance method of destino that takes no arguments and
        // returns void. A missing method or a different signature throws here while the scene is
        // being built, not at click time.
        o.AddComponent<Button>().onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), destino, metodo));
        o.AddComponent<PlayAudioOnClick>().audioToPlay = Clip("clic");
        return o;
    }

    /// <summary>
    /// The GameObject constructor adds the new object to the live list. x and y are local to padre,
    /// or world coordinates when there is no parent.
    /// </summary>
    static GameObject Nuevo(string nombre, GameObject padre = null, float x = 0, float y = 0)
    {
        var o = new GameObject(nombre);
        o.transform.parent = padre?.transform;
        o.transform.localPosition = new Vector3(x, y);
        return o;
    }

    /// <summary>
    /// Creates an empty named object and marks it as a prefab at once.
    /// </summary>
    static GameObject Prefab(string nombre) => Prefab(Nuevo(nombre));

    /// <summary>
    /// Removes o and all its children from the live list, then returns the same object for fields
    /// to reference.
    /// </summary>
    static GameObject Prefab(GameObject o)
    {
        Motor.Prefab(o);
        return o;
    }

    /// <summary>
    /// Every call makes a new asset that is distinct from earlier ones with the same name. Only the
    /// name is carried, and the "show" command prints it.
    /// </summary>
    static Sprite Arte(string nombre) => new Sprite { name = nombre };
    static AudioClip Clip(string nombre) => new AudioClip { name = nombre };
}
