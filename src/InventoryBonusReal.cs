using UnityEngine;

/// <summary>
/// A bonus bought with real money. It can be used only with an internet connection and a loaded
/// store. activate passes StoreId and purchaseAction to the purchase dialog, moves the inventory
/// dialog on to it, and returns false.
/// </summary>
public class InventoryBonusReal : InventoryBonus
{
    /// <summary>
    /// Hook given to the purchase dialog; does nothing by default.
    /// </summary>
    protected virtual void purchaseAction()
    {
    }

    public override bool canBeUsed(ref string errorMessage)
    {
        if (App.internetPresent())
        {
            if (IAPStore.loaded())
                return true;
            errorMessage = "Store is loading...";
            return false;
        }
        errorMessage = "No Internet connection!";
        return false;
    }

    public override bool activate(CodeString cs)
    {
        SGame.go.dialog.Purchase.setPurchaseItem(StoreId, purchaseAction);
        SGame.go.dialog.Inventory.forward(SGame.go.dialog.Purchase);
        return false;
    }
}
