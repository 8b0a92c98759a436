// Stands in for the Unity engine (UnityEngine): rendering, text, particles, audio, camera and
// colliders as plain data holders, plus the asset types Resources hands out.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material shared;
        private bool instanced;

        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;

        public Material sharedMaterial
        {
            get { return shared; }
            set
            {
                shared = value;
                instanced = false;
            }
        }

        // The first read makes this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    shared = shared == null ? new Material() : new Material(shared) { name = shared.name + " (Instance)" };
                    instanced = true;
                }
                return shared;
            }
            set
            {
                shared = value;
                instanced = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        private Mesh meshData;
        private bool meshInstanced;

        // The first read makes this filter its own copy of the mesh; without a mesh the filter
        // holds a unit quad (four vertices).
        public Mesh mesh
        {
            get
            {
                if (!meshInstanced)
                {
                    Mesh copy = new Mesh();
                    if (meshData == null)
                    {
                        copy.vertices = new[] { new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f), new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f) };
                        copy.uv = new Vector2[4];
                    }
                    else
                    {
                        copy.name = meshData.name + " Instance";
                        copy.vertices = (Vector3[])meshData.vertices.Clone();
                        copy.uv = (Vector2[])meshData.uv.Clone();
                    }
                    meshData = copy;
                    meshInstanced = true;
                }
                return meshData;
            }
            set
            {
                meshData = value;
                meshInstanced = true;
            }
        }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
    }

    public class Material : Object
    {
        private Dictionary<string, float> floats = new Dictionary<string, float>();

        public Color color { get; set; } = Color.white;
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }

        internal Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            shader = source.shader;
            mainTexture = source.mainTexture;
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }
    }

    public sealed class Shader : Object
    {
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public sealed class Texture2D : Texture
    {
        internal Texture2D()
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        // Reads the picture's size from its PNG or JPEG header; nothing else is kept.
        public bool LoadImage(byte[] data)
        {
            int w, h;
            if (!ReadImageSize(data, out w, out h))
            {
                return false;
            }
            width = w;
            height = h;
            return true;
        }

        internal static bool ReadImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24)
            {
                return false;
            }
            if (d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF)
                    {
                        i++;
                        continue;
                    }
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public sealed class Font : Object
    {
        public Material material { get; set; }
    }

    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    public enum TextAlignment
    {
        Left,
        Center,
        Right
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public float offsetZ { get; set; }
        public TextAlignment alignment { get; set; }
        public TextAnchor anchor { get; set; }
        public float characterSize { get; set; } = 1f;
        public float lineSpacing { get; set; } = 1f;
        public float tabSize { get; set; } = 4f;
    }

    public sealed class GUIText : Behaviour
    {
        public string text { get; set; } = "";
    }

    public sealed class TextAsset : Object
    {
        public string text { get; internal set; } = "";
    }

    public struct Particle
    {
        public Vector3 position;
        public Color color;
    }

    public class ParticleEmitter : Component
    {
        public Particle[] particles { get; set; } = new Particle[0];
    }

    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear,
        Custom
    }

    public enum AudioVelocityUpdateMode
    {
        Auto,
        Fixed,
        Dynamic
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;
        public int samples { get { return (int)Math.Round(length * 44100f); } }
    }

    // Nothing is heard: Play marks the source as playing for the clip's length in unscaled game time.
    public sealed class AudioSource : Behaviour
    {
        private bool playing;
        private float startTime;
        private float pausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float pan { get; set; }
        public float panLevel { get; set; } = 1f;
        public float spread { get; set; }
        public int priority { get; set; } = 128;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool bypassEffects { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public AudioVelocityUpdateMode velocityUpdateMode { get; set; }

        private float Duration
        {
            get
            {
                float p = Math.Abs(pitch);
                return clip == null ? 0f : p < 1e-6f ? float.PositiveInfinity : clip.length / p;
            }
        }

        public bool isPlaying
        {
            get
            {
                if (!playing)
                {
                    return false;
                }
                if (loop)
                {
                    return true;
                }
                if (EngineHost.unscaledTime - startTime >= Duration)
                {
                    playing = false;
                }
                return playing;
            }
        }

        public float time
        {
            get
            {
                float elapsed = playing ? Math.Max(0f, EngineHost.unscaledTime - startTime) * Math.Abs(pitch) : pausedAt;
                return clip == null ? 0f : loop && clip.length > 0f ? elapsed % clip.length : Math.Min(elapsed, clip.length);
            }
            set
            {
                pausedAt = value;
                if (playing)
                {
                    startTime = EngineHost.unscaledTime - value / Math.Max(1e-6f, Math.Abs(pitch));
                }
            }
        }

        public int timeSamples
        {
            get { return (int)(time * 44100f); }
            set { time = value / 44100f; }
        }

        public void Play()
        {
            Play(0UL);
        }

        public void Play(ulong delay)
        {
            if (clip == null)
            {
                return;
            }
            playing = true;
            startTime = EngineHost.unscaledTime + delay / 44100f - pausedAt / Math.Max(1e-6f, Math.Abs(pitch));
            pausedAt = 0f;
        }

        public void Stop()
        {
            playing = false;
            pausedAt = 0f;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                pausedAt = time;
            }
            playing = false;
        }
    }

    public sealed class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float farClipPlane { get; set; } = 1000f;

        internal float aspect
        {
            get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; }
        }

        public Rect pixelRect
        {
            get { return new Rect(0f, 0f, Screen.width, Screen.height); }
        }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.objects)
                {
                    if (go.isDestroyed || !go.activeSelf || go.tag != "MainCamera")
                    {
                        continue;
                    }
                    foreach (Component c in go.components)
                    {
                        Camera cam = c as Camera;
                        if (cam != null && !cam.isDestroyed && cam.enabled)
                        {
                            return cam;
                        }
                    }
                }
                return null;
            }
        }

        public static Camera mainCamera
        {
            get { return main; }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 p = transform.position;
            float x = p.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect;
            float y = p.y + (position.y / Screen.height * 2f - 1f) * orthographicSize;
            return new Ray(new Vector3(x, y, p.z), Vector3.forward);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            float x = p.x + (position.x * 2f - 1f) * orthographicSize * aspect;
            float y = p.y + (position.y * 2f - 1f) * orthographicSize;
            return new Vector3(x, y, p.z + position.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public sealed class WWW
    {
    }
}
