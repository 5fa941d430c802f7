/*
 * An inventory tab button: selecting it switches the inventory to its subdialog, flips respond
 * only while the inventory is ready, and its subdialog starts deactivated.
 */
using static com;
using UnityEngine;

public class ButtonSection : FlipRadioButton
{
    public InventorySubdialog Dialog;

    public override Action flipRadioAction()
    {
        SGame.go.dialog.Inventory.switchSubdialog(Dialog);
        return null;
    }

    public override Action flipAction()
	{ 
		if (SGame.go.dialog.Inventory.ready())
            return base.flipAction();
        return null;
	}

    protected override void constructWidget()
    {    
        base.constructWidget();
        Dialog.activate(false);
    }
}
