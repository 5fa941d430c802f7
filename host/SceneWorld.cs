/*
 * Builds the game's object tree in code: an SGame node with settings and colours, then cache
 * pools, cameras, lights, effect prefabs, world roots, starfields and an inventory of waves and
 * bonuses, with each piece stored in a field of the shared GameGo. buildGame is the entry point.
 * It sets CacheRoot and an empty InitializerGroups list before any builder runs, because Pool and
 * PoolByInitializer write into them. The CacheInitializer receives the collected groups only at
 * the end. Call order matters: buildFx must run before buildInventory, since every wave prefab
 * reads DeathExplosion.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// SGame: settings, caches, cameras, lights, world roots and world prefabs, waves, inventory and
/// bonuses.
/// </summary>
public static partial class Scene
{
    /// <summary>
    /// Parent of every group made by Pool; set by buildGame before any builder runs, so Pool called
    /// before that has no root to attach to.
    /// </summary>
    static Transform CacheRoot;
    /// <summary>
    /// Collects the template groups from PoolByInitializer during one buildGame run; buildGame
    /// copies them into the initializer's array at its end.
    /// </summary>
    static List<CacheGroup> InitializerGroups;

    /// <summary>
    /// Creates the SGame node with SGame, SGameGo and GSettings on it, fills the colour table, then
    /// runs the cameras, lights, fx, world and inventory builders in that order, and last hands the
    /// pooled templates to the initializer.
    /// </summary>
    static void buildGame(Transform root)
    {
        GameObject game = Node("SGame", root);
        game.AddComponent<SGame>();
        GameGo = game.AddComponent<SGameGo>();
        GSettings set = game.AddComponent<GSettings>();
        set.ContinuesPerFlight = 3;
        set.StartupZoom = 2;
        set.WaveStartOffset = 10;
        GameGo.Settings = set;

        GameGo.color = new SGameGo.Colors
        {
            WaveLockedTitleColor = Rgb(0.5f, 0.5f, 0.5f),
            BgWorld = Rgb(0.05f, 0.05f, 0.15f),
            SkyWorld = Rgb(0.1f, 0.1f, 0.3f),
            BgInventory = Rgb(0.1f, 0.05f, 0.1f),
            SkyInventory = Rgb(0.2f, 0.1f, 0.2f),
            WorldColor = Color.white,
            WorldIntensity = 1,
            StarsColor = Color.grey,
            ObstacleColor = Rgb(0.8f, 0.2f, 0.2f),
            ObstacleIntensity = 1,
        };

        // Caches: pools right under the root (CacheGroup) and pools that a CacheInitializer copies
        // from templates (the fx).
        CacheRoot = Node("Cache", game).transform;
        // The initializer is created before any group exists; its CacheGroups array is only
        // assigned after all builders have run.
        CacheInitializer initializer = Node("CacheInitializer", CacheRoot).AddComponent<CacheInitializer>();
        InitializerGroups = new List<CacheGroup>();
        GameGo.cache = new SGameGo.Cache { Root = CacheRoot };

        // buildCameras reads GameGo.color set above, and buildInventory's wave prefabs read
        // DeathExplosion set in buildFx, so these calls cannot be reordered freely.
        buildCameras(root);
        buildLights(root);
        buildFx();
        buildWorld(root);
        buildInventory(game.transform);

        // ToArray takes a copy, so a group added to InitializerGroups after this line does not
        // reach the initializer.
        initializer.CacheGroups = InitializerGroups.ToArray();
    }

    /// <summary>A pool under the cache root for the prefab; the prefab's Cache points at it.</summary>
    static void Pool(Proto element, int capacity)
    {
        // The group is a scene node named after the prefab, e.g. "HxTakeCache". Pooling the same
        // prefab twice makes two groups, and element.Cache keeps the second.
        CacheGroup g = Node(element.name + "Cache", CacheRoot).AddComponent<CacheGroup>();
        g.Element = element;
        g.Capacity = capacity;
        element.Cache = g;
    }

    /// <summary>A pool made at start by the CacheInitializer from a template group.</summary>
    static void PoolByInitializer(Proto element, int capacity)
    {
        // Unlike Pool, the group is a prefab template rather than a node under CacheRoot, and it
        // is also listed for the initializer.
        CacheGroup g = Prefab(element.name + "Cache").AddComponent<CacheGroup>();
        g.Element = element;
        g.Capacity = capacity;
        element.Cache = g;
        InitializerGroups.Add(g);
    }

    // ---- Cameras and lights.

    static void buildCameras(Transform root)
    {
        // World: chase, position, roll and two shake groups above the camera (tagged MainCamera).
        GameObject w = Node("WorldCamera", root);
        // Each group is a child of the previous one, so chase, position, roll and both shakes can
        // move on their own while their offsets add up; the camera sits at the bottom of the
        // chain, 50 units back on z.
        XCamera xc = w.AddComponent<XCamera>();
        GameObject chase = Node("ChaseGroup", w);
        GameObject position = Node("PositionGroup", chase);
        GameObject roll = Node("RollGroup", position);
        GameObject shake0 = Node("ShakeGroup0", roll);
        GameObject shake1 = Node("ShakeGroup1", shake0);
        GameObject camGo = Node("Camera", shake1, 0, 0, -50);
        // The MainCamera tag is what lets Unity's Camera.main return this camera.
        camGo.tag = "MainCamera";
        Camera cam = camGo.AddComponent<Camera>();
        // When rendering orthographically, size 40 shows 40 units above and below centre, so the
        // markers at +45 and −45 below lie 5 units outside the view.
        cam.orthographicSize = 40;
        xc.ChaseGroup = chase.transform;
        xc.PositionGroup = position.transform;
        xc.RollGroup = roll.transform;
        xc.ShakeGroup0 = shake0.transform;
        xc.ShakeGroup1 = shake1.transform;
        xc.AnimShake0 = shake0.AddComponent<Animation>();
        // The clip is registered under the same name it carries, so it can be played by that name;
        // it loops with a length of 0.5 seconds.
        xc.AnimShake0.AddClip(new AnimationClip { name = "SpaceShake", length = 0.5f, wrapMode = WrapMode.Loop }, "SpaceShake");
        xc.AnimShake1 = Clips(shake1, 0.3f, "Explosion");
        // The track is made just above the view and leaves just below it.
        xc.EnvironmentStart = Node("EnvironmentStart", chase, 0, 45).transform;
        xc.EnvironmentEnd = Node("EnvironmentEnd", chase, 0, -45).transform;

        // The starfield camera sits at StarsX, the same x as the Starfields node, and its depth of
        // −10 is lower than the inventory camera's 2, so it draws earlier.
        GameObject s = Node("StarfieldCamera", root, StarsX, 0, -50);
        Camera sc = s.AddComponent<Camera>();
        sc.orthographicSize = 40;
        sc.depth = -10;
        XStarfieldCamera xs = s.AddComponent<XStarfieldCamera>();
        xs.Sky = ArtChild("Sky", s, GameGo.color.SkyWorld, 200);
        // The camera is at world z −50, so the sky's local z of 150 puts it at world z 100, behind
        // the starfield node at z 0.
        xs.Sky.transform.localPosition = new Vector3(0, 0, 150);

        // Inventory: follows the wave shown in the inventory; on only there.
        GameObject i = Node("InventoryWaveCamera", root);
        // Starts inactive and is stored in a static field, not in GameGo.cam.
        i.SetActive(false);
        XInventoryWaveCamera xi = i.AddComponent<XInventoryWaveCamera>();
        GameObject ichase = Node("ChaseGroup", i);
        GameObject iswitch = Node("SwitchGroup", ichase);
        Camera ic = Node("Camera", iswitch, 0, 0, -30).AddComponent<Camera>();
        ic.orthographicSize = 8;
        ic.depth = 2;
        xi.ChaseGroup = ichase.transform;
        xi.SwitchGroup = iswitch.transform;
        InventoryWaveCamera = xi;

        // Only the world and starfield cameras go into GameGo.cam.
        GameGo.cam = new SGameGo.Cameras { World = xc, Starfield = xs };
        // UI3D is made with the UI.
    }

    static XInventoryWaveCamera InventoryWaveCamera;

    static void buildLights(Transform root)
    {
        GameObject lights = Node("Lights", root);
        // Makes three lights, each named after its role with "Light" appended, e.g. "WorldLight".
        GameGo.lgt = new SGameGo.Lights { World = Light("World", lights), Obstacles = Light("Obstacles", lights), Starfield = Light("Starfield", lights) };
    }

    static XLight Light(string name, GameObject parent)
    {
        GameObject go = Node(name + "Light", parent);
        go.AddComponent<Light>();
        // A Unity Light is added first, and the XLight wrapper on the same object is returned.
        return go.AddComponent<XLight>();
    }

    // ---- Fx.

    static Explosion DeathExplosion, InventoryExplosion;

    static void buildFx()
    {
        // Each Debri call pools its own prefab with 16 slots, and HxTake is the only explosion
        // here with an "Explode" clip.
        GameGo.fx = new SGameGo.Fx
        {
            ObstacleDebri = Debri("ObstacleDebri", Rgb(0.8f, 0.2f, 0.2f)),
            ButtonDebriSolid = Debri("ButtonDebriSolid", Color.white),
            ButtonDebriGlow = Debri("ButtonDebriGlow", Rgb(0, 1, 1)),
            HxTake = ExplosionPrefab("HxTake", true),
        };
        // Flash is made with the UI.
        PoolByInitializer(GameGo.fx.HxTake, 10);
        // This must be built before buildInventory, because WavePrefab copies it into every wave.
        DeathExplosion = ExplosionPrefab("DeathExplosion", false);
        PoolByInitializer(DeathExplosion, 2);
        InventoryExplosion = ExplosionPrefab("InventoryExplosion", false);
    }

    static ObstacleDebri Debri(string name, Color color)
    {
        GameObject go = Prefab(name);
        ObstacleDebri d = go.AddComponent<ObstacleDebri>();
        // Each debris piece gets a lifetime of 0.6.
        d.Lifetime = 0.6f;
        Art(go, color);
        PoolByInitializer(d, 16);
        return d;
    }

    /// <summary>With clip: plays "Explode"; without: lasts Duration.</summary>
    static Explosion ExplosionPrefab(string name, bool withClip)
    {
        GameObject go = Prefab(name);
        Explosion e = go.AddComponent<Explosion>();
        ArtChild("Art", go, Rgb(1, 0.8f, 0.3f), 2);
        // With a clip, the explosion gets a 0.3 s "Explode" animation; without one, it gets a
        // fixed Duration of 0.5.
        if (withClip)
            e.Animation = Clips(go, 0.3f, "Explode");
        else
            e.Duration = 0.5f;
        return e;
    }

    // ---- World.

    static void buildWorld(Transform root)
    {
        GameObject world = Node("World", root);
        // XCamera.reset() makes WaveRoot's height the height above which the world camera chases a
        // wave; up here, the wave shown in the inventory (which flies on from WaveStartPosition) is
        // not chased, so the world does not scroll away under it. A flight sets its own limit.
        Transform waveRoot = Node("WaveRoot", world, 0, 10000).transform;
        Transform env = Node("EnvironmentRoot", world).transform;
        // Effects sit half a unit nearer the camera, which is at z −50, than the wave and
        // environment roots at z 0.
        Transform fx = Node("FxRoot", world, 0, 0, -0.5f).transform;
        // These three roots are the ones listed as pauseable.
        GameGo.Pauseable = new[] { waveRoot, env, fx };

        GameObject hs = Prefab("HiScoreLine");
        HiScoreLine line = hs.AddComponent<HiScoreLine>();
        // The line is stretched to 40 by 0.3 units, the same width as the 40 used for the cameras'
        // orthographicSize.
        ArtChild("Line", hs, Color.yellow).transform.localScale = new Vector3(40, 0.3f, 1);

        Starfields starfields = buildStarfields(root);

        GameGo.world = new SGameGo.World
        {
            WaveRoot = waveRoot,
            EnvironmentRoot = env,
            FxRoot = fx,
            WaveStartPosition = Node("WaveStartPosition", world).transform,
            Generator = buildGenerator(world),
            Starfields = starfields,
            HiScoreLine = line,
            SequenceActivator = Prefab("SequenceActivator").AddComponent<SequenceActivator>(),
        };

        // Common and AdOnly each hold one group, and each group holds a single sign prefab.
        GameObject startup = Node("StartupElements", world);
        GameGo.startupElements = new SGameGo.StartupElements
        {
            Common = new[] { StartupGroup("Common", startup, "StartupSign") },
            AdOnly = new[] { StartupGroup("AdOnly", startup, "StartupSignAd") },
        };
    }

    /// <summary>Elements placed ahead of the wave at the start of a flight.</summary>
    static WorldElementsArray StartupGroup(string name, GameObject parent, string element)
    {
        WorldElementsArray a = Node(name, parent).AddComponent<WorldElementsArray>();
        GameObject e = Prefab(element);
        ArtChild("Sign", e, Rgb(0.3f, 1, 0.3f), 4);
        a.Elements = new[] { e.AddComponent<WorldElement>() };
        return a;
    }

    static Starfields buildStarfields(Transform root)
    {
        // Starfields shares the starfield camera's x and starts inactive.
        GameObject go = Node("Starfields", root, StarsX, 0, 0);
        go.SetActive(false);
        Starfields s = go.AddComponent<Starfields>();

        GameObject star = Prefab("Star");
        Star st = star.AddComponent<Star>();
        st.Body = ArtChild("Body", star, Color.white).transform;
        // 40 stars spread over a 50 by 90 area, each scaled at random between 0.1 and 0.4.
        Starfield2D stars = Node("Stars", go).AddComponent<Starfield2D>();
        stars.StarPrefab = st;
        stars.Count = 40;
        stars.Size = new Vector2(50, 90);
        stars.StarScale = new RandomFloat(0.1f, 0.4f);

        GameObject streak = Prefab("StarStreak");
        StarStreak ss = streak.AddComponent<StarStreak>();
        GameObject body = Node("Body", streak);
        ss.Body = body.transform;
        ss.Speed = 8;
        // A null root makes the trail follow itself, and it is a child of the streak's body.
        ss.Trail = Trail("Trail", body, null, 6, 0.2f, 0.05f);
        Starfield2D streaks = Node("Streaks", go).AddComponent<Starfield2D>();
        streaks.StarPrefab = ss;
        streaks.Count = 3;
        streaks.Size = new Vector2(50, 90);
        return s;
    }

    /// <summary>A trail ribbon following root (itself when null).</summary>
    static XTrail Trail(string name, GameObject parent, Transform root, float length, float width0, float width1)
    {
        GameObject go = Node(name, parent);
        XTrail t = go.AddComponent<XTrail>();
        t.MeshFilter = go.AddComponent<MeshFilter>();
        t.Renderer = go.AddComponent<MeshRenderer>();
        t.Renderer.sharedMaterial = Mat(name, Color.white);
        // Unity's bool test on an object is false for null and for destroyed objects, and in both
        // cases the trail falls back to its own transform.
        t.Root = root ? root : go.transform;
        t.MaxLength = length;
        t.Width0 = width0;
        t.Width1 = width1;
        return t;
    }

    // ---- Waves.

    static XWave WavePrefab(string name, Color color)
    {
        GameObject go = Prefab(name);
        // The body holds the physics, a contact circle of radius 0.8, two edge triggers, a shield,
        // sparks, a glow, emitters and trail anchors; the trails themselves hang from the wave
        // root.
        XWave w = go.AddComponent<XWave>();
        GameObject body = Node("Body", go);
        w.Body = body.AddComponent<XBody>();
        body.AddComponent<Rigidbody2D>();
        w.Handle = body.transform;

        GameObject roll = Node("RollGroup", body);
        ArtChild("Art", roll, color, 1.5f);
        w.RollGroup = roll.transform;

        GameObject contact = Node("Contact", body);
        w.BodyContact = contact.AddComponent<XBodyContact>();
        w.BodyContact.Tag = "Track";
        Circle(contact, 0.8f, "Untagged");
        // The edges: the body yaws to 90 when flying, so local +y is the wave's left.
        GameObject edgeL = Node("EdgeL", body, 0, 1);
        edgeL.AddComponent<XBodyFrictionTriggerL>().Tag = "Track";
        Circle(edgeL, 0.3f, "Untagged");
        GameObject edgeR = Node("EdgeR", body, 0, -1);
        edgeR.AddComponent<XBodyFrictionTriggerR>().Tag = "Track";
        Circle(edgeR, 0.3f, "Untagged");

        GameObject shield = Node("Shield", body);
        XShieldHex sh = shield.AddComponent<XShieldHex>();
        sh.MaxPower = 3;
        GameObject elements = Node("Elements", shield);
        for (int i = 0; i < 3; i++)
            ArtChild("Hex" + i, elements, Rgb(0.3f, 0.8f, 1), 0.6f, Mathf.Cos(i * 2.09f), Mathf.Sin(i * 2.09f));
        sh.Elements = elements.transform;
        sh.Glow = ArtChild("Glow", shield, Rgb(0.3f, 0.8f, 1), 3).transform;
        w.Shield = sh;

        GameObject sparks = Node("Sparks", body);
        w.Sparks = sparks.AddComponent<XSparks>();
        w.Sparks.ScaleSpeed = 4;
        XSpark spark = Node("Spark", sparks).AddComponent<XSpark>();
        spark.Body = ArtChild("Body", spark.gameObject, Color.yellow).transform;

        GameObject glow = Node("HxGlow", body);
        w.HxGlow = glow.AddComponent<XWaveHxGlow>();
        GameObject shapes = Node("Shapes", glow);
        ArtChild("Shape", shapes, Color.white, 2);
        // The glow shapes start hidden.
        shapes.SetActive(false);
        w.HxGlow.Shapes = shapes.transform;
        w.HxGlow.GlowColor = Rgb(0.5f, 1, 1);
        w.HxGlow.Duration = 0.3f;

        w.DecayEmitters = new[] { Node("Decay", body).AddComponent<ParticleSystem>() };
        // The scrape emitters use the same ±1 y offsets as the EdgeL and EdgeR triggers.
        w.ScrapeEmitterL = Node("ScrapeL", body, 0, 1).AddComponent<ParticleSystem>();
        w.ScrapeEmitterR = Node("ScrapeR", body, 0, -1).AddComponent<ParticleSystem>();

        // Trails hang from two points behind the body; their bends are in world space.
        Transform t0 = Node("TrailRoot0", body, -1, 0.4f).transform;
        Transform t1 = Node("TrailRoot1", body, -1, -0.4f).transform;
        // The trails are parented to the wave root, not to the body, while their anchors move with
        // the body; each is 10 long and narrows from 0.4 to 0.05.
        w.Trails = new[] { Trail("Trail0", go, t0, 10, 0.4f, 0.05f), Trail("Trail1", go, t1, 10, 0.4f, 0.05f) };

        w.DeathExplosion = DeathExplosion;
        // The marker sits 4 units above the wave's root.
        w.InventoryOffsetMarker = Node("InventoryOffset", go, 0, 4).transform;
        return w;
    }

    // ---- Inventory and bonuses.

    static void buildInventory(Transform game)
    {
        GameObject inv = Node("Inventory", game);

        // Each wave builds its own prefab; the prices are 0, 10 and 1000.
        InventoryWavesIndex waves = Node("Waves", inv).AddComponent<InventoryWavesIndex>();
        waves.Items = new[]
        {
            InvWave("Spark", "The first wave.", 0, Rgb(0.3f, 0.8f, 1), waves.gameObject),
            InvWave("Comet", "A quick one.", 10, Rgb(1, 0.6f, 0.2f), waves.gameObject),
            InvWave("Nova", "Bright and rare.", 1000, Rgb(1, 0.3f, 1), waves.gameObject),
        };

        GameObject b = Node("Bonuses", inv);
        InventoryBonusIndex bonuses = b.AddComponent<InventoryBonusIndex>();
        GameGo.bonus = new SGameGo.Bonuses
        {
            FullVersion = Bonus<InventoryBonusRealNonConsumable>("Full Version", "No ads, and continues restored.", InventoryBonus.Class.Real, 0, b),
            StartupShield = Bonus<InventoryBonusVideo>("Startup Shield", "Watch a video: a shield for {0} flight.", InventoryBonus.Class.Video, 0, b),
            Stamina = Bonus<InventoryBonusHxMultiplier>("Stamina", "Space shield drains at half speed for {0} flights.", InventoryBonus.Class.Hx, 20, b),
            Balance = Bonus<InventoryBonusHx>("Balance", "No camera rock'n'roll for {0} flights.", InventoryBonus.Class.Hx, 15, b),
            Teleport = Bonus<InventoryBonusTeleport>("Teleport", "Start the next flight at an explored sequence.", InventoryBonus.Class.Hx, 30, b),
        };
        // The crystal pack is listed in the bonus index but has no field of its own in
        // GameGo.bonus.
        InventoryBonusRealCrystals crystals = Bonus<InventoryBonusRealCrystals>("Crystal Pack", "50000 crystals.", InventoryBonus.Class.Real, 0, b);
        GameGo.bonus.FullVersion.StoreId = "inventory.adfree";
        crystals.StoreId = "inventory.crystals.pack1";
        // Flights active: startup shield 1, stamina 3 at a 0.5 multiplier, balance 3, teleport 1.
        GameGo.bonus.StartupShield.FlightsActive = 1;
        GameGo.bonus.Stamina.FlightsActive = 3;
        GameGo.bonus.Stamina.Multiplier = 0.5f;
        GameGo.bonus.Balance.FlightsActive = 3;
        GameGo.bonus.Teleport.FlightsActive = 1;
        bonuses.Items = new InventoryBonus[]
        {
            GameGo.bonus.FullVersion, crystals, GameGo.bonus.StartupShield,
            GameGo.bonus.Stamina, GameGo.bonus.Balance, GameGo.bonus.Teleport,
        };

        GameGo.inventory = new SGameGo.Inventory { WavesIndex = waves, BonusIndex = bonuses, WaveLockedShape = Shape("WaveLocked", Color.grey) };
    }

    static InventoryWave InvWave(string name, string description, int price, Color color, GameObject parent)
    {
        InventoryWave w = Node(name, parent).AddComponent<InventoryWave>();
        w.Name = name;
        w.Description = description;
        w.Price = price;
        w.KeyColor = color;
        w.Shape = Shape(name + "Shape", color);
        w.ShapeLocked = Shape(name + "ShapeLocked", Color.grey);
        // The prefab name is "Wave" plus the wave name, e.g. "WaveSpark".
        w.WavePrefab = WavePrefab("Wave" + name, color);
        return w;
    }

    static T Bonus<T>(string name, string description, InventoryBonus.Class c, int price, GameObject parent) where T : InventoryBonus
    {
        // Spaces are removed for the node and shape names, so "Full Version" becomes the node
        // "FullVersion" and the shape "FullVersionShape".
        T b = Node(name.Replace(" ", ""), parent).AddComponent<T>();
        b.Name = name;
        b.Description = description;
        b.BonusClass = c;
        b.Price = price;
        b.Shape = Shape(name.Replace(" ", "") + "Shape", Color.white);
        b.ButtonColorActive_Color = Rgb(0.2f, 1, 0.4f);
        b.ButtonColorActive_Emissive = Rgb(0.1f, 0.5f, 0.2f);
        b.ButtonColorInactive_Color = Color.grey;
        b.ButtonColorInactive_Emissive = Color.black;
        return b;
    }

    /// <summary>A plain shape prefab (face of buttons, icons, tags).</summary>
    static axShape Shape(string name, Color color)
    {
        GameObject go = Prefab(name);
        Art(go, color);
        // Art is applied to the prefab before the axShape component is added and returned.
        return go.AddComponent<axShape>();
    }
}
