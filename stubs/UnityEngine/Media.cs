// Stand-in for the 3D engine (UnityEngine): cameras, rendering, lights, particles, sound and animation hold their values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 1;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.camera != null && go.camera.enabled) return go.camera;
                return null;
            }
        }
        public static Camera mainCamera { get { return main; } }

        float unit { get { return orthographicSize / (Screen.height / 2f); } }

        // Orthographic: screen pixels map to world x and y around the camera; it looks along +z.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // The camera's rotation is never read, so results match Unity only for an unrotated
            // orthographic camera.
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / unit + Screen.width / 2f, (w.y - c.y) / unit + Screen.height / 2f, w.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
    }

    public class Texture2D : Object
    {
        public int width, height;
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
        /// <summary>
        /// Format and mipmap flags are ignored, and every texture stores the same kind of Color
        /// array.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        /// <summary>
        /// Returns the texture's own array, unlike Unity, which returns a copy, so writing to the
        /// result changes the texture here.
        /// </summary>
        public Color[] GetPixels() { return pixels; }

        // The screen shows nothing drawn: read pixels are black.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (destX + x < width && destY + y < height) pixels[(destY + y) * width + destX + x] = new Color(0, 0, 0, 1);
        }
    }

    public enum TextureFormat { ARGB32, RGB24 }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

        public Texture2D mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetTexture(string propertyName, Texture2D texture) { textures[propertyName] = texture; }
        public Texture2D GetTexture(string propertyName)
        {
            Texture2D t;
            return textures.TryGetValue(propertyName, out t) ? t : null;
        }
        internal Material copy()
        {
            Material m = new Material { color = color, name = name };
            foreach (KeyValuePair<string, Texture2D> t in textures) m.textures[t.Key] = t.Value;
            return m;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
        internal override void copied() { materials = materials.Select(m => m.copy()).ToArray(); }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class ParticleEmitter : Component
    {
        public float minEmission, maxEmission;
        public bool rndRotation;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public enum AudioRolloffMode { Logarithmic, Linear }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public AudioRolloffMode rolloffMode;
        public bool isPlaying;
        // What this source played, clips and one-shots, for the host to read.
        public List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            // isPlaying stays true until Stop is called, unlike Unity, where it turns false once
            // the clip ends.
            isPlaying = true;
            played.Add(clip);
        }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { played.Add(oneShot); }
        internal override void copied() { played = new List<AudioClip>(); }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationClip() { }
        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AnimationEvent { }

    public class AnimationState
    {
        public string name;
        public float length;
        public float speed = 1;
        public float time;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState current;
        public WrapMode wrapMode;
        public AnimationClip clip;

        // Host call: the scene gives the object a clip of that length.
        public void AddClip(string name, float length) { states[name] = new AnimationState { name = name, length = length }; }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                return states.TryGetValue(name, out s) ? s : null;
            }
        }

        public bool isPlaying { get { return current != null; } }
        public bool IsPlaying(string name) { return current != null && current.name == name; }
        public string playing { get { return current == null ? null : current.name; } }

        public bool Play()
        {
            if (clip == null) return false;
            if (this[clip.name] == null) AddClip(clip.name, clip.length);
            return Play(clip.name);
        }
        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null)
            {
                Debug.Log("The animation state " + name + " could not be played because it couldn't be found!");
                return false;
            }
            current = s;
            if (s.speed >= 0) s.time = 0;
            return true;
        }
        public void CrossFade(string name) { Play(name); }
        /// <summary>
        /// The fade length is ignored and the switch happens at once, unlike Unity, which blends
        /// the two animations over that time.
        /// </summary>
        public void CrossFade(string name, float fadeLength) { Play(name); }
        public void Stop() { current = null; }

        // A clip played once ends after its length; a looping one goes on.
        internal void tick(float dt)
        {
            if (current == null) return;
            current.time += dt * current.speed;
            if (wrapMode != WrapMode.Loop && wrapMode != WrapMode.PingPong && (current.time >= current.length || current.time < 0))
                current = null;
        }

        internal override void copied()
        {
            states = states.ToDictionary(s => s.Key, s => new AnimationState { name = s.Value.name, length = s.Value.length });
            current = null;
        }
    }
}
