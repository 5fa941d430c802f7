using UnityEngine;

/// <summary>
/// A per-flight bonus gained by watching a rewarded ad. activate returns false at once, and the
/// outcome arrives through callbacks.
/// </summary>
public class InventoryBonusVideo : InventoryBonusPerFlight
{
    public override bool activate(CodeString cs)
    {
        // The not-ready action runs inside this call. The success and failure actions run later
        // from ad events, and each of them refreshes the bonus button.
        SCom.ads.showRewardedVideoAd(delegate () {
            base.activate(cs);
            this.updateButton();
        }, delegate () {
            cs.Code = 1;
            cs.Message = "No Ads ready at the moment.";
            this.updateButton();
        }, delegate () {
            cs.Code = 1;
            cs.Message = "Failed to show Ad.";
            this.updateButton();
        });
        return false;
    }

    public override bool canBeUsed(ref string errorMessage)
    {
        if (App.internetPresent())
            return true;
        errorMessage = "No Internet connection!";
        return false;
    }

    void updateButton()
    {
        SGame.go.dialog.InventoryBonuses.updateBonusButton();
        SGame.go.dialog.InventoryBonuses.updateUI();
    }
}
