// Stand-in for the Unity engine's built-in components and assets (Camera, SpriteRenderer, Sprite,
// Animator, AudioSource, AudioClip, Collider2D, ParticleSystem, Texture2D, Font) and immediate-mode
// GUI. Nothing is drawn or heard: sounds, GUI buttons and the like are reported to the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main { get { return Engine.MainCamera(); } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(
                c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize,
                c.z);
        }
    }

    /// <summary>Blank placeholder art: only a size, in world units.</summary>
    public class Sprite : Object
    {
        public Bounds bounds;
        public Sprite(string name, float width, float height)
        {
            this.name = name;
            bounds.size = new Vector3(width, height, 0);
        }
    }

    public class Texture2D : Object { }
    public class Font : Object { }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        public float volume = 1f;
        [NonSerialized] bool playing;
        public bool isPlaying { get { return playing; } }

        /// <summary>As in Unity, a different clip stops the source; the clip it already has changes nothing.</summary>
        public AudioClip clip
        {
            get { return m_Clip; }
            set { if (value != m_Clip) playing = false; m_Clip = value; }
        }

        public void Play()
        {
            playing = clip != null;
            Engine.Report("music " + (clip == null ? "(none)" : clip.name) + " at volume " + volume.ToString("0.##") + Paused);
        }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            Engine.Report("sound " + (clip == null ? "(none)" : clip.name) + " at volume " + (volume * volumeScale).ToString("0.##") + Paused);
        }
        /// <summary>As in Unity, nothing is heard while AudioListener.pause is set.</summary>
        static string Paused { get { return AudioListener.pause ? " (listener paused)" : ""; } }
    }

    /// <summary>A trigger box: size in local units, scaled by the object's |localScale|.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
        public TextAnchor alignment;
        public ImagePosition imagePosition;
        public int fontSize;
        public bool wordWrap;
        public Font font;
        public RectOffset padding = new RectOffset(0, 0, 0, 0);
    }

    public static class GUI
    {
        /// <summary>Draws nothing: lists the button for the host and is true the frame after the host clicked its text.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Engine.GuiButton(text);
        }
    }
}
