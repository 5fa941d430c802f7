/*
 * Lifecycle of a pooled cell in the world grid. instantiate takes an instance from the cache,
 * registers it and places it. elementProcess then runs a one-way sequence: wait until the cell
 * comes near enough to the world camera, expand and play the clip, wait for the clip to finish,
 * count the lifetime down, then maybe play the clip backward. elementBegin resets the flags so a
 * reused instance runs the sequence again. Subclasses hook in through expandStart and expandEnd.
 */
using UnityEngine;

public class CellElement : WorldElement
{
    public Transform Body;
    public Animation ExpandAnimation;

    public string ExpandClipName = "Expand";

    public bool LifetimeOverride;
    public float LifetimeOverrideValue = 100;

    SequenceActivator SequenceActivator;
    GSection Section;

    /// <summary>
    /// Chance, handed to com.rand.prob, that an expired cell plays its contraction clip.
    /// </summary>
    float ContractionRate = 1;

    float LifePassed;
    float LifeDuration;

    float ExpandDistance;
    float ExpandRadius = 1;
    bool Expanded;
    bool ExpandEnded;
    bool Contracted;

    /// <summary>
    /// Called on a prototype. LifetimeOverride is read from that prototype, not from the new
    /// instance. For example, with LifetimeOverride set and LifetimeOverrideValue 100, every cell
    /// made from it lives 100 whatever lifeDuration is passed.
    /// </summary>
    public CellElement instantiate(SequenceActivator activator, GSection section, float contractionRate, float lifeDuration, float x, float y, float rz, float expandRadius)
    {
        CellElement newCell = Cache.get<CellElement>();
        SGame.world.registerElement(newCell);

        newCell.SequenceActivator = activator;
        newCell.Section = section;

        newCell.ContractionRate = contractionRate;
        newCell.LifeDuration = LifetimeOverride ? LifetimeOverrideValue : lifeDuration;
        newCell.ExpandRadius = expandRadius;

        // The z value comes from the environment root, so every cell sits on the same depth plane.
        newCell.Handle.position = new Vector3(x, y, SGame.go.world.EnvironmentRoot.position.z);
        newCell.transform.parent = activator.transform;

        // Expansion
        newCell.ExpandDistance = section.ExpandDistance.get();

        // Rotation
        newCell.rotate(rz);

        return newCell;
    }

    public void setRadius(float radius)
    {
        // Example: radius 1 gives 1 / cos(30°) / 2, about 0.577 as the uniform body scale.
        float bodyScale = radius * (1f / Mathf.Cos(Mathf.PI / 6f)) / 2f;
        Body.localScale = new Vector3(bodyScale, bodyScale, bodyScale);
    }


    public void rotate(float rz)
    {
        Handle.localRotation = Quaternion.Euler(Handle.localRotation.eulerAngles.x, Handle.localRotation.eulerAngles.y, rz);
    }

    public SequenceActivator sequenceActivator()
    {
        return this.SequenceActivator;
    }

    public GSection section()
    {
        return Section;
    }

    protected void endLife()
    {
        // Makes the lifetime check pass on the next tick. It has no effect until expansion has
        // ended, because the lifetime only counts in that phase.
        LifePassed = LifeDuration;
    }

    void expand()
    {
        enableBody(true);

        Expanded = true;
        setRadius(ExpandRadius);
        if (ExpandAnimation)
        {
            com.animation.playAtSpeed(ExpandAnimation, ExpandClipName, SGame.world.el.Wave ? SGame.world.el.Wave.speed() : 1);
        }
    }

    void contract()
    {
        if (ExpandAnimation)
        {
            // Moves the clip to its end before starting it with the speed negated, so the reverse
            // playback has its full length to run.
            ExpandAnimation[ExpandClipName].time = ExpandAnimation[ExpandClipName].length;
            com.animation.playAtSpeed(ExpandAnimation, ExpandClipName, (SGame.world.el.Wave ? SGame.world.el.Wave.speed() : 1) * -1);
        }
    }

    /// <summary>
    /// Only a vertical offset from the world camera, and it has a sign: a cell below the camera
    /// gives a negative value, so it always passes the check in elementProcess.
    /// </summary>
    float distanceToCenter()
    {
        return Handle.position.y - SGame.go.cam.World.cam().transform.position.y;
    }

    void enableBody(bool doEnable)
    {
        Body.gameObject.SetActive(doEnable);
    }

    protected virtual void expandStart()
    {
    }

    protected virtual void expandEnd()
    {
    }

    public override void elementBegin()
    {
        Expanded = false;
        ExpandEnded = false;
        Contracted = false;
        LifePassed = 0;
        enableBody(false);
    }

    public override void elementEnd()
    {
        if (ExpandAnimation)
        {
            ExpandAnimation.Stop();
            ExpandAnimation.Rewind();
        }
    }

    public override void elementProcess()
    {
        // Phases run strictly in order, one per branch per frame. Example: ExpandDistance 5 with
        // the camera at y 10 expands a cell at y 14, since 14 − 10 = 4 is less than 5.
        if (!Expanded)
        {
            if (distanceToCenter() < ExpandDistance)
            {
                expand();
                expandStart();
            }
        }
        else if (!ExpandEnded)
        {
            // With no animation the expansion counts as finished on the next frame.
            if (!ExpandAnimation || (ExpandAnimation && !ExpandAnimation.isPlaying))
            {
                expandEnd();
                ExpandEnded = true;
            }
        }
        else if (!Contracted)
        {
            LifePassed += com.time.td();
            if (LifePassed >= LifeDuration)
            {
                // The roll happens once. Contracted is set whether or not the clip plays, so a
                // cell that fails the roll stays expanded.
                if (com.rand.prob(ContractionRate))
                {
                    contract();
                }

                Contracted = true;
            }
        }
    }
}
