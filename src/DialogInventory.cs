using UnityEngine;

/// <summary>
/// The inventory: a radio group of sections (waves first, then bonuses) switching between its
/// subdialogs. It reopens at the section last shown.
/// </summary>
public class DialogInventory : axUIDialog
{
    public FlipButtonRadioGroup Sections;

    InventorySubdialog Subdialog;
    InventorySubdialog LastSubdialog;

    public void switchSubdialog(InventorySubdialog d)
    {
        if (d == Subdialog)
            return;
        if (Subdialog)
            Subdialog.activate(false);
        Subdialog = d;
        if (d)
        {
            LastSubdialog = d;
            d.activate(true);
        }
    }

    protected override void onShow()
    {
        InventorySubdialog d = LastSubdialog ? LastSubdialog : SGame.go.dialog.InventoryWaves;
        Sections.show(d == SGame.go.dialog.InventoryBonuses ? 1 : 0);
        switchSubdialog(d);
    }

    protected override void onHide()
    {
        Sections.hide();
        switchSubdialog(null);
    }
}
