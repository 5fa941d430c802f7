/*
 * Builds the level ahead of the moving environment one grid row at a time. It walks through the
 * track's sequences, each sequence's section descriptions, and each description's sections. reset
 * chooses the starting sequence and the first drawing origin. work is called repeatedly: it
 * compares how far the environment start has moved with the next generation point and creates one
 * row when that point is reached. When a section ends, work moves on to the next section,
 * description or sequence. calculateOrigin moves the origin so that consecutive sections line up
 * according to their alignment, shift and grid size. A startup wave and a random group of startup
 * elements are each created at most once per reset.
 */
using UnityEngine;

public class Generator : axMono
{
    public float Mode;

    public GTrack Track;
    GSequence Sequence;

    GSectionDescription Description;
    GSection Section;

    SequenceActivator SequenceActivator;

    /// <summary>
    /// The world y of the environment start at reset; DistanceTraveled is measured from here.
    /// </summary>
    float StartPointY;
    /// <summary>
    /// Only y is used: it is the world height at which the next row is due.
    /// </summary>
    Vector2 GenPoint = Vector2.zero;

    float DistanceTraveled = 0;
    /// <summary>
    /// Where the next row is drawn. createRow returns the updated origin, and calculateOrigin adds
    /// offsets between sections.
    /// </summary>
    Vector2 Origin = Vector2.zero;
    bool FirstSectionGenerated = false;
    
    bool StartupElementsCreated = false;
    /// <summary>
    /// Set by createXWaveWhenStarted and used when the first row is generated.
    /// </summary>
    XWave StartupXWave = null;
    float StartupWaveEdgeYOffset = 0;

    public void reset(bool fullReset)
    {
        Track.reset();

        // A full reset starts at the teleport bonus's chosen sequence if that bonus is active, and
        // otherwise at the first active sequence. A partial reset continues the last sequence
        // played.
        if (fullReset)
        {
            if (SGame.go.bonus.Teleport.isActivated())
                Sequence = Track.sequence(SGame.go.bonus.Teleport.startupSequence());
            else
                Sequence = Track.getFirstActiveSequence();
        }
        else
            Sequence = SGame.lastSequencePlayed();

        Track.setStartupSequenceId(Sequence.id());

        // Each reset makes a new activator for the chosen sequence.
        SequenceActivator = createSequenceActivator(Sequence);

        Description = Sequence.getNextSectionDescription();
        Section = Description.getNextSection();

        StartPointY = SGame.go.cam.World.EnvironmentStart.position.y;
        GenPoint = new Vector2(0, StartPointY);
        // Starts left of zero by the first row's width in grid sizes, less one grid size. Example:
        // a first row of size 5 and GridSize 2 gives x = -10 + 2 = -8.
        Origin = new Vector2(-Sequence.Sections[0].firstSection().Pattern.Rows[0].Pattern.size() * Sequence.Sections[0].firstSection().GridSize + Sequence.Sections[0].firstSection().GridSize, StartPointY);
        DistanceTraveled = 0f;
        FirstSectionGenerated = false;
        StartupElementsCreated = false;
        StartupXWave = null;
        StartupWaveEdgeYOffset = 0;
    }

    public void work()
    {
        DistanceTraveled = SGame.go.cam.World.EnvironmentStart.position.y - StartPointY;
        // At most one row is made per call. Example: with StartPointY 0 and GenPoint.y 3, a row is
        // made once the environment start reaches 3, and GenPoint.y then becomes 3 plus the
        // section's vertical grid spacing.
        if (GenPoint.y <= DistanceTraveled + StartPointY)
        {
            Origin = Section.createRow(SequenceActivator, Origin);
            GenPoint.y += Section.gridSpaceV();

            if (!FirstSectionGenerated)
            {
                FirstSectionGenerated = true;

                // The startup wave is placed one grid size below the environment start. Bonus
                // flightStart runs only on this path, that is, only when a startup wave was
                // requested.
                if (StartupXWave)
                {
                    createStartupXWave(SGame.go.cam.World.EnvironmentStart.position.y - Section.GridSize, StartupWaveEdgeYOffset);
                    SGame.go.inventory.BonusIndex.flightStart();
                }
            }

            // The next section and the offset are worked out from the finished section before that
            // section is reset and replaced.
            if (Section.processed())
            {
                GSection newSection = getNextSection();
                Origin += calculateOrigin(newSection, Section);

                Section.reset();
                Section = newSection;
            }
        }

        // The startup elements wait until a wave exists in the world and then are made once.
        if (!StartupElementsCreated && SGame.world.el.Wave)
        {
            StartupElementsCreated = true;
            createStartupElements();
        }
    }

    GSection getNextSection()
    {
        GSection section = Description.getNextSection();

        // A missing section means the description is used up. A missing description means the
        // sequence is used up, and the track supplies the next sequence.
        if (!section)
        {
            Description.reset();
            Description = Sequence.getNextSectionDescription();
            if (Description)
                section = Description.getNextSection();
            else
            {
                // A demo sequence is taken out of the track after one play-through.
                if (Sequence.Type == GSequence.TrackType.Demo)
                    Sequence.ActiveInTrack = false;
                Sequence.reset();
                Sequence = Track.getSequenceAndIncrement();
                Description = Sequence.getNextSectionDescription();
                section = Description.getNextSection();
                // Every new sequence gets its own activator.
                SequenceActivator = createSequenceActivator(Sequence);
            }
        }
        return section;
    }

    public void createXWaveWhenStarted(XWave prefab, float edgeYOffset)
    {
        StartupXWave = prefab;
        StartupWaveEdgeYOffset = edgeYOffset;
    }

    public void enableStartupElements(bool doEnable)
    {
        // Enabling clears the flag, so work creates the elements again once a wave exists;
        // disabling marks them as already created.
        StartupElementsCreated = !doEnable;
    }

    SequenceActivator createSequenceActivator(GSequence sequence)
    {
        SequenceActivator activator = Instantiate<SequenceActivator>(SGame.go.world.SequenceActivator);
        activator.initialize(sequence);
        activator.name = sequence.gameObject.name;
        SGame.world.addEnvironment(activator);
        return activator;
    }

    /// <summary>
    /// Returns an offset to add to the origin left after the previous section's last row. A cell is
    /// 2 × GridSize wide. Example: the previous last row has size 4 and GridSize 1, and next has
    /// Origin Right, which gives 4·1·2 − 1 = 7. With Align Center and a first row of size 5 this
    /// becomes 7 − 4 = 3, and Shift 1 then gives 5.
    /// </summary>
    Vector2 calculateOrigin(GSection next, GSection prev)
    {
        Vector2 pos = Vector2.zero;

        switch (next.Origin)
        {
            case GSection.Alignment.Left:
                pos.x -= prev.GridSize;
                break;
            case GSection.Alignment.Right:
                pos.x += prev.Pattern.lastRowPattern().size() * prev.GridSize * 2 - prev.GridSize;
                break;
            case GSection.Alignment.Center:
                pos.x += prev.Pattern.lastRowPattern().size() / 2 * prev.GridSize * 2 - prev.GridSize;
                break;
        }

        switch (next.Align)
        {
            case GSection.Alignment.Left:
                pos.x += 0;
                break;
            case GSection.Alignment.Right:
                pos.x -= (next.Pattern.firstRowPattern().size() - 1) * next.GridSize * 2;
                break;
            case GSection.Alignment.Center:
                pos.x -= (next.Pattern.firstRowPattern().size() - 1) / 2 * next.GridSize * 2;
                break;
        }

        pos.x += prev.GridSize * 2 * next.Shift;

        // When the next grid is smaller, x is moved by the difference in grid size and the
        // vertical gap takes two thirds of the previous spacing. Otherwise the gap takes two
        // thirds of the next spacing. Example: with spacings 3 then 6, the gap is 1 + 4 = 5.
        if (next.GridSize < prev.GridSize)
        {
            if (next.Origin == GSection.Alignment.Left)
                pos.x += prev.GridSize - next.GridSize;
            else
                pos.x -= prev.GridSize - next.GridSize;

            pos.y += (prev.gridSpaceV() / 3) * 2 + next.gridSpaceV() / 3;
        }
        else
            pos.y += prev.gridSpaceV() / 3 + (next.gridSpaceV() / 3) * 2;

        return pos;
    }

    void createStartupXWave(float sectionEdgeY, float edgeYOffset)
    {
        // The wave is created for the last flight distance and then moved only vertically, to
        // edgeYOffset below the given section edge.
        XWave wave = SGame.world.createXWave(StartupXWave, false, SGame.lastFlightDistance());
        wave.Handle.position = new Vector3(wave.Handle.position.x, sectionEdgeY - edgeYOffset, wave.Handle.position.z);

        // The wave's height above the wave start position is used both as the camera chase start
        // limit and as its current chase position.
        float height = wave.Handle.position.y - SGame.go.world.WaveStartPosition.position.y;
        SGame.go.cam.World.setChaseStartYLimit(height);
        SGame.go.cam.World.setChasePositionY(height);
    }
    
    void createStartupElements()
    {
        Vector3 wavePos = SGame.world.el.Wave.Handle.position;
        // The elements are placed 40 units above the wave.
        Vector3 posAhead = wavePos + new Vector3(0, 40, 0);

        WorldElementsArray group;
        // The full version picks from the Common groups and other builds from AdOnly. Random.Range
        // with integers leaves out its upper bound, so any index it returns is valid.
        if (App.fullVersion())
            group = SGame.go.startupElements.Common[Random.Range(0, SGame.go.startupElements.Common.Length)];
        else
            group = SGame.go.startupElements.AdOnly[Random.Range(0, SGame.go.startupElements.AdOnly.Length)];

        foreach (WorldElement element in group.Elements)
        {
            var instance = com.go.instantiate<WorldElement>(element.gameObject, posAhead);
            SGame.world.addEnvironment(instance);
        }
    }
}
