/*
 * Consumable tile that puts one default consumable at the centre of its group, at the body's
 * scale.
 */
using UnityEngine;

public class TileCellConsumable : TileConsumable
{
    protected override void createSubElements()
    {
        createDefaultConsumable(gPosition(Vector3.zero), lScale());
    }
}
