/*
 * A bonuses tab that shows a highlighted inactive panel until it is first opened. The first
 * selection records this in the app settings and saves them, then switches subdialog as usual.
 */
using static com;
using UnityEngine;

public class ButtonSectionBonuses : ButtonSection
{
    public axShape PanelInactiveHighlighted;

    public override Action flipRadioAction()
	{
        if (!App.inventoryBonusDialogUsed())
        {
            App.setInventoryBonusDialogUsed(true);
            App.saveSettings();
        }
        base.flipRadioAction();
        return null;
	}

    public override axShape panelInactive()
    {
        return App.inventoryBonusDialogUsed() ? PanelInactive : PanelInactiveHighlighted;
    }
}
