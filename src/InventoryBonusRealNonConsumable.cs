/*
 * A one-time real-money purchase: its action resets continues, and the item is hidden once it is
 * marked purchased.
 */
using UnityEngine;

public class InventoryBonusRealNonConsumable : InventoryBonusReal
{
    protected override void purchaseAction()
    {
        App.resetContinues();
    }

    public override bool visible()
    {
        return !purchased();
    }
}
