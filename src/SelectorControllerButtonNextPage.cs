/*
 * A next-page arrow that advances its selector by one page while the inventory dialog is ready;
 * nextPage stops at the last page.
 */
using static com;

public class SelectorControllerButtonNextPage : SelectorControllerButton 
{
    public override Action flipAction() 
    {
        if (SGame.go.dialog.Inventory.ready())
            selector().nextPage();
        return null;
	}
}
