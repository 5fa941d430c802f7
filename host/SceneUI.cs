/*
 * Builds the UI under a node at x = UIX. It makes a UI camera (depth 10) and a UI3D camera (depth
 * 5), then the input manager, steering controls, flight indicators with the pause button, dialogs
 * and debug tools, and last the screen fader and flash. Buttons are placed on a shared grid of
 * slots taken in call order, so inserting, removing or reordering any Button call moves every
 * later button. The builders read the track's sequences, the inventory's item lists and the audio
 * sources set earlier in Build, and they write the cameras, wave UI, dialogs, fader and flash back
 * into ComGo and GameGo.
 */
using UnityEngine;

/// <summary>
/// The UI, seen by the UI camera at x = 1000: one of each dialog with its buttons and widgets, the
/// flight's indicators, the pause button, the steering controls, the input manager, the screen
/// fader and flash, and the debug tools. Every button has its own place on a grid (so taps never
/// land on two), away from the middle band of the screen, which is kept free for held touches and
/// swipes.
/// </summary>
public static partial class Scene
{
    /// <summary>
    /// Root of the UI, placed at x = UIX under the scene root; Place adds button offsets to its
    /// world position.
    /// </summary>
    static Transform UI;
    /// <summary>
    /// Shared TextPanel prefab given to every SwitchTurnWidget. It is made first in buildUI, so
    /// Switch never hands out null.
    /// </summary>
    static TextPanel TextPanelPrefab;
    /// <summary>
    /// Clip names given to every ButtonAnimated; Clips makes the first, "Show", the default clip.
    /// </summary>
    static readonly string[] ButtonClips = { "Show", "Hide", "Appear", "Reappear", "Disappear", "Touch", "Unlock" };

    static void buildUI(Transform root)
    {
        UI = Node("UI", root, UIX).transform;
        TextPanelPrefab = Prefab("TextPanel").AddComponent<TextPanel>();
        TextPanelPrefab.Text = Text(TextPanelPrefab.gameObject, "", 0.2f);

        GameObject uiCam = Node("UICamera", root, UIX);
        XUICamera xu = uiCam.AddComponent<XUICamera>();
        Camera c = Node("Camera", uiCam, 0, 0, -10).AddComponent<Camera>();
        c.orthographicSize = 10;
        // Commands.tap picks the camera of highest depth whose view holds the object, so when both
        // UI cameras hold a UI object, this depth-10 camera wins over the depth-5 UI3D one.
        c.depth = 10;
        // A fresh Cameras value holding only the UI camera replaces whatever ComGo.cam held.
        ComGo.cam = new SComGo.Cameras { UI = xu };

        GameObject ui3d = Node("UI3DCamera", root, UIX);
        XUI3DCamera x3 = ui3d.AddComponent<XUI3DCamera>();
        Camera c3 = Node("Camera", ui3d, 0, 0, -10).AddComponent<Camera>();
        c3.orthographicSize = 10;
        c3.depth = 5;
        // This writes into GameGo.cam, so that object must already exist when buildUI runs.
        GameGo.cam.UI3D = x3;

        Node("UIManager", UI).AddComponent<axUIManager>();
        buildControls();
        buildWaveUI();
        buildDialogs();
        buildDebug();

        // The fader sits at z -2, nearer the cameras at z -10 than the flash at -1.5 and the
        // buttons at 0.
        GameObject fader = Node("ScreenFader", UI, 0, 0, -2);
        fader.SetActive(false);
        Art(fader, Color.black, 30);
        axFader f = fader.AddComponent<axFader>();

        Flash flash = Node("Flash", UI, 0, 0, -1.5f).AddComponent<Flash>();
        // The flash quad is kept inactive while the Flash component itself stays active.
        flash.Renderer = ArtChild("Quad", flash.gameObject, Color.black, 30);
        flash.Renderer.gameObject.SetActive(false);
        GameGo.fx.Flash = flash;

        // This must follow buildWaveUI, which replaces GameGo.ui with a new object; a fader set
        // before that call would be lost.
        GameGo.ui.ScreenFader = f;
    }

    // ---- Places for buttons.

    const int Columns = 7;
    /// <summary>
    /// Index of the next button place, read row by row: row Slot / 7, column Slot % 7. Build resets
    /// it to 0.
    /// </summary>
    static int Slot;

    /// <summary>The next free button place (relative to the UI): 7 columns 1.5 apart, rows 1.25 apart.</summary>
    static Vector3 NextSlot()
    {
        // Worked rows: y = 9 - 1.25r gives 9, 7.75, ... 1.5 for rows 0 to 6. Rows 7 and 8 give
        // 0.25 and -1, so their 14 places are skipped because |y| < 1.3; rows from 9 on give -2.25
        // and below. Columns run from x = -4.5 to 4.5.
        while (true)
        {
            int r = Slot / Columns, c = Slot % Columns;
            Slot++;
            float y = 9 - r * 1.25f;
            if (Mathf.Abs(y) < 1.3f)
                continue;
            return new Vector3(-4.5f + c * 1.5f, y, 0);
        }
    }

    /// <summary>A whole free row; its first place.</summary>
    static Vector3 NextRow()
    {
        // Example: Slot 10 is row 1, column 3, so it jumps by 4 to 14. NextSlot then returns row
        // 2, column 0 and leaves 15, and adding 6 leaves 21, the start of row 3. If the row falls
        // in the skipped band, NextSlot moves on first, and the rest of the row it actually
        // returns is reserved.
        if (Slot % Columns != 0)
            Slot += Columns - Slot % Columns;
        Vector3 p = NextSlot();
        Slot += Columns - 1;
        return p;
    }

    static void Place(GameObject go, Vector3 uiPosition)
    {
        // This sets the world position, not the local one, so a button's place ignores its parent
        // dialog's position; with the scene root at the origin, UI.position is (1000, 0, 0).
        go.transform.position = UI.position + uiPosition;
    }

    // ---- Builders.

    /// <summary>A dialog: inactive until shown, with "Show" and "Hide" clips.</summary>
    static T Dialog<T>(string name) where T : axUIDialog
    {
        GameObject go = Node(name, UI);
        // The dialog is deactivated before T is added, so it stays hidden until code activates it;
        // "Show" is its default clip.
        go.SetActive(false);
        Clips(go, 0.2f, "Show", "Hide");
        return go.AddComponent<T>();
    }

    /// <summary>A button at the next free place with a BoxCollider2D; its parts as its class reads them.</summary>
    static T Button<T>(string name, Component parent) where T : axUIButton
    {
        GameObject go = Node(name, parent.transform);
        Place(go, NextSlot());
        // The 1.2 by 1.0 box is smaller than the 1.5 by 1.25 grid step, leaving gaps of 0.3 and
        // 0.25 between neighbours, so with unscaled parents no two boxes overlap.
        go.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.0f);
        T b = go.AddComponent<T>();
        if (b is ButtonAnimated animated)
            animated.Anim = Clips(go, 0.2f, ButtonClips);
        if (b is FlipButton flip)
            flip.Face = Node("Face", go, 0, 0, -0.05f).transform;
        // Art choice: a ButtonExplodeable gets its quad under MeshRoot, any other button that is
        // not a FlipButton gets a plain Art child, and a FlipButton that is not explodeable gets
        // only its Face, with no quad.
        if (b is ButtonExplodeable explodeable)
        {
            GameObject meshRoot = Node("MeshRoot", go);
            ArtChild("Mesh", meshRoot, Rgb(0.2f, 0.8f, 1));
            explodeable.MeshRoot = meshRoot.transform;
        }
        else if (!(b is FlipButton))
            ArtChild("Art", go, Rgb(0.2f, 0.8f, 1));
        return b;
    }

    static TextMesh Label(string name, Component parent, string text, float x = 0, float y = 0)
    {
        // Labels use local x and y under their parent and take no grid place.
        return Text(Node(name, parent.transform, x, y), text);
    }

    static SwitchTurnWidget Switch(string name, Component parent, float y)
    {
        // Switch widgets sit at local y under their parent, not on the grid. The top and bottom
        // roots are 0.5 above and below the shape's centre.
        GameObject go = Node(name, parent.transform, 0, y);
        SwitchTurnWidget w = go.AddComponent<SwitchTurnWidget>();
        GameObject shape = Node("Shape", go);
        w.Shape = shape.transform;
        w.RootTop = Node("RootTop", shape, 0, 0.5f).transform;
        w.RootFront = Node("RootFront", shape).transform;
        w.RootBottom = Node("RootBottom", shape, 0, -0.5f).transform;
        w.TextPanel = TextPanelPrefab;
        w.TurnDuration = 0.2f;
        return w;
    }

    // ---- Flight.

    static void buildControls()
    {
        GameObject go = Node("Controls", UI);
        XWaveControlChase chase = go.AddComponent<XWaveControlChase>();
        // The arrow keys steer the chase control. The host's "key LeftArrow" and "key RightArrow"
        // commands hold one down for a frame and release it the next.
        chase.KeyTurnLeft = KeyCode.LeftArrow;
        chase.KeyTurnRight = KeyCode.RightArrow;
        go.AddComponent<XWaveControlSwipes>();
        SwipeLeft left = go.AddComponent<SwipeLeft>();
        left.Direction = new Vector2(-1, 0);
        SwipeRight right = go.AddComponent<SwipeRight>();
        right.Direction = new Vector2(1, 0);
        // Both swipe detectors share AngleDiscrepancy 30, Distance 1 and Duration 0.2; only
        // Direction differs.
        foreach (DirectSwipe s in new DirectSwipe[] { left, right })
        {
            s.AngleDiscrepancy = 30;
            s.Distance = 1;
            s.Duration = 0.2f;
        }
    }

    static void buildWaveUI()
    {
        GameObject group = Node("WaveGroup", UI);
        Animation anim = Clips(group, 0.2f, "Show");

        FlightMeter meter = Node("FlightMeter", group, 0, 1.8f).AddComponent<FlightMeter>();
        GameObject meterRoot = Node("Root", meter.gameObject);
        // The meter's visible parts hang under Root, which starts inactive; the tutorial tag below
        // follows the same pattern.
        meterRoot.SetActive(false);
        meter.Root = meterRoot.transform;
        meter.Distance = Label("Distance", meterRoot.transform, "0'00", -1);
        meter.HiScore = Label("HiScore", meterRoot.transform, "0'00", 1);

        SequenceIndicator indicator = Node("SequenceIndicator", group, -4, 1.8f).AddComponent<SequenceIndicator>();
        indicator.MarkerRoot = Node("MarkerRoot", indicator.gameObject).transform;

        EnergyIndicator energy = Node("EnergyIndicator", group, 4, 1.8f).AddComponent<EnergyIndicator>();
        energy.Bar = ArtChild("Bar", energy.gameObject, Rgb(0.3f, 0.8f, 1)).transform;
        energy.Length = 2;

        TutorialInfoTag tag = Node("TutorialInfoTag", group, 0, -1.8f).AddComponent<TutorialInfoTag>();
        GameObject tagRoot = Node("Root", tag.gameObject);
        tagRoot.SetActive(false);
        Label("Hint", tagRoot.transform, "Hold left or right to steer");
        tag.Root = tagRoot.transform;

        // The pause button takes the next grid place under UI itself and starts inactive;
        // PauseContext below points at its transform.
        ButtonPause pause = Button<ButtonPause>("ButtonPause", UI);
        pause.gameObject.SetActive(false);

        // GameGo.waveUI and GameGo.ui are replaced by new objects here, so any fields set on them
        // before this call would be dropped.
        GameGo.waveUI = new SGameGo.WaveUI { FlightMeter = meter, SequenceIndicator = indicator, EnergyIndicator = energy, TutorialInfoTag = tag };
        GameGo.ui = new SGameGo.UI { PauseContext = new[] { pause.transform }, WaveGroupAnimation = anim };
    }

    // ---- Dialogs.

    static void buildDialogs()
    {
        // The dialogs are created in this order, and that order fixes the grid places of all their
        // buttons.
        GameGo.dialog = new SGameGo.Dialogs();
        SGameGo.Dialogs d = GameGo.dialog;

        d.PublisherIntro = Dialog<DialogPublisherIntro>("DialogPublisherIntro");
        d.PublisherIntro.Duration = 1;
        ArtChild("Logo", d.PublisherIntro.gameObject, Color.white, 3);

        d.Intro = Dialog<DialogIntro>("DialogIntro");
        d.Intro.ButtonPlay = Button<ButtonPlay>("ButtonPlay", d.Intro);
        // The highlight is a child of the play button, so it shares the button's place instead of
        // taking a grid place.
        GameObject highlight = Node("Highlight", d.Intro.ButtonPlay.gameObject);
        ButtonHighlight h = highlight.AddComponent<ButtonHighlight>();
        h.Anim = Clips(highlight, 0.2f, "Show");
        h.Shape = ArtChild("Shape", highlight, Color.yellow, 1.3f).transform;
        d.Intro.ButtonPlay.ButtonHighlight = h;
        d.Intro.ButtonInventory = InventoryButton(d.Intro);
        d.Intro.ButtonSettings = Button<ButtonSettings>("ButtonSettings", d.Intro);
        d.Intro.ButtonStats = Button<ButtonStats>("ButtonStats", d.Intro);
        d.Intro.ButtonCM = Button<ButtonCM>("ButtonCM", d.Intro);
        VersionTag version = Node("VersionTag", d.Intro.gameObject, 4, -9.5f).AddComponent<VersionTag>();
        version.Tag = Text(version.gameObject, "");

        d.Tiles = Dialog<DialogTiles>("DialogTiles");
        d.Continue = buildContinue();

        d.Pause = Dialog<DialogPause>("DialogPause");
        d.Pause.ButtonResume = Button<ButtonResume>("ButtonResume", d.Pause);
        // ButtonHome still takes a grid place, though no field keeps it.
        Button<ButtonHome>("ButtonHome", d.Pause);

        d.Settings = buildSettings();
        d.StatsError = Dialog<DialogStatsError>("DialogStatsError");

        d.Inventory = Dialog<DialogInventory>("DialogInventory");
        d.InventoryWaves = buildInventoryWaves(d.Inventory);
        d.InventoryBonuses = buildInventoryBonuses(d.Inventory);
        // The radio group's node sits under the inventory dialog; its two section buttons take
        // grid places like any other button.
        FlipButtonRadioGroup sections = Node("Sections", d.Inventory.gameObject).AddComponent<FlipButtonRadioGroup>();
        ButtonSection waves = Button<ButtonSection>("ButtonSectionWaves", sections);
        waves.Dialog = d.InventoryWaves;
        waves.PanelActive = Shape("SectionWavesActive", Color.white);
        waves.PanelInactive = Shape("SectionWavesInactive", Color.grey);
        ButtonSectionBonuses bonuses = Button<ButtonSectionBonuses>("ButtonSectionBonuses", sections);
        bonuses.Dialog = d.InventoryBonuses;
        bonuses.PanelActive = Shape("SectionBonusesActive", Color.white);
        bonuses.PanelInactive = Shape("SectionBonusesInactive", Color.grey);
        bonuses.PanelInactiveHighlighted = Shape("SectionBonusesHighlighted", Color.yellow);
        d.Inventory.Sections = sections;

        d.BonusTeleport = Dialog<DialogBonusTeleport>("DialogBonusTeleport");
        d.BonusTeleport.HxCounter = Switch("HxCounter", d.BonusTeleport, -1.8f);
        d.BonusTeleport.HxIconSwitch = Switch("HxIconSwitch", d.BonusTeleport, 1.8f);
        d.BonusTeleport.HxIcon = Shape("HxIcon", Rgb(0.3f, 1, 1));
        // Three teleport buttons with SequenceIndex 0, 1 and 2, each with an explored and an
        // unexplored shape of scale 0.8 at its centre.
        for (int i = 0; i < 3; i++)
        {
            ButtonSequenceTeleport b = Button<ButtonSequenceTeleport>("ButtonSequenceTeleport" + i, d.BonusTeleport);
            b.SequenceIndex = i;
            b.ShapeExplored = ArtChild("Explored", b.gameObject, Color.white, 0.8f).transform;
            b.ShapeUnexplored = ArtChild("Unexplored", b.gameObject, Color.grey, 0.8f).transform;
        }

        d.Purchase = Dialog<DialogPurchase>("DialogPurchase");
        d.Purchase.Title = Label("Title", d.Purchase, "", 0, 1.8f);
        d.Purchase.Message = Label("Message", d.Purchase, "", 0, -1.8f);

        d.Restore = Dialog<DialogRestore>("DialogRestore");
        d.Restore.Message = Label("Message", d.Restore, "", 0, -1.8f);
    }

    static ButtonInventory InventoryButton(Component parent)
    {
        ButtonInventory b = Button<ButtonInventory>("ButtonInventory", parent);
        GameObject root = Node("Root", b.gameObject);
        for (int i = 0; i < 3; i++)
            Art(Node("Element" + i, root, -0.3f + 0.3f * i, 0, -0.05f), Color.grey, 0.25f).gameObject.AddComponent<InventoryButtonElement>();
        b.Root = root.transform;
        b.ExplosionPosition = b.transform;
        b.Explosion = InventoryExplosion;
        b.DelayDuration = new RandomFloat(0, 0.3f);
        b.SparksInterval = new RandomFloat(1, 2);
        b.HighlightColors = new[] { Color.yellow, Rgb(0.3f, 1, 1), Rgb(1, 0.4f, 1) };
        return b;
    }

    static DialogContinue buildContinue()
    {
        DialogContinue c = Dialog<DialogContinue>("DialogContinue");
        c.DistanceCounterSwitch = Switch("DistanceCounter", c, 1.8f);
        c.DistanceIconSwitch = Switch("DistanceIcon", c, -1.8f);
        c.DistanceIcon = Shape("DistanceIcon", Color.white);
        c.ContinueTagSwitch = Switch("ContinueTag", c, 2.4f);
        c.ContinueTag = Shape("ContinueTag", Color.yellow);
        c.ScoreColorInteger = Color.white;
        c.ScoreColorDecimal = Color.grey;
        c.MarkerRoot = Node("MarkerRoot", c.gameObject, -4, 1.8f).transform;
        c.ButtonRestart = Button<ButtonRestart>("ButtonRestart", c);
        c.ButtonContinue = Button<ButtonContinue>("ButtonContinue", c);
        // The video-ad tag is a quad of scale 0.3 at local (0.5, 0.4) on the continue button, up
        // and to the right of its centre.
        c.VideoAdTag = ArtChild("VideoAdTag", c.ButtonContinue.gameObject, Color.red, 0.3f, 0.5f, 0.4f).transform;
        c.ContinueInfo = Node("ContinueInfo", c.gameObject).AddComponent<ContinueDialogInfo>();
        return c;
    }

    static DialogSettings buildSettings()
    {
        DialogSettings s = Dialog<DialogSettings>("DialogSettings");
        s.ButtonToggleMusic = Toggle<ButtonToggleMusic>("ButtonToggleMusic", s);
        s.ButtonToggleSounds = Toggle<ButtonToggleSounds>("ButtonToggleSounds", s);
        s.ButtonResetTutorial = Toggle<ButtonResetTutorial>("ButtonResetTutorial", s);
        s.ButtonRestorePurchases = Button<ButtonRestorePurchases>("ButtonRestorePurchases", s);
        s.ButtonRestorePurchases.ShapeActive = Shape("RestoreShape", Color.white);
        s.Message = Label("Message", s, "", 0, -1.8f);

        // Debug: play a chosen sequence, mute an audio source, the iOS purchase.
        GTrack track = GameGo.world.Generator.Track;
        // One debug ButtonSequence per entry of the track's Sequences, in array order, so that
        // array must already be filled; with three sequences this adds three buttons.
        for (int i = 0; i < track.Sequences.Length; i++)
            Button<ButtonSequence>("ButtonSequence" + i, s).Sequence = track.Sequences[i].Sequence;
        AudioToggle("ButtonToggleTrack", s, ComGo.aud.Track, "Track");
        AudioToggle("ButtonToggleDefault", s, ComGo.aud.Default, "Sounds");
        Button<ButtonBuyItem1>("ButtonBuyItem1", s);
        return s;
    }

    static T Toggle<T>(string name, Component parent) where T : SettingsFlipToggleButton
    {
        T b = Button<T>(name, parent);
        // Toggle shapes are named after the button, e.g. "ButtonToggleMusicOn" and
        // "ButtonToggleMusicOff".
        b.ShapeActive = Shape(name + "On", Color.white);
        b.ShapeInactive = Shape(name + "Off", Color.grey);
        return b;
    }

    static void AudioToggle(string name, Component parent, axAudioSource source, string caption)
    {
        ButtonToggleAudioSource b = Button<ButtonToggleAudioSource>(name, parent);
        b.Source = source;
        b.Caption = caption;
        b.Text = Label("Caption", b, "");
    }

    // ---- Inventory sections.

    static DialogInventoryWaves buildInventoryWaves(DialogInventory inventory)
    {
        GameObject go = Node("DialogInventoryWaves", inventory.transform);
        // Both inventory sections start inactive under the inventory dialog.
        go.SetActive(false);
        DialogInventoryWaves w = go.AddComponent<DialogInventoryWaves>();
        // Wave selector: two buttons a page, built as WaveButton because waves is true.
        w.Selector = Selector("WavesSelector", w, GameGo.inventory.WavesIndex.Items, "WaveButton", 2, true, "Waves");
        w.WaveCamera = InventoryWaveCamera;
        w.Title = Switch("Title", w, 1.8f);
        w.PriceCounter = Switch("PriceCounter", w, -1.8f);
        w.Info = Switch("Info", w, -2.4f);
        w.LockSwitch = Node("LockSwitch", go, 3, 1.8f).AddComponent<FadeSwitchWidget>();
        w.LockSwitch.Shape = Node("Shape", w.LockSwitch.gameObject).transform;
        w.LockSwitch.SwitchDuration = 0.2f;
        w.ButtonUnlockWave = Button<ButtonUnlockWave>("ButtonUnlockWave", w);
        w.ButtonUnlockWave.Shape = ArtChild("Shape", w.ButtonUnlockWave.gameObject, Color.yellow, 0.8f).transform;
        w.ButtonUnlockWave.Shape.gameObject.SetActive(false);
        return w;
    }

    static DialogInventoryBonuses buildInventoryBonuses(DialogInventory inventory)
    {
        GameObject go = Node("DialogInventoryBonuses", inventory.transform);
        go.SetActive(false);
        DialogInventoryBonuses b = go.AddComponent<DialogInventoryBonuses>();
        // Bonus selector: three plain SelectorInventoryButton a page.
        b.Selector = Selector("BonusesSelector", b, GameGo.inventory.BonusIndex.Items, "BonusButton", 3, false, "Bonuses");
        b.Title = Switch("Title", b, 1.8f);
        b.PriceCounter = Switch("PriceCounter", b, -1.8f);
        b.Info = Switch("Info", b, -2.4f);
        ButtonActivateItem a = Button<ButtonActivateItem>("ButtonActivateItem", b);
        a.Shape = Node("Shape", a.gameObject).transform;
        GameObject body = Node("Body", a.Shape);
        body.AddComponent<MeshFilter>().sharedMesh = Quad;
        // The activate button's body uses a SkinnedMeshRenderer over the shared quad, with a
        // MeshFilter added beside it.
        a.BodyRenderer = body.AddComponent<SkinnedMeshRenderer>();
        a.BodyRenderer.sharedMaterial = Mat("ActivateItem", Color.white);
        b.ButtonActivateItem = a;
        return b;
    }

    /// <summary>A selector with its item buttons, page buttons, page indicator group and marker.</summary>
    static InventorySelector Selector(string name, Component parent, InventoryItem[] items, string buttonName, int pageSize, bool waves, string pagesName)
    {
        GameObject go = Node(name, parent.transform);
        InventorySelector s = go.AddComponent<InventorySelector>();
        // Array.Clone makes a shallow copy: the selector gets its own array but the same
        // InventoryItem objects as the inventory index.
        s.Items = (InventoryItem[])items.Clone();
        s.PageSize = pageSize;
        // One button per page slot, each on the grid; the previous and next page buttons after
        // them follow in grid order.
        s.Buttons = new SelectorInventoryButton[pageSize];
        for (int i = 0; i < pageSize; i++)
        {
            s.Buttons[i] = waves ? Button<WaveButton>(buttonName + i, s) : Button<SelectorInventoryButton>(buttonName + i, s);
            s.Buttons[i].SelectedOffsetZ = -0.2f;
        }
        SelectorControllerButton prev = Button<SelectorControllerButtonPrevPage>(pagesName + "Prev", s);
        SelectorControllerButton next = Button<SelectorControllerButtonNextPage>(pagesName + "Next", s);
        foreach (SelectorControllerButton c in new[] { prev, next })
        {
            c.PanelActive = Shape(c.name + "Active", Color.white);
            c.PanelInactive = Shape(c.name + "Inactive", Color.grey);
        }

        GameObject pages = Node(pagesName + "Pages", go);
        // The page group takes a whole row of seven places, so no other button shares its row.
        Place(pages, NextRow());
        PageIndicatorGroup group = pages.AddComponent<PageIndicatorGroup>();
        group.DistanceBetweenIndicators = 1.5f;
        GameObject indicator = Prefab("PageIndicator");
        // The indicator prefab sits under the inactive container and has the same 1.2 by 1.0 box
        // as a button, but no grid place of its own.
        indicator.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.0f);
        FlipRadioButton ind = indicator.AddComponent<FlipRadioButton>();
        ind.Face = Node("Face", indicator).transform;
        ind.PanelActive = Shape("PageActive", Color.white);
        ind.PanelInactive = Shape("PageInactive", Color.grey);
        group.PageIndicatorPrefab = ind;
        s.PageIndicator = group;

        GameObject marker = Node("Marker", go);
        SelectionMarker m = marker.AddComponent<SelectionMarker>();
        m.Shape = ArtChild("Shape", marker, Color.yellow, 1.3f).transform;
        // The marker's shape starts inactive; showing, hiding and moving each last 0.2.
        m.Shape.gameObject.SetActive(false);
        m.Smooth = true;
        m.ShowDuration = m.HideDuration = m.MoveDuration = 0.2f;
        s.Marker = m;
        return s;
    }

    // ---- Debug tools.

    static void buildDebug()
    {
        // The host's key command can send these by their KeyCode names: Equals, Minus, Alpha0, Q
        // and E.
        DebugKeyControls keys = Node("DebugKeys", UI).AddComponent<DebugKeyControls>();
        keys.TimeSpeedIncrement = 0.25f;
        keys.KeySpeedUp = KeyCode.Equals;
        keys.KeySpeedDown = KeyCode.Minus;
        keys.KeySpeedReset = KeyCode.Alpha0;
        keys.CameraRollIncrement = 15;
        keys.KeyRotateCameraLeft = KeyCode.Q;
        keys.KeyRotateCameraRight = KeyCode.E;

        // The log sits at local (-5, -9.6) under UI and keeps a capacity of 4 lines at font size
        // 0.1.
        GameObject log = Node("DebugLog", UI, -5, -9.6f);
        axLog l = log.AddComponent<axLog>();
        GameObject line = Prefab("LogLine");
        Text(line, "", 0.1f);
        l.LinePrefab = line.AddComponent<axLogLine>();
        l.LinesGroup = Node("Lines", log).transform;
        l.LinesCapacity = 4;
        l.FontSize = 0.1f;
        l.ColorRegular = Color.white;
        l.ColorWarning = Color.yellow;
        l.ColorError = l.ColorAssert = l.ColorException = Color.red;

        // The frame-rate label sits at (4, 9.7) under UI, with a black quad child behind its text.
        GameObject rate = Node("FrameRate", UI, 4, 9.7f);
        axFrameRateCounter counter = rate.AddComponent<axFrameRateCounter>();
        GameObject label = Node("FrameRateLabel", rate);
        Text(label, "");
        ArtChild("Background", label, Color.black);
        counter.Label = label.AddComponent<axDebugLabel>();
        counter.LabelPrefix = "FPS ";
    }
}
