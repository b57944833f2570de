// Stand-in for the Unity engine: the player loop (messages, frames, coroutines, scenes, prefab copies, touches).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>The Unity player's part that the example plays: register scenes, mark prefabs, run frames, report touches.</summary>
    public static class Motor
    {
        internal static List<GameObject> vivos = new List<GameObject>();
        internal static bool construyendo, enFrame;
        internal static string escena;
        internal static int pendiente = -1;
        static Dictionary<int, (string nombre, Action construye)> escenas = new Dictionary<int, (string, Action)>();
        static List<(MonoBehaviour dueno, IEnumerator rutina, float hasta)> corrutinas = new List<(MonoBehaviour, IEnumerator, float)>();

        public static List<GameObject> Objetos => vivos.ToList();
        internal static IEnumerable<GameObject> Activos() => vivos.Where(o => o.activeInHierarchy);
        internal static List<Component> Componentes() => Activos().SelectMany(o => o.componentes).ToList();

        public static void Reinicia()
        {
            foreach (var o in vivos.ToList()) Destruye(o);
            escenas.Clear();
            corrutinas.Clear();
            pendiente = -1;
            Time.time = 0;
            Advertisements.Advertisement.resultado = Advertisements.ShowResult.Finished;
        }

        public static void Escena(int indice, string nombre, Action construye) => escenas[indice] = (nombre, construye);

        public static void Prefab(GameObject o)
        {
            vivos.Remove(o);
            foreach (Transform h in o.transform) Prefab(h.gameObject);
        }

        internal static void Carga(int indice)
        {
            foreach (var o in vivos.Where(o => !o.transform.parent && !o.conservado).ToList()) Destruye(o);
            escena = escenas[indice].nombre;
            int desde = vivos.Count;
            construyendo = true;
            escenas[indice].construye();
            construyendo = false;
            foreach (var o in vivos.Skip(desde).Where(o => !o.transform.parent).ToList())
                if (o && o.activeInHierarchy) Despierta(o);
        }

        /// <summary>
        /// Unlike Unity, this frame sends no FixedUpdate or LateUpdate and runs no physics.
        /// Collisions reach scripts only through Toca.
        /// </summary>
        public static void Frame(Action accion = null)
        {
            enFrame = true;
            Time.time += Time.deltaTime;
            var lista = Componentes().OfType<MonoBehaviour>().ToList();
            foreach (var b in lista)
                if (Activo(b) && !b.iniciado) { b.iniciado = true; Envia(b, "Start"); }
            accion?.Invoke();
            foreach (var b in lista)
                if (Activo(b) && b.iniciado) Envia(b, "Update");
            var ahora = corrutinas;
            corrutinas = new List<(MonoBehaviour, IEnumerator, float)>();
            foreach (var c in ahora)
                if (c.dueno && c.dueno.gameObject.activeInHierarchy)
                    if (Time.time + 1e-4f >= c.hasta) Avanza(c.dueno, c.rutina); else corrutinas.Add(c);
            Input.abajo = Input.arriba = false;
            enFrame = false;
            // The scene load requested during the frame runs here, after the frame ends.
            if (pendiente >= 0)
            {
                int indice = pendiente;
                pendiente = -1;
                Carga(indice);
            }
        }

        public static void Toca(GameObject a, GameObject b)
        {
            var ca = a.GetComponent<Collider2D>();
            var cb = b.GetComponent<Collider2D>();
            foreach (var (yo, otro, col) in new[] { (a, b, cb), (b, a, ca) })
                foreach (var m in yo.componentes.OfType<MonoBehaviour>().ToList())
                    if (ca.isTrigger || cb.isTrigger) Envia(m, "OnTriggerEnter2D", col);
                    else Envia(m, "OnCollisionEnter2D", new Collision2D { gameObject = otro });
        }

        static bool Activo(MonoBehaviour b) => b && b.enabled && b.despierto && b.gameObject.activeInHierarchy;

        internal static MethodInfo Metodo(object o, string nombre) =>
            o.GetType().GetMethod(nombre, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        static void Envia(MonoBehaviour b, string mensaje, params object[] args) =>
            Metodo(b, mensaje)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal static void Despierta(GameObject o)
        {
            foreach (var b in o.componentes.OfType<MonoBehaviour>().ToList())
            {
                if (!b.despierto)
                {
                    b.despierto = true;
                    Envia(b, "Awake");
                }
                // Stops if Awake destroyed the object, so the remaining behaviours get no
                // messages.
                if (o.destruido) return;
                if (b.enabled) Envia(b, "OnEnable");
            }
            foreach (Transform h in o.transform)
                if (h.gameObject.activeSelf) Despierta(h.gameObject);
        }

        /// <summary>
        /// Unlike Unity, which destroys at the end of the frame, removal here is immediate, and no
        /// OnDisable or OnDestroy is sent.
        /// </summary>
        internal static void Destruye(GameObject o)
        {
            o.destruido = true;
            vivos.Remove(o);
            o.transform.parent = null;
            foreach (Transform h in o.transform) Destruye(h.gameObject);
        }

        internal static void Corrutina(MonoBehaviour dueno, IEnumerator rutina) => Avanza(dueno, rutina);

        static void Avanza(MonoBehaviour dueno, IEnumerator rutina)
        {
            if (rutina.MoveNext())
                corrutinas.Add((dueno, rutina, rutina.Current is WaitForSeconds w ? Time.time + w.segundos : Time.time));
        }

        /// <summary>
        /// Copies every instance field declared on each component type, private ones included.
        /// Unity copies only serialized fields. References into the copied hierarchy are remapped
        /// to the copies.
        /// </summary>
        internal static GameObject Copia(GameObject original, Transform padre, Vector3? posicion = null, Quaternion? rotacion = null)
        {
            var mapa = new Dictionary<Object, Object>();
            var copia = Clona(original, padre, mapa);
            foreach (var (antes, despues) in mapa)
                if (antes is Component && !(antes is Transform))
                    for (var t = antes.GetType(); t != typeof(Object); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            f.SetValue(despues, Mapea(f.GetValue(antes), mapa));
            copia.name = original.name + "(Clone)";
            if (posicion is Vector3 p) copia.transform.position = p;
            if (rotacion is Quaternion r) copia.transform.rotation = r;
            if (copia.activeInHierarchy) Despierta(copia);
            return copia;
        }

        static GameObject Clona(GameObject o, Transform padre, Dictionary<Object, Object> mapa)
        {
            var c = new GameObject(o.name) { tag = o.tag, activeSelf = o.activeSelf };
            c.transform.parent = padre;
            c.transform.localPosition = o.transform.localPosition;
            c.transform.localScale = o.transform.localScale;
            c.transform.localEulerAngles = o.transform.localEulerAngles;
            mapa[o] = c;
            mapa[o.transform] = c.transform;
            foreach (var k in o.componentes)
            {
                var n = (Component)Activator.CreateInstance(k.GetType());
                c.componentes.Add(n);
                mapa[k] = n;
            }
            foreach (Transform h in o.transform) Clona(h.gameObject, c.transform, mapa);
            return c;
        }

        static object Mapea(object v, Dictionary<Object, Object> mapa)
        {
            switch (v)
            {
                case Object o when mapa.TryGetValue(o, out var copia):
                    return copia;
                case Delegate d when d.Target is Object o && mapa.TryGetValue(o, out var copia):
                    return Delegate.CreateDelegate(d.GetType(), copia, d.Method);
                case UnityEvent e:
                    return new UnityEvent { llamadas = (List<UnityAction>)Mapea(e.llamadas, mapa) };
                case IList lista when lista.GetType().IsGenericType:
                    var nueva = (IList)Activator.CreateInstance(lista.GetType());
                    foreach (var x in lista) nueva.Add(Mapea(x, mapa));
                    return nueva;
                default:
                    return v;
            }
        }
    }
}
