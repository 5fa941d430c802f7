using UnityEngine;

/// <summary>
/// Restores the purchases the store holds receipts for, then says which of the
/// lasting ones (not the consumed crystal packs) are owned.
/// </summary>
public class DialogRestore : axUIDialog
{
    public TextMesh Message;

    protected override void onShow()
    {
        Message.text = "Restoring purchases...";
    }

    protected override void onShowOver()
    {
        IAPStore.restorePurchases();

        string restored = string.Empty;
        foreach (InventoryBonus b in SGame.go.inventory.BonusIndex.Items)
        {
            if (b is InventoryBonusRealNonConsumable && b.purchased())
                restored += (restored.Length > 0 ? ", " : string.Empty) + b.Name;
        }
        Message.text = restored.Length > 0 ? "Restored: " + restored : "No purchases to restore";
        Debug.Log("Restore: " + Message.text);
    }
}
