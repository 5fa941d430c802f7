using UnityEngine;

/// <summary>
/// Holds the bonus items and passes reset and flightStart on to every item. Save data is an array
/// in the same order as Items, so entry i belongs to Items[i].
/// </summary>
public class InventoryBonusIndex : InventoryItemsIndex<InventoryBonus>
{
    public void reset()
    {
        for (int i = 0; i < Items.Length; i++)
            Items[i].reset();
    }

    public void flightStart()
    {
        for (int i = 0; i < Items.Length; i++)
            Items[i].flightStart();
    }

    public InventoryBonus itemWithId(string storeId)
    {
        for (int i = 0; i < Items.Length; i++)
        {
            // Searches in order: the first item whose StoreId matches is returned, or null if none
            // does.
            if (Items[i].StoreId == storeId)
                return Items[i];
        }
        return null;
    }

    public InventoryBonus.SaveData[] getSaveData()
    {
        InventoryBonus.SaveData[] dataArray = new InventoryBonus.SaveData[Items.Length];
        for (int i = 0; i < Items.Length; i++)
        {
            dataArray[i] = Items[i].getSaveData();
        }
        return dataArray;
    }

    /// <summary>
    /// Expects data in the same order as getSaveData produces and at least as long as Items.
    /// </summary>
    public void setSaveData(InventoryBonus.SaveData[] data)
    {
        for (int i = 0; i < Items.Length; i++)
        {
            Items[i].setSaveData(data[i]);
        }
    }
}
