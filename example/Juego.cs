// The Unity player's part: registers the scenes, loads scene 0, runs frames and takes the user's typed actions.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Juego
{
    /// <summary>
    /// The scenes must be registered before LoadScene(0), because Carga looks them up by index.
    /// Outside a frame, LoadScene builds the scene at once. The frame that follows then sends Start
    /// to the new objects.
    /// </summary>
    public static void Arranca()
    {
        Motor.Reinicia();
        Motor.Escena(0, "Home", Home);
        Motor.Escena(1, "InGame", InGame);
        SceneManager.LoadScene(0);
        Motor.Frame();
    }

    /// <summary>One action (click NAME, down/drag/up X Y, touch A B, place NAME X Y, speed NAME VX VY, wait SECONDS, show), then its frames.</summary>
    public static void Ejecuta(string linea)
    {
        // Empty entries are dropped, so a blank line gives an empty array. FirstOrDefault then
        // returns null and the method returns without running a frame.
        var p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Action accion = null;
        // An action runs in the first frame, and one more frame follows so that its effects reach
        // Update and coroutines.
        int frames = 2;
        try
        {
            // Numbers are read with the invariant culture, so "1.5" is read the same in every
            // locale.
            float N(int i) => float.Parse(p[i], CultureInfo.InvariantCulture);
            // Finds only active objects, and takes the first match by name. An unknown name counts
            // as an unreadable line.
            GameObject O(int i) => GameObject.Find(p[i]) ?? throw new ArgumentException(p[i]);
            switch (p.FirstOrDefault())
            {
                case null:
                    return;
                case "click":
                    // Picks the first live, active object with this name that has a Button.
                    // Buttons on hidden panels cannot be clicked.
                    var boton = Motor.Objetos.FirstOrDefault(o => o.name == p[1] && o.activeInHierarchy && o.GetComponent<Button>() != null)
                        ?? throw new ArgumentException(p[1]);
                    accion = () =>
                    {
                        // The clicked object is set as the current selection before the handlers
                        // run, so they can read which button was pressed.
                        EventSystem.current.currentSelectedGameObject = boton;
                        boton.GetComponent<Button>().onClick.Invoke();
                    };
                    break;
                case "down":
                case "drag":
                case "up":
                    Input.mousePosition = new Vector3(N(1), N(2));
                    // "drag" only moves the pointer. "down" and "up" also set the button state,
                    // which Frame clears at its end.
                    if (p[0] != "drag") Input.Boton(p[0] == "down");
                    break;
                case "touch":
                    var (a, b) = (O(1), O(2));
                    accion = () => Motor.Toca(a, b);
                    break;
                case "place":
                    var (objeto, posicion) = (O(1), new Vector3(N(2), N(3)));
                    accion = () => objeto.transform.position = posicion;
                    break;
                case "speed":
                    var (cuerpo, velocidad) = (O(1).GetComponent<Rigidbody2D>(), new Vector2(N(2), N(3)));
                    accion = () => cuerpo.velocity = velocidad;
                    break;
                case "wait":
                    // The wait is turned into a frame count. With a deltaTime of 0.02, "wait 1"
                    // gives 50 frames, and "wait 0" still gives 1.
                    frames = Math.Max(1, (int)Math.Round(N(1) / Time.deltaTime));
                    break;
                case "show":
                    foreach (var raiz in Motor.Objetos.Where(o => !o.transform.parent)) Muestra(raiz.transform, "");
                    break;
                default:
                    throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine("cannot read: " + linea);
            return;
        }
        // The action runs inside the first frame, after Start and before Update.
        Motor.Frame(accion);
        for (int i = 1; i < frames; i++) Motor.Frame();
    }

    /// <summary>
    /// Prints the tree with two more spaces per level of depth. An inactive object is skipped
    /// together with its whole subtree.
    /// </summary>
    static void Muestra(Transform t, string sangria)
    {
        if (!t.gameObject.activeSelf) return;
        var texto = t.GetComponent<Text>();
        // When an object has both, the Image sprite is shown rather than the SpriteRenderer
        // sprite.
        var sprite = t.GetComponent<Image>()?.sprite ?? t.GetComponent<SpriteRenderer>()?.sprite;
        Console.WriteLine(sangria + t.name + (texto ? " \"" + texto.text + "\"" : "") + (sprite ? " [" + sprite.name + "]" : ""));
        foreach (Transform h in t) Muestra(h, sangria + "  ");
    }
}
