// Stand-in for the Unity engine: 2D physics parts (not simulated), renderers, animation and audio, kept as data.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// Ignores the transform's rotation, unlike Unity's BoxCollider2D, whose box turns with the
        /// object.
        /// </summary>
        internal bool Contiene(Vector2 p)
        {
            var s = transform.localScale;
            Vector2 centro = transform.position + new Vector3(offset.x * s.x, offset.y * s.y);
            return Math.Abs(p.x - centro.x) <= size.x * s.x / 2 && Math.Abs(p.y - centro.y) <= size.y * s.y / 2;
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>Only the point cast that the scripts make: the first enabled box collider that holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
        {
            collider = Motor.Componentes().OfType<BoxCollider2D>().FirstOrDefault(c => c.enabled && c.Contiene(origin))
        };
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public Vector2 velocity;
    }

    public class SurfaceEffector2D : Behaviour
    {
        public float speed;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class LineRenderer : Behaviour
    {
        public float startWidth;
        public int numPositions;
        public List<Vector3> posiciones = new List<Vector3>();

        public void SetPosition(int index, Vector3 position)
        {
            while (posiciones.Count <= index) posiciones.Add(default);
            posiciones[index] = position;
        }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> estados = new Dictionary<string, AnimationState>();
        public string reproduciendo;

        public AnimationState this[string name] => estados.TryGetValue(name, out var e) ? e : estados[name] = new AnimationState();
        public void Play(string animation = "default") => reproduciendo = animation;
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        public void Play()
        {
            if (!mute) Console.WriteLine("sound: " + clip?.name);
        }

        /// <summary>
        /// Empty in this stub; Unity's AudioSource.Stop stops the clip that is playing.
        /// </summary>
        public void Stop() { }
    }
}
