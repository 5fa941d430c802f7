/*
 * A previous-page arrow that moves its selector back one page while the inventory dialog is ready;
 * previousPage stops at page 0.
 */
using static com;

public class SelectorControllerButtonPrevPage : SelectorControllerButton 
{
    public override Action flipAction() 
    {
        if (SGame.go.dialog.Inventory.ready())
            selector().previousPage();
        return null;
	}	
}
