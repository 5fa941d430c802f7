/*
 * Sets up Unity IAP with two fixed products and mirrors the store's state into the game's bonus
 * inventory. initialize must run first, because it creates the IAPStoreListener that purchaseItem,
 * restorePurchases and saveProductsMetaData use to reach the store controller. The listener calls
 * back into four private static methods. The load callbacks set the three static flags. The
 * purchase callbacks mark the matching InventoryBonus as bought, copy each store product's data
 * into its bonus and save settings, and only then notify the purchase dialog, and only if that
 * dialog is ready.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class IAPStore
{
    public IAPStore()
    {
    }
    /// <summary>
    /// Each entry uses one string as both the product id and the store-specific id, and that id is
    /// also the key looked up in BonusIndex.
    /// </summary>
    private static readonly ProductDefinition[] Products =
    {
        new ProductDefinition("inventory.adfree", "inventory.adfree", ProductType.NonConsumable),
        new ProductDefinition("inventory.crystals.pack1", "inventory.crystals.pack1", ProductType.Consumable)
    };

    private static IAPStoreListener Listener = null;

    /// <summary>
    /// These flags are set only by loadSucceeded and loadFailed, separately from the listener's own
    /// flags; until one of those callbacks runs, loading() reports true.
    /// </summary>
    private static bool Loading = true;
    private static bool Loaded = false;
    private static bool Failed = false;

    public static void initialize()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProducts(Products);
        Debug.Log("<color='#00FA00'>" + Products.Length + " product(s) set up { " + productsDescription() + " }</color>");
        Listener = new IAPStoreListener(loadSucceeded, loadFailed, transactionSucceeded, transactionFailed);
        UnityPurchasing.Initialize(Listener, builder);
        Loading = true;
    }
    public static void purchaseItem(string storeItemId)
    {
        // The listener's controller is set only when the store finishes initializing, so a
        // purchase requested while loading, or after a failed load, only logs a warning.
        if (Listener != null && Listener.controller() != null)
        {
            Listener.controller().InitiatePurchase(storeItemId);
        }
        else
        {
            Debug.LogWarning("Store hasn't been successfully initialized yet.");
        }
    }
    public static void restorePurchases()
    {
        // The products that hold a receipt are the ones bought.
        foreach (Product pr in Listener.controller().products.all)
        {
            // A store product with no matching bonus is skipped; settings are saved once, after
            // all marks are made.
            InventoryBonus ib = SGame.go.inventory.BonusIndex.itemWithId(pr.definition.id);
            if (ib && pr.hasReceipt)
            {
                ib.markPurchased();
            }
        }
        App.saveSettings();
    }
    public static bool loading()
    {
        return Loading;
    }
    public static bool loaded()
    {
        return Loaded;
    }
    public static bool failed()
    {
        return Failed;
    }
    private static void loadSucceeded()
    {
        Loading = false;
        Loaded = true;
        Failed = false;

        // Store data is copied into the bonuses before settings are saved, and the bonus dialog's
        // button is refreshed only if that dialog is ready.
        saveProductsMetaData();
        App.saveSettings();

        if (SGame.go.dialog.InventoryBonuses.ready())
        {
            SGame.go.dialog.InventoryBonuses.updateBonusButton();
        }
    }
    private static void loadFailed()
    {
        Loading = false;
        Loaded = false;
        Failed = true;
    }
    private static void transactionSucceeded(string itemId)
    {
        InventoryBonus ib = SGame.go.inventory.BonusIndex.itemWithId(itemId);
        if (ib)
        {
            ib.markPurchased();
        }
        else
        {
            Debug.LogWarning("Cannot set item as purchased, because it's store Id (" + itemId + ") not found in BonusIndex.");
        }
        // Store data is refreshed for every product, not just the one bought.
        saveProductsMetaData();
        App.saveSettings();

        if (SGame.go.dialog.Purchase.ready())
        {
            SGame.go.dialog.Purchase.reportTransactionSuccess();
        }
    }
    private static void transactionFailed(string itemId, PurchaseFailureReason reason)
    {
        // A failed purchase still refreshes and saves the store data, then passes the failure
        // reason on to the purchase dialog.
        saveProductsMetaData();
        App.saveSettings();

        if (SGame.go.dialog.Purchase.ready())
        {
            SGame.go.dialog.Purchase.reportTransactionFailure(reason);
        }
    }
    private static void saveProductsMetaData()
    {
        foreach (Product pr in Listener.controller().products.all)
        {
            InventoryBonus ib = SGame.go.inventory.BonusIndex.itemWithId(pr.definition.id);
            if (ib)
            {
                ib.saveStoreData(pr);
            }
        }
    }
    private static string productsDescription()
    {
        string delimeter = ", ";
        string s = string.Empty;
        // The delimiter is added only between entries, so the two products give "inventory.adfree,
        // inventory.crystals.pack1".
        for (int i = 0; i < Products.Length; i++)
        {
            s += Products[i].id;
            if (i != Products.Length - 1)
            {
                s += delimeter;
            }
        }
        s.TrimEnd(delimeter.ToCharArray());
        return s;
    }
}
