// Part of the Unity engine stand-in: renderers, materials, shaders, meshes and textures, plain state; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SkinQuality { Auto = 0, Bone1 = 1, Bones2 = 2, Bones4 = 4 }
    public enum BlendWeights { OneBone = 1, TwoBones = 2, FourBones = 4 }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// This is always true in this stub, whereas Unity reports true only while some camera is
        /// rendering the renderer.
        /// </summary>
        public bool isVisible => true;
        /// <summary>A box at the object's position, as large as its scale (nothing is drawn, so there is no mesh to measure).</summary>
        public Bounds bounds
        {
            get { Vector3 s = transform.lossyScale; return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z))); }
        }
        Material[] _shared;

        public Material[] sharedMaterials
        {
            get => (Material[])(_shared ??= new[] { new Material(name) }).Clone();
            set => _shared = value == null ? new Material[0] : (Material[])value.Clone();
        }
        public Material sharedMaterial
        {
            get => sharedMaterials.FirstOrDefault();
            set { Material[] m = sharedMaterials; if (m.Length == 0) m = new Material[1]; m[0] = value; _shared = m; }
        }
        /// <summary>This renderer's own copies of its materials, made on first use as in Unity.</summary>
        public Material[] materials
        {
            get
            {
                Material[] m = sharedMaterials;
                for (int i = 0; i < m.Length; i++)
                    if (m[i] != null && m[i].owner != this) m[i] = new Material(m[i]) { owner = this };
                _shared = m;
                return (Material[])m.Clone();
            }
            set => sharedMaterials = value;
        }
        public Material material
        {
            get => materials.FirstOrDefault();
            set => sharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public SkinQuality quality { get; set; }
        public Mesh sharedMesh { get; set; }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] _positions = new Vector3[2];
        public bool useWorldSpace { get; set; } = true;
        public void SetVertexCount(int count) => System.Array.Resize(ref _positions, count);
        public void SetPosition(int index, Vector3 position) => _positions[index] = position;
    }

    public class Material : Object
    {
        internal Renderer owner;   // the renderer whose own copy this is
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        Material() : this("Material") { }
        internal Material(string name) { this.name = name; shader = Shader.Find("Standard"); }
        public Material(Shader shader) { this.shader = shader; name = shader?.name; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var pair in source.values) values[pair.Key] = pair.Value;
        }

        T Get<T>(string property, T fallback) => values.TryGetValue(property, out object v) && v is T t ? t : fallback;

        internal Shader shader;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => Get("_MainTex|offset", Vector2.zero); set => SetTextureOffset("_MainTex", value); }
        public void SetTextureOffset(string property, Vector2 offset) => values[property + "|offset"] = offset;
        public void SetColor(string property, Color value) => values[property] = value;
        public Color GetColor(string property) => Get(property, new Color(1f, 1f, 1f, 1f));
        public void SetFloat(string property, float value) => values[property] = value;
        public void SetTexture(string property, Texture value) => values[property] = value;
        public Texture GetTexture(string property) => Get<Texture>(property, null);
        public void SetVector(string property, Vector4 value) => values[property] = value;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, object> globals = new Dictionary<string, object>();
        public bool isSupported => true;
        /// <summary>A placeholder shader named after the name asked for.</summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static void SetGlobalColor(string property, Color value) => globals[property] = value;
        public static void SetGlobalFloat(string property, float value) => globals[property] = value;
    }

    public class Mesh : Object
    {
        /// <summary>
        /// Unity's mesh arrays hand out and take in copies. In this stub, each getter returns the
        /// stored array itself, so editing it in place changes the mesh at once.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector4[] tangents { get; set; } = new Vector4[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }
        public void MarkDynamic() { }
        /// <summary>
        /// This does nothing in this stub, so normals keep whatever was last assigned, whereas
        /// Unity recomputes them from the triangles.
        /// </summary>
        public void RecalculateNormals() { }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = default; return; }
            Vector3 lo = vertices[0], hi = vertices[0];
            foreach (Vector3 v in vertices)
            {
                lo = new Vector3(Mathf.Min(lo.x, v.x), Mathf.Min(lo.y, v.y), Mathf.Min(lo.z, v.z));
                hi = new Vector3(Mathf.Max(hi.x, v.x), Mathf.Max(hi.y, v.y), Mathf.Max(hi.z, v.z));
            }
            var b = new Bounds(); b.SetMinMax(lo, hi); bounds = b;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { }
    }
    /// <summary>Nothing is drawn, so an image file's bytes are not decoded: LoadImage says whether there were any.</summary>
    public static class ImageConversion
    {
        public static bool LoadImage(this Texture2D tex, byte[] data) => data != null && data.Length > 0;
    }
    public class RenderTexture : Texture { }

    public static class Graphics
    {
        /// <summary>
        /// This leaves dest untouched in this stub, whereas Unity draws source into dest through
        /// the material.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public static class QualitySettings
    {
        public static BlendWeights blendWeights = BlendWeights.TwoBones;
    }
}
