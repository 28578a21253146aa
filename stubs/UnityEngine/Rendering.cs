// Stand-ins for Unity's rendering, audio and animation-clip components: plain holders of the values the
// code sets and reads (nothing is drawn or heard). Renderer.material is a per-renderer copy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Values are kept only as set, so reads reflect earlier writes and nothing is derived from a
    /// shader; unlike Unity, Shader.Find never returns null but makes a new shader of any name.
    /// </summary>
    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "Material" : shader.name; }
        public Material(Material source) { name = source.name; shader = source.shader; foreach (var v in source.values) values[v.Key] = v.Value; }

        T Get<T>(string key) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : default(T); }
        public void SetFloat(string name, float value) { values[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        /// <summary>
        /// True only once a value was set under this name, unlike Unity, which asks the shader.
        /// </summary>
        public bool HasProperty(string name) { return values.ContainsKey(name); }
        public void SetInt(string name, int value) { values[name] = (float)value; }
        public void SetColor(string name, Color value) { values[name] = value; }
        public Color GetColor(string name) { object v; return values.TryGetValue(name, out v) && v is Color ? (Color)v : Color.white; }
        public void SetTexture(string name, Texture value) { values[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name); }
        public void SetTextureScale(string name, Vector2 value) { values[name + "_ST.scale"] = value; }
        public void SetTextureOffset(string name, Vector2 value) { values[name + "_ST.offset"] = value; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        /// <summary>Host read-out (not Unity API): every value set, by property name.</summary>
        public IEnumerable<KeyValuePair<string, object>> Values { get { return values; } }
    }

    public class Texture : Object
    {
        public int width = 1, height = 1;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels32(Color32[] colors) { pixels = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(colors, c => (Color)c)); }
        public void Apply() { }
    }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class Font : Object { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh(), sharedMesh;
    }

    public class Renderer : Component
    {
        Material shared;
        Material own;
        public bool enabled = true;
        public Material sharedMaterial
        {
            get { return own ?? shared ?? (shared = new Material((Shader)null) { name = "Default-Material" }); }
            set { shared = value; own = null; }
        }
        public Material material
        {
            get { if (own == null) own = new Material(sharedMaterial); return own; }
            set { own = value; }
        }
        public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
        /// <summary>
        /// Unlike Unity, the bounds come from the transform's position and scale, not from a mesh.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
    }

    public class MaterialPropertyBlock { }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public enum LightType { Spot, Directional, Point }

    public class Light : Behaviour
    {
        public float intensity = 1f, range = 10f, spotAngle = 30f;
        public Color color = Color.white;
        public LightType type = LightType.Point;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, orthographicSize = 5f;
        public Color backgroundColor;
        // With several active cameras tagged MainCamera (a sub-scene's own camera over the player's), the one made last.
        public static Camera main
        {
            get { GameObject go = System.Linq.Enumerable.LastOrDefault(Engine.objects, o => o.tag == "MainCamera" && o.activeInHierarchy); return go == null ? null : go.GetComponent<Camera>(); }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void Clear() { }
    }

    public class AudioClip : Object
    {
        public float length = 3f;
    }

    /// <summary>Plays its clip for the clip's length of game time (with no clip, until stopped).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool playing;
        float endsAt;
        public bool isPlaying { get { return playing && (Time.time < endsAt || loop); } }
        public void Play() { PlayOneShot(clip); }
        public void PlayOneShot(AudioClip clip) { playing = true; endsAt = clip == null ? float.PositiveInfinity : Time.time + clip.length; }
        public void Stop() { playing = false; }
    }

    public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        /// <summary>
        /// Always fills the array with zeros, unlike Unity, which returns the live spectrum.
        /// </summary>
        public static void GetSpectrumData(float[] samples, int channel, FFTWindow window) { Array.Clear(samples, 0, samples.Length); }
    }

    public class AnimationClip : Object { }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Always reports true, even with no clip, where Unity returns false.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }

    /// <summary>The IMGUI event of this frame: a key event when the host pressed a key.</summary>
    public class Event
    {
        public bool isKey, isMouse;
        public static Event current { get { return Input.AnyKey ? new Event { isKey = true } : null; } }
    }

    /// <summary>Editor-only drawing; OnDrawGizmos is not sent.</summary>
    public static class Gizmos
    {
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }

    public class Graphics
    {
        /// <summary>
        /// Blit copies nothing here, so dest keeps its contents, unlike Unity.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}
