// Stand-in for Unity's parts, UI, scene manager and ads (not Unity's code): only the members the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main { get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; } }
    }

    public class Material
    {
        public readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
    }

    public class Renderer : Component { public Material material = new Material(); }

    public class Animator : Behaviour { }

    /// <summary>A named placeholder sound that lasts length seconds.</summary>
    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip, lastOneShot;
        public bool mute, loop;
        bool playing;
        float startedAt;

        /// <summary>
        /// After Play with no clip and loop off, reading this throws in this stub; Unity reports
        /// false.
        /// </summary>
        public bool isPlaying { get { return playing && (loop || Time.time < startedAt + clip.length); } }
        public void Play() { playing = true; startedAt = Time.time; }
        public void Stop() { playing = false; }
        /// <summary>
        /// Only records the clip; nothing plays, unlike Unity's PlayOneShot.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
    }

    public class Texture : Object
    {
        public int width, height;
        public Texture(string name, int width, int height) { this.name = name; this.width = width; this.height = height; }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
    }

    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Applied at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>No ad network here: never ready.</summary>
    public static class Advertisement
    {
        public static bool IsReady() { return false; }
        public static void Show() { Debug.Log("Unity ad shown"); }
    }
}
