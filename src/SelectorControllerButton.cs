/*
 * A base page-arrow button for an InventorySelector that shows PanelActive or PanelInactive
 * through switchActive. The selector is taken from its parents at construction so subclasses can
 * page through it.
 */
using static com;

public class SelectorControllerButton : FlipButton
{
    public axShape PanelActive;
    public axShape PanelInactive;
    private InventorySelector Selector;

    public void switchActive(bool doActivate)
    {
        if (doActivate)
            flipTo(PanelActive);
        else
            flipTo(PanelInactive);
    }

    protected InventorySelector selector() { return Selector; }
    public override Action flipAction() { return null; }

    protected override void constructWidget()
    {
        base.constructWidget();
        // Needs an InventorySelector among the parents; with none, reading index 0 of the empty
        // array throws.
        Selector = GetComponentsInParent<InventorySelector>()[0];
    }
}
