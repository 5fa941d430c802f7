/*
 * A real-money purchase whose action adds 50000 to the hx amount.
 */
using UnityEngine;

public class InventoryBonusRealCrystals : InventoryBonusReal
{
    protected override void purchaseAction()
    {
        App.addHx(50000);
    }
}
