/*
 * Builds the generator under the given world node and fills a "TrackData" child with what its
 * track reads: weighted element ranges, cells, row patterns, sections, section descriptions and
 * sequences. Pick-ups, obstacles and tiles are made as prefabs under the inactive container and
 * passed to Pool with fixed capacities. Tiles then point at those prefabs, cells at tiles, rows at
 * cells, sections at rows, descriptions at sections and sequences at descriptions, so each layer
 * is built before the one that refers to it. The GTrack ends up holding three PSequence entries in
 * a fixed order.
 */
using UnityEngine;

/// <summary>
/// The generator and its track: the tile kinds with their pools, the cells, rows, sections and
/// section descriptions, and a demo sequence followed by two default ones.
/// </summary>
/// <remarks>
/// Sections are 4 rows of 5 cells, GridSize 3 (cells 6 apart, rows 5.2 apart), row shifts 0,+1,-1,+1
/// so the track zigzags in place: the wave flying straight up x = 0 stays on it. The demo has
/// crystals on that path; the first default sequence has crystals, a cell consumable, a gap (off the
/// track) with off-track switch tiles, random and context cells, then an obstacle on the path.
/// </remarks>
public static partial class Scene
{
    /// <summary>
    /// Parent of every data node made by Range, Cell, Row, Section, Desc and Sequence. It is set at
    /// the start of buildGenerator; while it is null, the GameObject overload of Node would
    /// dereference a null parent.
    /// </summary>
    static GameObject Data;

    static Generator buildGenerator(GameObject world)
    {
        GameObject go = Node("Generator", world);
        Generator gen = go.AddComponent<Generator>();
        gen.Mode = 0;
        GTrack track = go.AddComponent<GTrack>();
        gen.Track = track;
        Data = Node("TrackData", go);

        // Pick-ups and obstacles.
        CHx hx = SubElementPrefab<CHx>("Crystal", 0.3f, "Consumable", Rgb(0.3f, 1, 1), false);
        Pool(hx, 60);
        // Only the crystal above is built with expands false, so it alone gets no "Expand" clip;
        // the cell consumable and the obstacle get one.
        CCellConsumable cellConsumable = SubElementPrefab<CCellConsumable>("CellConsumable", 0.4f, "Consumable", Rgb(0.3f, 1, 0.5f), true);
        cellConsumable.Hx = 5;
        cellConsumable.ProbabilityMultiplier = 2;
        Pool(cellConsumable, 20);
        Obstacle obstacle = SubElementPrefab<Obstacle>("Obstacle", 0.5f, "Obstacle", Rgb(0.8f, 0.2f, 0.2f), true);
        Pool(obstacle, 10);

        // A formation prefab whose three points stand in a vertical line at local y -0.5, 0 and
        // 0.5. TileHx receives it through a one-entry range.
        GameObject formation = Prefab("HxFormationLine");
        HxFormation f = formation.AddComponent<HxFormation>();
        f.Points = new[] { Node("P0", formation, 0, -0.5f).transform, Node("P1", formation).transform, Node("P2", formation, 0, 0.5f).transform };

        // The tile kinds.
        Tile plain = TilePrefab<Tile>("TilePlain", Rgb(0.2f, 0.3f, 0.6f), 120);
        TileObstacle tileObstacle = TilePrefab<TileObstacle>("TileObstacle", Rgb(0.4f, 0.2f, 0.3f), 20);
        tileObstacle.ObstaclePrefab = obstacle;
        TileObstacleRange tileObstacleRange = TilePrefab<TileObstacleRange>("TileObstacleRange", Rgb(0.5f, 0.2f, 0.2f), 20);
        // Unlike TileObstacle, which holds the obstacle prefab directly, this tile gets it through
        // Range with a single entry of weight 1, since b and c default to null.
        tileObstacleRange.ObstacleRange = Range("Obstacles", obstacle.gameObject);
        TileConsumable tileConsumable = TilePrefab<TileConsumable>("TileConsumable", Rgb(0.2f, 0.5f, 0.3f), 20);
        tileConsumable.ConsumablePrefab = cellConsumable;
        TileCellConsumable tileCellConsumable = TilePrefab<TileCellConsumable>("TileCellConsumable", Rgb(0.2f, 0.6f, 0.4f), 20);
        tileCellConsumable.ConsumablePrefab = cellConsumable;
        TileHx tileHx = TilePrefab<TileHx>("TileHx", Rgb(0.2f, 0.5f, 0.6f), 20);
        tileHx.Formations = Range("Formations", formation);
        tileHx.Hxs = Range("Crystals", hx.gameObject);
        TileOffTrackSwitch tileSwitch = TilePrefab<TileOffTrackSwitch>("TileOffTrackSwitch", Rgb(0.5f, 0.5f, 0.2f), 20);
        // Both switch groups are full-size quads at the tile's centre, green for on-track and red
        // for off-track, so they overlap exactly.
        tileSwitch.GroupOnTrack = ArtChild("OnTrack", tileSwitch.gameObject, Rgb(0, 1, 0), 1, 0, 0).transform;
        tileSwitch.GroupOffTrack = ArtChild("OffTrack", tileSwitch.gameObject, Color.red, 1, 0, 0).transform;

        GContext context = Node("Context", Data).AddComponent<GContext>();
        // Context cells: a range of the plain tile at weight 1 and the crystal tile at 0.2, each
        // weight a constant distribution.
        context.Cells = Range("ContextCells", plain.gameObject, 1, tileHx.gameObject, 0.2f);
        track.Context = context;

        // Cells.
        GCell P = Cell("Plain", plain);
        GCell Hx = Cell("Hx", tileHx);
        GCell Ob = Cell("Obstacle", tileObstacleRange);
        GCell Ok = Cell("ObstacleKind", tileObstacle);
        GCell Co = Cell("Consumable", tileConsumable);
        GCell Cc = Cell("CellConsumable", tileCellConsumable);
        GCell Sw = Cell("Switch", tileSwitch);
        // Cells with no tile of their own: Random gets a three-entry range (plain 1, cell
        // consumable 0.3, consumable 0.2), FromContext gets neither a tile nor a range, and None
        // is also marked not to generate.
        GCell Rn = Cell("Random", null);
        Rn.CellRange = Range("RandomCells", plain.gameObject, 1, tileCellConsumable.gameObject, 0.3f, tileConsumable.gameObject, 0.2f);
        GCell Cx = Cell("FromContext", null);
        GCell No = Cell("None", null);
        No.GenerateCell = false;

        // Sections (rows: even rows have a cell at x = 0, odd rows cells at x = -3 and 3).
        GSection demo = Section("Demo",
            Row(P, P, P, P, P), Row(P, P, P, P, P), Row(P, P, Hx, P, P), Row(P, P, P, P, P));
        // Row arguments are evaluated left to right before each Section call, so on the first
        // build row nodes are numbered in order: Demo holds Row0 to Row3, Crystals Row4 to Row7,
        // and so on.
        GSection crystals = Section("Crystals",
            Row(P, P, Hx, P, P), Row(P, Cx, Cx, P, P), Row(P, P, Cc, P, P), Row(P, P, P, P, P));
        // The gap: no cell near x = 0 for two rows (a GenerateCell=false cell, an empty slot).
        GSection gap = Section("Gap",
            Row(P, Sw, P, Sw, P), Row(Ok, No, No, P, Co), Row(P, P, null, P, P), Row(P, No, No, Sw, P));
        GSection random = Section("Random",
            Row(Rn, Rn, Rn, Rn, Rn), Row(Cx, Cx, Cx, Cx, Cx), Row(P, P, Cc, P, P), Row(P, Rn, Rn, P, P));
        GSection obstacles = Section("Obstacles",
            Row(P, P, P, P, P), Row(P, P, P, P, P), Row(P, P, Ob, P, P), Row(P, P, P, P, P));

        // The demo sequence resets the camera to a still idle and plays the demo section twice.
        GSequence demoSeq = Sequence("Tutorial", GSequence.TrackType.Demo, Rgb(0.05f, 0.05f, 0.2f), Color.yellow,
            new XCameraCommand { CameraAction = XCameraCommand.Action.Reset, IdleMode = XCamera.Mode.Still },
            Desc("Demo", demo, 2));
        // The RockNRoll component is created under the generator node while this sequence is
        // built; its camera command idles in RockNRoll mode with zoom 1.1 and roll 10.
        GSequence first = Sequence("Crystal Run", GSequence.TrackType.Default, Rgb(0.1f, 0.05f, 0.2f), Rgb(0.3f, 1, 1),
            new XCameraCommand { CameraAction = XCameraCommand.Action.ZoomRoll, Zoom = 1.1f, Roll = 10, IdleMode = XCamera.Mode.RockNRoll, RockNRoll = buildRockNRoll(go) },
            Desc("Crystals", crystals, 1), Desc("Gap", gap, 1), Desc("Random", random, 1), Desc("Obstacles", obstacles, 1));
        // This description has no fixed section. It sets SectionsRange over crystals and random at
        // equal weight 1, with Random set and a repeat of 2.
        GSectionDescription mixed = Desc("Mixed", null, 2);
        mixed.SectionsRange = Range("MixedSections", crystals.gameObject, 1, random.gameObject, 1);
        mixed.Random = true;
        GSequence second = Sequence("Drift", GSequence.TrackType.Default, Rgb(0.15f, 0.05f, 0.05f), Rgb(1, 0.5f, 0.2f),
            new XCameraCommand { CameraAction = XCameraCommand.Action.Zoom, Zoom = 0.9f, IdleMode = XCamera.Mode.Still },
            mixed, Desc("Obstacles2", obstacles, 1));
        // Only the second sequence sets WaveSpeed; the other two keep the GSequence default.
        second.WaveSpeed = 1.2f;

        // The settings dialog builds one ButtonSequence per entry of this array, and the teleport
        // dialog builds three ButtonSequenceTeleport with SequenceIndex 0 to 2, matching these
        // three entries.
        track.Sequences = new[] { PSeq(demoSeq), PSeq(first), PSeq(second) };
        return gen;
    }

    static GTrack.PSequence PSeq(GSequence s)
    {
        return new GTrack.PSequence { Sequence = s, Distribution = new PDistributionConstFloat(1, 1) };
    }

    /// <summary>
    /// A pooled cell: the root holds the component and the "Expand" clip; Body (shown when the cell
    /// expands, scaled to the cell) holds the art and the "Track" trigger; CellComplexElements
    /// also get the Group their sub-elements go into.
    /// </summary>
    static T TilePrefab<T>(string name, Color color, int capacity) where T : CellElement
    {
        GameObject go = Prefab(name);
        T tile = go.AddComponent<T>();
        tile.ExpandAnimation = Clips(go, 0.2f, "Expand");
        GameObject body = Node("Body", go);
        MeshRenderer r = Art(body, color);
        Circle(body, 1, "Track");
        tile.Body = body.transform;
        // The two type tests are separate, so a class that is both a Tile and a CellComplexElement
        // would get both sets of flash fields; each set reuses the Body renderer r.
        if (tile is Tile t)
        {
            t.Renderer = r;
            t.FlashColor = Color.white;
            t.FlashDuration = 0.2f;
        }
        if (tile is CellComplexElement ce)
        {
            // The Group sits 0.1 toward negative z from Body, so sub-elements placed in it lie at
            // a different depth from the tile's quad.
            ce.Group = Node("Group", go, 0, 0, -0.1f).transform;
            ce.TileRenderer = r;
            ce.TileFlashColor = Color.white;
            ce.TileFlashDuration = 0.2f;
        }
        Pool(tile, capacity);
        return tile;
    }

    /// <summary>An obstacle or pick-up: Handle (scaled to the cell) holds the art and a tagged trigger.</summary>
    static T SubElementPrefab<T>(string name, float radius, string tag, Color color, bool expands) where T : CellSubElement
    {
        GameObject go = Prefab(name);
        T e = go.AddComponent<T>();
        if (expands)
            e.ExpandAnimation = Clips(go, 0.2f, "Expand");
        GameObject handle = Node("Handle", go);
        e.Handle = handle.transform;
        GameObject mesh = Node("Mesh", handle);
        // Mesh is scaled to the diameter, so radius 0.3 gives a 0.6 quad and 0.5 gives 1.0. The
        // trigger's radius 0.5 is in Mesh's scaled space, so it meets the quad's edges whatever
        // the radius.
        Art(mesh, color, 2 * radius);
        Circle(mesh, 0.5f, tag);
        return e;
    }

    static GElementsRange Range(string name, GameObject a, float wa = 1, GameObject b = null, float wb = 1, GameObject c = null, float wc = 1)
    {
        // The first prefab a is always included. b and c are added only when non-null, using
        // Unity's object truth test, so entries keep the order a, b, c, and any weight left out
        // defaults to 1.
        GElementsRange r = Node(name, Data).AddComponent<GElementsRange>();
        var list = new System.Collections.Generic.List<DistributedElement> { Element(a, wa) };
        if (b) list.Add(Element(b, wb));
        if (c) list.Add(Element(c, wc));
        r.Elements = list.ToArray();
        return r;
    }

    static DistributedElement Element(GameObject prefab, float weight)
    {
        return new DistributedElement { Prefab = prefab, Distribution = new PDistributionConstFloat(weight, weight) };
    }

    static GCell Cell(string name, CellElement cell)
    {
        GCell c = Node("Cell" + name, Data).AddComponent<GCell>();
        c.Cell = cell;
        return c;
    }

    /// <summary>
    /// Counter that gives each row node a distinct name; Row increments it after each use, so the
    /// names follow creation order.
    /// </summary>
    static int RowCount;

    static GRowPattern Row(params GCell[] cells)
    {
        GRowPattern r = Node("Row" + RowCount++, Data).AddComponent<GRowPattern>();
        r.Cells = cells;
        return r;
    }

    static GSection Section(string name, params GRowPattern[] rows)
    {
        GameObject go = Node("Section" + name, Data);
        GSection s = go.AddComponent<GSection>();
        GSectionPattern p = go.AddComponent<GSectionPattern>();
        p.Rows = new GSectionPattern.GRow[rows.Length];
        for (int i = 0; i < rows.Length; i++)
            p.Rows[i] = new GSectionPattern.GRow { Shift = i == 0 ? 0 : (i % 2 == 1 ? 1 : -1), Pattern = rows[i] };
        s.Pattern = p;
        s.GridSize = 3;
        s.ExpandDistance = new PDistributionRangeFloat(40, 40, 40, 40);
        return s;
    }

    static GSectionDescription Desc(string name, GSection section, int repeat)
    {
        GSectionDescription d = Node("Description" + name, Data).AddComponent<GSectionDescription>();
        d.Section = section;
        d.Repeat = repeat;
        return d;
    }

    static GSequence Sequence(string title, GSequence.TrackType type, Color bg, Color marker, XCameraCommand command, params GSectionDescription[] sections)
    {
        // Spaces are dropped only from node names. "Crystal Run" becomes the node
        // "SequenceCrystalRun" and the prefab "MarkerCrystalRun", while Title keeps the space.
        GSequence s = Node("Sequence" + title.Replace(" ", ""), Data).AddComponent<GSequence>();
        s.Type = type;
        s.Title = title;
        s.CameraCommand = command;
        s.Sections = sections;
        s.BgColor = bg;
        // The sky is the background with each channel doubled and alpha 1: the first sequence's
        // (0.1, 0.05, 0.2) gives (0.2, 0.1, 0.4).
        s.SkyColor = Rgb(bg.r * 2, bg.g * 2, bg.b * 2);
        s.SequenceMarkerColor = marker;

        // The marker is a prefab under the inactive container with a RotateObject at speed 90
        // about z. GetComponent returns that same component for the Marker field.
        GameObject m = Prefab("Marker" + title.Replace(" ", ""));
        ArtChild("Art", m, marker);
        m.AddComponent<RotateObject>().Speed = new Vector3(0, 0, 90);
        s.Marker = m.GetComponent<RotateObject>();
        return s;
    }

    static RockNRoll buildRockNRoll(GameObject parent)
    {
        // Camera motion for the first sequence: ActionInterval is 1 to 2, ActionProbability has
        // both bounds at 1, and Roll and Zoom have equal occurrence. Rolls range over -15 to 15
        // and zooms over 0.9 to 1.2, each with a duration of 0.5 to 1.
        RockNRoll r = Node("RockNRoll", parent).AddComponent<RockNRoll>();
        r.ActionInterval = new RandomFloat(1, 2);
        r.ActionProbability = new RandomFloat(1, 1);
        r.SpecificActionProbability = new RockNRoll.RandomRangeAction
        {
            Elements = new[]
            {
                new RockNRoll.RockNRollAction { Action = RockNRoll.Action.Roll, Occurence = new RandomFloat(1, 1) },
                new RockNRoll.RockNRollAction { Action = RockNRoll.Action.Zoom, Occurence = new RandomFloat(1, 1) },
            }
        };
        r.RollRanges = new RockNRoll.RandomRangeRoll
        {
            Elements = new[] { new RockNRoll.Roll { Range = new RandomFloat(-15, 15), Duration = new RandomFloat(0.5f, 1), Occurence = new RandomFloat(1, 1) } }
        };
        r.ZoomRanges = new RockNRoll.RandomRangeZoom
        {
            Elements = new[] { new RockNRoll.Zoom { Range = new RandomFloat(0.9f, 1.2f), Duration = new RandomFloat(0.5f, 1), Occurence = new RandomFloat(1, 1) } }
        };
        return r;
    }
}
