// Stand-in for the Unity engine, not the engine: time, input, logging, 2D physics bodies and boxes,
// animator, sprite, camera and sound records, as plain as the scripts allow.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { LeftArrow, RightArrow, UpArrow, LeftShift, Escape, X, Z }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Host.held.Contains(key) && !Host.was.Contains(key);

        public static float GetAxisRaw(string axisName) =>
            axisName == "Horizontal" ? (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0) : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector2 extents => Vector2.zero;

        internal bool Overlaps(Collider2D other)
        {
            var d = transform.position - other.transform.position;
            return Math.Abs(d.x) < extents.x + other.extents.x && Math.Abs(d.y) < extents.y + other.extents.y;
        }
    }

    /// <summary>A box of size, centred on its object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 extents => size * 0.5f;
    }

    public static class Physics2D
    {
        /// <summary>The first enabled collider in the mask whose box comes within radius of point.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Host.Colliders().FirstOrDefault(c =>
            {
                var p = c.transform.position;
                float dx = Math.Max(Math.Abs(point.x - p.x) - c.extents.x, 0), dy = Math.Max(Math.Abs(point.y - p.y) - c.extents.y, 0);
                return (layerMask & (1 << c.gameObject.layer)) != 0 && dx * dx + dy * dy <= radius * radius;
            });
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && v;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Vector2 size;
        public Bounds bounds => new Bounds { size = size };
    }

    /// <summary>Orthographic, looking down z, with the viewport spanning 0..1 on each axis.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5, aspect = 16f / 9f;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Host.heard.Add(clip.name);
    }
}
