// Stand-in for UnityEngine's plain components and assets: Renderer, Material, Mesh, MeshFilter, Light, TextMesh, ParticleSystem, Texture, Shader, AndroidJavaClass.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
        public static void WarmupAllShaders() { }
    }

    public class Texture : Object
    {
        public float mipMapBias;
    }

    /// <summary>Keeps the properties it is given; "_Color" is always there (white until set).</summary>
    public class Material : Object
    {
        public Shader shader;
        public Vector2 mainTextureOffset;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; name = shader ? shader.name : ""; }

        /// <summary>A copy with the same shader and properties.</summary>
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTextureOffset = source.mainTextureOffset;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) =>
            colors.TryGetValue(name, out Color c) ? c : name == "_Color" ? Color.white : new Color(0, 0, 0, 0);

        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;

        public bool HasProperty(string name) => name == "_Color" || colors.ContainsKey(name) || textures.ContainsKey(name);
    }

    /// <summary>
    /// material/materials give the renderer its own copies on first access, as Unity does;
    /// sharedMaterial(s) are the assets as given.
    /// </summary>
    public class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = new Material[0];
        /// <summary>The copies this renderer made (not carried over by Instantiate).</summary>
        [NonSerialized] HashSet<Material> owned = new HashSet<Material>();

        public Material sharedMaterial
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])m_Materials.Clone();
            set => m_Materials = (Material[])value.Clone();
        }

        public Material material
        {
            get
            {
                if (m_Materials.Length == 0 || m_Materials[0] == null) return null;
                return Own(0);
            }
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++)
                    if (m_Materials[i] != null) Own(i);
                return (Material[])m_Materials.Clone();
            }
            set => sharedMaterials = value;
        }

        Material Own(int i)
        {
            if (!owned.Contains(m_Materials[i]))
            {
                var copy = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
                owned.Add(copy);
                m_Materials[i] = copy;
            }
            return m_Materials[i];
        }

        /// <summary>
        /// World bounds of the mesh of its MeshFilter, or of a unit cube (the placeholder art) when it has
        /// no mesh with vertices, through the object's position, rotation and scale.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                MeshFilter mf = GetComponent<MeshFilter>();
                Bounds local = mf && mf.sharedMesh && mf.sharedMesh.vertexCount > 0
                    ? mf.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
                Vector3 min = local.min, max = local.max;
                Bounds world = new Bounds(transform.TransformPoint(min), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    world.Encapsulate(transform.TransformPoint(new Vector3(
                        (i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z)));
                return world;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    /// <summary>Blend shape weights are kept by index.</summary>
    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField] float[] m_BlendShapeWeights = new float[0];

        public float GetBlendShapeWeight(int index) => index < m_BlendShapeWeights.Length ? m_BlendShapeWeights[index] : 0f;

        public void SetBlendShapeWeight(int index, float value)
        {
            if (index >= m_BlendShapeWeights.Length) Array.Resize(ref m_BlendShapeWeights, index + 1);
            m_BlendShapeWeights[index] = value;
        }
    }

    /// <summary>Holds the arrays it is given; the getters return copies, as Unity's do.</summary>
    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector2[] m_Uv = new Vector2[0];
        int[] m_Triangles = new int[0];

        public Bounds bounds { get; set; }
        public int vertexCount => m_Vertices.Length;

        public Vector3[] vertices { get => (Vector3[])m_Vertices.Clone(); set => m_Vertices = (Vector3[])value.Clone(); }
        public Vector2[] uv { get => (Vector2[])m_Uv.Clone(); set => m_Uv = (Vector2[])value.Clone(); }

        /// <summary>Setting the triangles recalculates the bounds, as in Unity.</summary>
        public int[] triangles
        {
            get => (int[])m_Triangles.Clone();
            set { m_Triangles = (int[])value.Clone(); RecalculateBounds(); }
        }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Uv = new Vector2[0];
            m_Triangles = new int[0];
            bounds = new Bounds();
        }

        public void MarkDynamic() { }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { bounds = new Bounds(); return; }
            Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (Vector3 v in m_Vertices) b.Encapsulate(v);
            bounds = b;
        }

        internal Mesh Copy(string copyName) => new Mesh
        {
            name = copyName, m_Vertices = m_Vertices, m_Uv = m_Uv, m_Triangles = m_Triangles, bounds = bounds,
        };
    }

    /// <summary>mesh gives the filter its own copy on first access (a new empty mesh when it has none), as Unity does.</summary>
    public class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;
        [NonSerialized] Mesh owned;

        public Mesh sharedMesh { get => m_Mesh; set => m_Mesh = value; }

        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null || !ReferenceEquals(m_Mesh, owned))
                    m_Mesh = owned = m_Mesh == null ? new Mesh { name = "" } : m_Mesh.Copy(m_Mesh.name + " Instance");
                return m_Mesh;
            }
            set => m_Mesh = value;
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public float characterSize = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    /// <summary>Off Android there is no Java class behind it: GetStatic gives the type's default.</summary>
    public class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) => default;
        public void Dispose() { }
    }
}
