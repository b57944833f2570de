// Stand-in for the Unity engine: objects, components, behaviours and transforms, as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string nombre;
        internal bool destruido;
        internal virtual bool Muerto => destruido;

        public string name { get => this is Component c ? c.gameObject.nombre : nombre; set => nombre = value; }

        static bool Nulo(Object o) => o is null || o.Muerto;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Nulo(a) && Nulo(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Nulo(o);

        public static GameObject Instantiate(GameObject original) => Motor.Copia(original, null);
        public static GameObject Instantiate(GameObject original, Transform parent) => Motor.Copia(original, parent);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent) =>
            Motor.Copia(original, parent, position, rotation);

        /// <summary>
        /// Casts to GameObject, so destroying a component throws here. Unity removes just that
        /// component.
        /// </summary>
        public static void Destroy(Object o) => Motor.Destruye((GameObject)o);
        public static void DontDestroyOnLoad(Object o)
        {
            var t = (o as GameObject ?? ((Component)o).gameObject).transform;
            while (t.parent) t = t.parent;
            t.gameObject.conservado = true;
        }

        public static T FindObjectOfType<T>() => Motor.Componentes().OfType<T>().FirstOrDefault();
        public static Object[] FindObjectsOfType(Type tipo) => Motor.Componentes().Where(tipo.IsInstanceOfType).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool conservado;
        internal List<Component> componentes = new List<Component>();
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Motor.vivos.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool antes = activeInHierarchy;
            activeSelf = value;
            // Only activation sends messages here. Unlike Unity, deactivating sends no OnDisable.
            if (!antes && activeInHierarchy && !Motor.construyendo && Motor.vivos.Contains(this)) Motor.Despierta(this);
        }

        /// <summary>
        /// Unlike Unity, which calls Awake at once on an active object, no Awake is sent here.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            componentes.Add(c);
            return c;
        }

        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.hijos.Select(h => h.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public static GameObject Find(string name) => Motor.Activos().FirstOrDefault(o => o.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Motor.Activos().Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool Muerto => destruido || gameObject.destruido;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool despierto, iniciado;

        public void StartCoroutine(IEnumerator routine) => Motor.Corrutina(this, routine);
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Motor.Metodo(this, methodName).Invoke(this, null));
    }

    public class Transform : Component, IEnumerable
    {
        Transform padre;
        internal List<Transform> hijos = new List<Transform>();
        public Vector3 localPosition, localEulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => padre;
            set { padre?.hijos.Remove(this); padre = value; value?.hijos.Add(this); }
        }

        public Vector3 position
        {
            // Adds the parent's position and ignores its rotation and scale, unlike Unity.
            get => padre ? padre.position + localPosition : localPosition;
            set => localPosition = padre ? value - padre.position : value;
        }

        public Vector3 eulerAngles
        {
            get => padre ? padre.eulerAngles + localEulerAngles : localEulerAngles;
            set => localEulerAngles = padre ? value - padre.eulerAngles : value;
        }

        public Quaternion rotation { get => new Quaternion { euler = eulerAngles }; set => eulerAngles = value.euler; }

        public Transform FindChild(string name) => hijos.FirstOrDefault(h => h.name == name);
        public IEnumerator GetEnumerator() => hijos.ToList().GetEnumerator();
    }
}
