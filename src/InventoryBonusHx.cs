/*
 * A per-flight bonus paid from App's hx amount. It can be used only when Price is no more than
 * that amount, and activating it subtracts Price and then starts the flight count.
 */
using UnityEngine;

public class InventoryBonusHx : InventoryBonusPerFlight
{
    public override bool canBeUsed(ref string errorMessage)
    {
        if (Price <= App.hxAmount())
            return true;
        errorMessage = "Not enough crystals!";
        return false;
    }

    public override bool activate(CodeString cs)
    {
        // The amount is subtracted without any check here, so canBeUsed is the only guard.
        App.setHxAmount(App.hxAmount() - Price);
        return base.activate(cs);
    }
}
