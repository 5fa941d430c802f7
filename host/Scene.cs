using UnityEngine;

/// <summary>
/// Builds the game's scene in code with the game's own classes, as the Unity scene holds it:
/// SCom (app, audio, ads), SGame (settings, cameras, lights, world, track, caches, inventory,
/// bonuses) and the UI. Art is blank: a quad with a plain material where code reads renderers.
/// Prefabs sit under the inactive "Prefabs" container; the scene is built inactive and woken at the
/// end, so every Awake sees its fields filled.
/// </summary>
public static partial class Scene
{
    /// <summary>Where the UI lies, far from the world (x around 0) and the starfields.</summary>
    const float UIX = 1000, StarsX = -1000;

    static Transform Prefabs;
    static Mesh Quad;
    static SComGo ComGo;
    static SGameGo GameGo;

    public static void Build()
    {
        Quad = new Mesh { name = "Quad" };
        Quad.vertices = new[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(0.5f, 0.5f, 0), new Vector3(-0.5f, 0.5f, 0) };
        Quad.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
        Quad.triangles = new[] { 0, 2, 1, 0, 3, 2 };
        Slot = 0;

        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        Prefabs = prefabs.transform;
        GameObject root = new GameObject("Scene");
        root.SetActive(false);

        buildCom(root.transform);
        buildGame(root.transform);
        buildUI(root.transform);

        root.SetActive(true);
    }

    // ---- App: SCom.

    static void buildCom(Transform root)
    {
        GameObject com = Node("SCom", root);
        com.AddComponent<SCom>();
        ComGo = com.AddComponent<SComGo>();
        com.AddComponent<SComAudio>();
        com.AddComponent<Delayed>();
        ComGo.Ads = com.AddComponent<Ads>();
        Node("AppLovinAdListener", root).AddComponent<AppLovinAdListener>();

        ComGo.aud = new SComGo.AudioSources { Default = Source("AudioDefault", com.transform), Track = Source("AudioTrack", com.transform) };
        ComGo.tracks = new SComGo.Tracks { Intro = Clip("Intro", 60), Inventory = Clip("Inventory", 60), Game = new[] { Clip("Game0", 60), Clip("Game1", 60) } };

        Transform sounds = Node("Sounds", com.transform).transform;
        ComGo.sound = new SComGo.Sounds
        {
            CrystalCollect = Sound("CrystalCollect", sounds, 0.2f),
            BlockerExplodes = Sound("BlockerExplodes", sounds, 0.3f),
            TilesIntroSound = Sound("TilesIntroSound", sounds, 0.5f),
            SparkExplosion = Sound("SparkExplosion", sounds, 0.5f),
            SparkPowerup = Sound("SparkPowerup", sounds, 1.0f),
            BonusCollect = Sound("BonusCollect", sounds, 0.2f),
            ActionDeny = Sound("ActionDeny", sounds, 0.2f),
            ActionSuccess = Sound("ActionSuccess", sounds, 0.2f),
            ActionError = Sound("ActionError", sounds, 0.2f),
            HiScore = Sound("HiScore", sounds, 0.5f),
            BonusActivated = Sound("BonusActivated", sounds, 0.3f),
            WaveUnlocked = Sound("WaveUnlocked", sounds, 0.3f),
            ButtonPlay = Sound("ButtonPlay", sounds, 0.2f),
            ButtonInventory = Sound("ButtonInventory", sounds, 0.2f),
        };

        SharedMaterial key = Node("ObstacleKey0", com.transform).AddComponent<SharedMaterial>();
        key.DefaultColor = Color.red;
        key.Material = Mat("ObstacleKey0", Color.red);
        ComGo.material = new SComGo.Materials { ObstacleKey0 = key };
        // ComGo.cam (the UI camera) is set by buildUI.
    }

    static axAudioSource Source(string name, Transform parent)
    {
        GameObject go = Node(name, parent);
        go.AddComponent<AudioSource>();
        return go.AddComponent<axAudioSource>();
    }

    static USound Sound(string name, Transform parent, float seconds)
    {
        USound s = Node("Sound" + name, parent).AddComponent<USound>();
        s.Clip = Clip(name, seconds);
        s.AnaFileName = name + ".wav";
        return s;
    }

    static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    // ---- Helpers.

    /// <summary>A GameObject under parent at a local position.</summary>
    static GameObject Node(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent)
            go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Node(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        return Node(name, parent.transform, x, y, z);
    }

    /// <summary>A prefab root: under the inactive container, it gets no messages; its copies do.</summary>
    static GameObject Prefab(string name)
    {
        return Node(name, Prefabs);
    }

    static Material Mat(string name, Color color)
    {
        Material m = new Material(Shader.Find("Unlit/Color")) { name = name };
        m.color = color;
        return m;
    }

    /// <summary>Blank art: a quad mesh with a plain material.</summary>
    static MeshRenderer Art(GameObject go, Color color, float scale = 1)
    {
        go.AddComponent<MeshFilter>().sharedMesh = Quad;
        MeshRenderer r = go.AddComponent<MeshRenderer>();
        r.sharedMaterial = Mat(go.name, color);
        go.transform.localScale = new Vector3(scale, scale, scale);
        return r;
    }

    /// <summary>A child holding blank art.</summary>
    static MeshRenderer ArtChild(string name, GameObject parent, Color color, float scale = 1, float x = 0, float y = 0)
    {
        return Art(Node(name, parent, x, y), color, scale);
    }

    static TextMesh Text(GameObject go, string text, float size = 0.2f)
    {
        TextMesh t = go.AddComponent<TextMesh>();
        t.text = text;
        t.characterSize = size;
        go.AddComponent<MeshRenderer>().sharedMaterial = Mat(go.name, Color.white);
        return t;
    }

    /// <summary>An Animation with clips of that length under the names the code plays; the first is the default.</summary>
    static Animation Clips(GameObject go, float length, params string[] names)
    {
        Animation a = go.AddComponent<Animation>();
        foreach (string n in names)
            a.AddClip(new AnimationClip { name = n, length = length }, n);
        a.clip = a[names[0]].clip;
        return a;
    }

    static CircleCollider2D Circle(GameObject go, float radius, string tag)
    {
        CircleCollider2D c = go.AddComponent<CircleCollider2D>();
        c.radius = radius;
        c.isTrigger = true;
        go.tag = tag;
        return c;
    }

    static Color Rgb(float r, float g, float b)
    {
        return new Color(r, g, b, 1);
    }
}
