/*
 * Inventory entry for a wave prefab that stays locked until unlock is called. The lock state is
 * kept in SaveData, which starts locked, and getShape returns the locked shape while the wave is
 * locked.
 */
using UnityEngine;

public class InventoryWave : InventoryItem
{
    [Header("XWave")]
    public XWave WavePrefab;

    private SaveData Data = new SaveData();

    public void unlock()
    {
        Data.Locked = false;
    }

    public bool locked()
    {
        return Data.Locked;
    }

    public virtual SaveData getSaveData()
    {
        return Data;
    }

    public void setSaveData(SaveData data)
    {
        Data = data;
    }

    public override axShape getShape()
    {
        return Data.Locked ? ShapeLocked : Shape;
    }

    /// <summary>
    /// Gives this nested SaveData its own XML type name, so it does not clash with
    /// InventoryBonus.SaveData during XML serialization.
    /// </summary>
    [System.Xml.Serialization.XmlType("WaveSaveData")]
    public class SaveData
    {
        public bool Locked = true;
    }
}
