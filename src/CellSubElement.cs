using UnityEngine;

/// <summary>
/// A world element that lives in a CellComplexElement's Group (obstacles, consumables); the cell
/// returns it to its pool when it ends. It expands together with its cell.
/// </summary>
public class CellSubElement : WorldElement
{
    public Animation ExpandAnimation;
    public string ExpandClipName = "Expand";

    protected CellComplexElement Cell;

    public void setCellElement(CellComplexElement cellElement)
    {
        Cell = cellElement;
    }

    /// <summary>
    /// Plays the expand clip at the wave's speed, as the cell does.
    /// </summary>
    public void expand()
    {
        if (ExpandAnimation)
        {
            com.animation.playAtSpeed(ExpandAnimation, ExpandClipName, SGame.world.el.Wave ? SGame.world.el.Wave.speed() : 1);
        }
    }

    public override void elementEnd()
    {
        if (ExpandAnimation)
        {
            ExpandAnimation.Stop();
            ExpandAnimation.Rewind();
        }
    }
}
