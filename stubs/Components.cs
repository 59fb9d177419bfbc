// Stand-in for Unity's built-in components (Camera, SpriteRenderer, Sprite, Animator, ParticleSystem,
// CanvasGroup, AudioSource, SortingLayer): they hold their state and draw or play nothing; not a
// port of Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (screen.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (screen.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 c = transform.position;
            return new Vector3(((world.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((world.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, world.z - c.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    /// <summary>A sprite asset; the art is not here, so each one is a named blank.</summary>
    public class Sprite : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public static class SortingLayer
    {
        static readonly List<string> layers = new List<string> { "Default" };

        public static int NameToID(string name)
        {
            if (!layers.Contains(name)) layers.Add(name);
            return layers.IndexOf(name);
        }
    }

    /// <summary>Keeps its parameters and the last state asked for; plays nothing.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public string playedState { get; private set; }

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void Play(string stateName) => playedState = stateName;

        public void Rebind()
        {
            bools.Clear();
            playedState = null;
        }
    }

    /// <summary>Alive for duration seconds after it starts, which is when its object is enabled.</summary>
    public class ParticleSystem : Component
    {
        float startTime;

        public float duration { get; set; } = 1;

        void OnEnable() => Play();

        public void Play() => startTime = Time.time;

        public bool IsAlive(bool withChildren) => Time.time - startTime < duration;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    /// <summary>Plays no sound; keeps its volume.</summary>
    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
    }
}
