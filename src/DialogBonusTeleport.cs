/*
 * Dialog for the teleport bonus. It turns in an icon and the bonus price from the bottom when
 * shown, and turns both away to the bottom when hidden.
 */
using UnityEngine;

public class DialogBonusTeleport : axUIDialog
{
    public SwitchTurnWidget HxCounter;
    public SwitchTurnWidget HxIconSwitch;
    public axShape HxIcon;

    protected override void onShow()
    {
        HxIconSwitch.turnTo(HxIcon, SwitchTurnWidget.Turn.Bottom);
        // Reads the price each time the dialog opens, so it shows the current value.
        HxCounter.turnTo(SGame.go.bonus.Teleport.Price.ToString(), SwitchTurnWidget.Turn.Bottom);
    }

    protected override void onShowOver()
    {
    }

    protected override void onHide()
    {
        HxIconSwitch.hide(SwitchTurnWidget.Turn.Bottom);
        HxCounter.hide(SwitchTurnWidget.Turn.Bottom);
    }

    protected override void onHideOver()
    {
    }

    protected override void constructWidget()
    {
    }
}
