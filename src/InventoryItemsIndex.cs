using UnityEngine;

/// <summary>
/// An ordered list of items. getItemIndex compares by reference and returns -1 for a null or
/// missing item. item does plain array indexing.
/// </summary>
public class InventoryItemsIndex<I> : axMono where I : InventoryItem
{
    public I[] Items;

    public int getItemIndex(I item)
    {
        if (item)
            for (int i = 0; i < Items.Length; i++)
            {
                if (Items[i] == item)
                    return i;
            }
        return -1;
    }

    public I item(int index)
    {
        return Items[index];
    }
}
