/*
 * Base for tiles that hold consumables. createDefaultConsumable spawns the configured prefab as a
 * sub-element and expands it at once, or logs a warning and returns null when no prefab is set.
 */
using UnityEngine;

public class TileConsumable : CellComplexElement
{
    public CCellConsumable ConsumablePrefab;

    protected CCellConsumable createDefaultConsumable(Vector3 position, float scale)
    {
        if (ConsumablePrefab)
        {
            // Cell
            CCellConsumable cellConsumable = createSubElement<CCellConsumable>(ConsumablePrefab, position, scale);
            // Consumables are expanded as soon as they are created, inside the owner's
            // expandStart.
            cellConsumable.expand();

            return cellConsumable;
        }
        else
        {
            Debug.LogWarning("No default CCellConsumable specified.");
            return null;
        }
    }
}
