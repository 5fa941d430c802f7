/*
 * Shared display data and price for inventory entries; subclasses override the description, the
 * shape and the visibility.
 */
using UnityEngine;

public class InventoryItem : axMono
{
    [Header("InventoryItem")]
    public string Name;
    public axShape NameTag;
    public string Description;
    public axShape DescriptionTag;
    public Color KeyColor;
    public axShape Shape;
    public axShape ShapeLocked;
    public int Price;

    public virtual string descriptionString()
    {
        // Turns a literal backslash-n sequence in the text into a real line break.
        return Description.Replace("\\n", "\n");
    }

    public virtual axShape getShape()
    {
        return Shape;
    }

    public virtual bool visible()
    {
        return true;
    }
}
