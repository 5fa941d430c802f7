/*
 * Cell that owns a group of sub-elements and a tile whose color can flash. When the base cell
 * starts expanding, expandStart calls createSubElements, and subclasses override that to spawn
 * pooled pieces through createSubElement, which parents them under Group. elementConstruct builds
 * a color interpolator over the tile material, elementProcess advances it each frame, and flash
 * starts it. elementEnd empties Group and puts the tile back on the material it had when
 * constructed.
 */
using UnityEngine;

public class CellComplexElement : CellElement
{
    public Transform Group;
    public Renderer TileRenderer;

    /// <summary>
    /// Interpolator that reads and writes TileRenderer.material.color; it only moves while
    /// elementProcess keeps calling process on it.
    /// </summary>
    axI.LerpColor TileIColor;
    /// <summary>
    /// Material captured at construction, so elementEnd can undo the per-instance copy that writing
    /// material.color creates.
    /// </summary>
    Material TileInitialSharedMaterial;

    public Color TileFlashColor;
    public float TileFlashDuration;

    public bool RotationOverrideEnable;
    /// <summary>
    /// Euler angles in world space, used only when RotationOverrideEnable is set.
    /// </summary>
    public Vector3 RotationOverrideAngle = Vector3.zero;

    protected virtual void createSubElements()
    {
    }

    /// <summary>
    /// Takes the x scale of Body as the scale for all three axes.
    /// </summary>
    protected float lScale()
    {
        return Body.localScale.x;
    }

    /// <summary>
    /// Turns a point local to Group into world space, so Vector3.zero gives the group's centre.
    /// </summary>
    protected Vector3 gPosition(Vector3 lPosition)
    {
        return Group.TransformPoint(lPosition);
    }

    /// <summary>
    /// Takes an instance from the prefab's cache at a world position, links it back to this cell
    /// and parents it under Group, so elementEnd's clearGroup will remove it.
    /// </summary>
    protected T createSubElement<T>(Proto prefab, Vector3 position, float lScale) where T : CellSubElement
    {
        T sub = prefab.Cache.get<T>(position);
        sub.setCellElement(this);
        sub.transform.parent = Group;

        sub.Handle.localScale = new Vector3(lScale, lScale, lScale);

        // With no override, the piece takes its parent's rotation. With the override, it gets a
        // fixed world rotation that ignores how the cell is rotated.
        if (!RotationOverrideEnable)
        {
            sub.Handle.localRotation = Quaternion.identity;
        }
        else
        {
            sub.Handle.rotation = Quaternion.Euler(RotationOverrideAngle);
        }

        return sub;
    }

    public void flash()
    {
        if (TileRenderer)
        {
            TileIColor.go(TileFlashColor, TileFlashDuration);
        }
    }

    protected override void expandStart()
    {
        createSubElements();
    }

    public override void elementConstruct()
    {
        base.elementConstruct();

        if (TileRenderer)
        {
            TileInitialSharedMaterial = TileRenderer.sharedMaterial;
        }

        // The lambdas reach the renderer only when called, so this is built even without a
        // TileRenderer; flash then guards the call.
        TileIColor = new axI.LerpColor((v) => { TileRenderer.material.color = v; }, () => { return TileRenderer.material.color; });
    }

    public override void elementEnd()
    {
        // Empties Group before the base class rewinds the animation.
        Proto.clearGroup(Group);

        if (TileRenderer)
        {
            TileRenderer.sharedMaterial = TileInitialSharedMaterial;
        }

        base.elementEnd();
    }

    public override void elementProcess()
    {
        base.elementProcess();

        TileIColor.process();
    }
}
