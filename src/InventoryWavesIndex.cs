using UnityEngine;

/// <summary>
/// Saves and restores wave lock states as an array in the same order as Items and accepts arrays of
/// a different length when loading.
/// </summary>
public class InventoryWavesIndex : InventoryItemsIndex<InventoryWave>
{
    public InventoryWave.SaveData[] getSaveData()
    {
        // An empty list only logs a warning, and an empty array is still returned.
        if (Items.Length == 0)
        {
            Debug.LogWarning("There are 0 items in '" + gameObject.name + "'");
        }
        InventoryWave.SaveData[] dataArray = new InventoryWave.SaveData[Items.Length];
        for (int i = 0; i < dataArray.Length; i++)
        {
            dataArray[i] = Items[i].getSaveData();
        }
        return dataArray;
    }

    public void setSaveData(InventoryWave.SaveData[] data)
    {
        if (Items.Length == 0)
        {
            Debug.LogWarning("There are 0 items in '" + gameObject.name + "'");
        }
        else if (Items.Length != data.Length)
        {
            if (data.Length == 0)
            {
                Debug.LogWarning("There is 0 items in save data.");
            }
            else
            {
                Debug.LogWarning("Items array length (" + Items.Length + ") is not equal to data array length (" + data.Length + "). The lesser amount will be used.");
            }
        }

        // Only the shorter length is loaded. Example: with 5 items and 3 entries, items 0–2 are
        // loaded and items 3–4 keep their current state.
        int min = Items.Length < data.Length ? Items.Length : data.Length;
        for (int i = 0; i < min; i++)
        {
            Items[i].setSaveData(data[i]);
        }
    }
}
