// Stand-in for the Unity engine (Renderer, Material, Shader, Texture, Mesh, Light, TextMesh, GUITexture): written from the calls in src/; keeps the values set on it and draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Renderer keeps one material array behind both its shared and its own material properties.
    /// </summary>
    public class Renderer : Component
    {
        Material[] shared = new Material[0];

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return shared.Length == 0 ? null : shared[0]; }
            set { shared = value == null ? new Material[0] : new[] { value }; }
        }
        public Material[] sharedMaterials { get { return shared; } set { shared = value ?? new Material[0]; } }

        // A renderer's own materials: made on first use, as Unity instances them.
        public Material material
        {
            // Unity copies the shared material for each renderer on first read; here the shared
            // one itself comes back, so edits reach every user of it, and materials likewise
            // returns the shared array.
            get { if (shared.Length == 0) shared = new[] { new Material { name = name } }; return shared[0]; }
            set { sharedMaterial = value; }
        }
        public Material[] materials { get { return shared; } set { sharedMaterials = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class Shader : Object
    {
        /// <summary>
        /// Every name yields a new Shader here, unlike Unity, which gives null for a name it cannot
        /// find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
        public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { Alpha8, ARGB32, RGB24, RGBA32 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        // Nothing is drawn, so the screen reads as blank pixels.
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        /// <summary>
        /// Gives an empty array, where Unity returns encoded PNG bytes.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[0]; }
    }

    public class Mesh : Object
    {
        public int subMeshCount { get; set; } = 1;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    // Unity's standard-assets helper that merges meshes; the merged mesh is a blank one.
    public static class MeshCombineUtility
    {
        public struct MeshInstance
        {
            public Mesh mesh;
            public int subMeshIndex;
            public Matrix4x4 transform;
        }

        public static Mesh Combine(MeshInstance[] combines, bool generateStrips) { return new Mesh { name = "Combined Mesh" }; }
    }

    public class TextMesh : Component { }

    public class Light : Behaviour { }

    public class GUIElement : Behaviour
    {
        public bool HitTest(Vector3 screenPosition) { return false; }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture { get; set; }
        public Rect pixelInset { get; set; }
    }
}
