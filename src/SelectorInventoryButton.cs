/*
 * An inventory slot button that its selector binds to one item. show flips to the item's shape,
 * hide flips to nothing, and selection is shown by moving the button along Z. A flip while the
 * inventory dialog is ready asks the parent selector to select this item. Only when the selection
 * changes does it run the overridable selectorItemAction.
 */
using static com;
using UnityEngine;

public class SelectorInventoryButton : FlipButton
{   
    private InventoryItem InventoryItem;
    /// <summary>
    /// This is the Z at construction time. Offsets are applied from it, so marking a button again
    /// does not add up.
    /// </summary>
    private float InitialPositionZ;
    public float SelectedOffsetZ;
    private InventorySelector Selector;

    /// <summary>
    /// Needs an assigned item; InventorySelector assigns one before calling show.
    /// </summary>
    public void show() { flipTo(inventoryItem().getShape()); }
    public void hide() { flipTo(null);  }
    public void assignInventoryItem(InventoryItem item) {InventoryItem = item;}
    public InventoryItem inventoryItem() {return InventoryItem;}

    public void markSelected(bool selected)
    {
        if (selected) offsetZ(SelectedOffsetZ);
        else offsetZ(0f);
    }

    private void offsetZ(float offset)
    {
        transform.position = new Vector3(
            transform.position.x, 
            transform.position.y, 
            InitialPositionZ + offset);
    }

    // ========================================================================================
    // ABSTRACT
    // ========================================================================================

    protected virtual void selectorItemAction() {} 

    // ========================================================================================
    // SEALED OVERRIDES
    // ========================================================================================

    public sealed override Action flipAction()
    {
        if (SGame.go.dialog.Inventory.ready())
            if (Selector)
            {
                // Empty slots are ignored, and select returns false for the item that is already
                // active.
                if (inventoryItem() && Selector.select(this))
                    selectorItemAction();
            }
            else
                Debug.LogWarning("No parent selector was found");

        return null;
    }

    protected override void constructWidget()
    {
        base.constructWidget();
        InitialPositionZ = transform.position.z;
        // A missing selector leaves this null, and flips then only log a warning.
        Selector = GetComponentInParent<InventorySelector>();
    }
}
