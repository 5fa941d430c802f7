/*
 * Base class for inventory bonuses. Its virtual hooks (activate, isActivated, canBeUsed,
 * activityInfo, flightStart and reset) are overridden by subclasses; by default activation
 * succeeds and the bonus is never active. Persistent state is held in a SaveData object that
 * setSaveData replaces as a whole. Store prices are copied into it from either an iOS product
 * template or a Unity IAP product.
 */
using UnityEngine;

public class InventoryBonus : InventoryItem
{
    [Header("InventoryBonus")]
    public string StoreId = string.Empty;
    public Class BonusClass;
    public string EmptyPriceString = "---";
    public Color ButtonColorActive_Color;
    public Color ButtonColorActive_Emissive;
    public Color ButtonColorInactive_Color;
    public Color ButtonColorInactive_Emissive;

    /// <summary>
    /// Subclasses copy their own fields into this object before saving and read them back after
    /// loading.
    /// </summary>
    protected SaveData Data = new SaveData();
    
    /// <summary>
    /// Subclasses that finish later, through a dialog or an ad, return false.
    /// </summary>
    public virtual bool activate(CodeString cs)
    {
        return true;
    }

    public virtual bool isActivated()
    {
        return false;
    }

    /// <summary>
    /// When this returns false, errorMessage holds the text to show.
    /// </summary>
    public virtual bool canBeUsed(ref string errorMessage)
    {
        return true;
    }

    public virtual string activityInfo()
    {
        return null;
    }

    public virtual SaveData getSaveData()
    {
        return Data;
    }

    public virtual void setSaveData(SaveData data)
    {
        // The reference itself is stored, so later calls such as markPurchased write into the
        // object that was passed in.
        Data = data;
    }

    public virtual void flightStart()
    {
    }

    public virtual void reset()
    {
    }

    public void markPurchased()
    {
        Data.Purchased = true;
    }

    public bool purchased()
    {
        return Data.Purchased;
    }

    public void saveStoreData(IOSProductTemplate data)
    {
        Data.StoreDataInitialized = true;
        Data.Price = (decimal)data.Price;
        Data.LocalizedPrice = data.LocalizedPrice;
        Data.CurrencySymbol = data.CurrencySymbol;
        Data.CurrencyCode = data.CurrencyCode;
    }

    /// <summary>
    /// The Unity IAP path does not set CurrencySymbol, so it keeps its earlier value.
    /// </summary>
    public void saveStoreData(UnityEngine.Purchasing.Product p)
    {
        Data.StoreDataInitialized = true;
        Data.Price = p.metadata.localizedPrice;
        Data.LocalizedPrice = p.metadata.localizedPriceString;
        Data.CurrencyCode = p.metadata.isoCurrencyCode;
    }

    public enum Class
    {
        Default,
        Real,
        Video,
        Hx
    }

    public class SaveData
    {
        public bool Purchased = false;
        public bool StoreDataInitialized = false;
        // Store data
        public decimal Price = 0;
        public string LocalizedPrice = string.Empty;
        public string CurrencySymbol = string.Empty;
        public string CurrencyCode = string.Empty;

        // Unique data
        public int FlightsLeft = 0;
        public int StartupSequence = 0;
    }
}
