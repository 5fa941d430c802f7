/*
 * Pages a list of inventory items across a fixed set of buttons and keeps one item marked as
 * active. Only items whose visible() is true are paged, and each page holds pageSize() of them.
 * show fills each button from the active page, hides the rest, then refreshes the Z offsets, the
 * marker and the prev/next controls. Page buttons call previousPage and nextPage, and item buttons
 * call select. Awake must run first: it picks the initial active item, finds exactly one prev and
 * one next control among the children, and sizes the page indicator.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventorySelector : axUIWidget
{
    public InventoryItem[] Items;
    public SelectorInventoryButton[] Buttons;
    /// <summary>
    /// Items per page; 0 means the page size equals the number of Buttons.
    /// </summary>
    public int PageSize;
    public PageIndicatorGroup PageIndicator;
    public SelectionMarker Marker;
    private SelectorControllerButtonPrevPage PrevPageButton;
    private SelectorControllerButtonNextPage NextPageButton;
    private InventoryItem ActiveItem;
    /// <summary>
    /// Zero-based page index into the visible items, not into Items.
    /// </summary>
    private int ActivePage;

    public void show(bool changesOnly = false)
    {
        // A full show rebuilds the indicator display, while changesOnly only moves the active
        // indicator.
        if (!changesOnly)
            PageIndicator.show(ActivePage);
        else
            PageIndicator.activate(PageIndicator.button(ActivePage));

        InventoryItem[] visible = visibleItems();
        for (int i = 0; i < Buttons.Length; i++)
        {
            // This is the visible index for this button, e.g. page 2 with 4 per page gives button
            // 1 the index 9. Past the end of the list the button is emptied and hidden.
            int itemIndex = firstItem() + i;
            bool hasItem = itemIndex < visible.Length;
            if (hasItem)
            {
                Buttons[i].assignInventoryItem(visible[itemIndex]);
                Buttons[i].show();
            }
            else
            {
                Buttons[i].assignInventoryItem(null);
                Buttons[i].hide();
            }
        }
            
        updateSelection();
        updateControllers();
    }

    public void showAt(InventoryItem item, bool changesOnly = false)
    {
        InventoryItem[] visible = visibleItems();

        // If the item is not among the visible items, the page and the active item stay unchanged.
        for (int i = 0; i < visible.Length; i++)
        {
            if (visible[i] == item)
            {
                // Integer division gives the page, e.g. visible index 9 with 4 per page is page 2.
                ActivePage = i / pageSize();
                ActiveItem = visible[i];
                break;
            }
        }

        show(changesOnly);
    }

    public void hide() 
    {
        PageIndicator.hide();

        for (int i = 0; i < Buttons.Length; i++)
            Buttons[i].flipTo(null);

        if (Marker)
            Marker.hide();

        if (PrevPageButton)
            PrevPageButton.flipTo(null);

        if (NextPageButton)
            NextPageButton.flipTo(null);
    }

    public bool previousPage() 
    {
        if (ActivePage > 0)
        {
            ActivePage--;
            show(true);
            return true;
        }
        return false;
    }

    public bool nextPage() 
    {
        if (ActivePage < numPages() - 1)
        {
            ActivePage++;
            show(true);
            return true;
        }
        return false;
    }

    public bool select(SelectorInventoryButton button)
    {
        InventoryItem item = button.inventoryItem();
        // Returns true only when the selection changes, so a repeat click on the active item runs
        // no item action in SelectorInventoryButton.
        if (item != ActiveItem)
        {
            ActiveItem = item;
            updateSelection();
            return true;
        }
        return false;
    }

    public InventoryItem activeItem() { return ActiveItem; }

    public T activeItem<T>() where T : InventoryItem
    {
        // Looks up T on the active item's GameObject and gives null if that object has no such
        // component.
        return ActiveItem.gameObject.GetComponent<T>();
    }

    public SelectorInventoryButton getButton(InventoryItem item)
    {
        foreach (SelectorInventoryButton button in Buttons)
            if (button.inventoryItem() == item)
                return button;

        return null;
    }

    // ========================================================================================
    // PRIVATE METHODS
    // ========================================================================================

    private void updateSelection() 
    {
        // The selected button moves by its Z offset, and every other button returns to its initial
        // Z.
        foreach (SelectorInventoryButton button in Buttons)
            button.markSelected(ActiveItem == button.inventoryItem());

        if (Marker)
        {
            // The marker follows the first button holding the active item and hides when that item
            // is on another page.
            foreach (SelectorInventoryButton button in Buttons)
                if (ActiveItem == button.inventoryItem())
                {
                    Marker.show(button.transform);
                    return;
                }

            Marker.hide();
        }
    }

    private void updateControllers() 
    {
		if (PrevPageButton) PrevPageButton.switchActive(ActivePage != 0);
        // Next becomes inactive on the last page, and Prev on page 0.
        if (NextPageButton) NextPageButton.switchActive(ActivePage != numPages() - 1);
    }

    /// <summary>
    /// Returns an index into all Items, not into the visible ones, or 0 when no item is visible.
    /// </summary>
    public int firstVisibleItemIndex() 
    {
        for (int i = 0; i < Items.Length; i++)
        {
            if (Items[i].visible())
                return i;
        }

        return 0;
    }

    private int pageSize() { return PageSize == 0 ? Buttons.Length : PageSize; }
    private int firstItem() { return ActivePage * pageSize(); }

    /// <summary>
    /// This is ceiling division. For example, 9 visible items at 4 per page give 9/4 = 2, and since
    /// 8 &lt; 9 the result is 3 pages.
    /// </summary>
    private int numPages() 
    {
        InventoryItem[] items = visibleItems();
        int pages = items.Length / pageSize();
        if (pageSize() * pages < items.Length) pages++;
        return pages;
    }

    /// <summary>
    /// Rebuilt on every call, so a change in visibility shows at the next show, page move or page
    /// count.
    /// </summary>
    private InventoryItem[] visibleItems() 
    {
        List<InventoryItem> visible = new List<InventoryItem>();
        for (int i = 0; i < Items.Length; i++)
            if (Items[i].visible())
                visible.Add(Items[i]);

        return visible.ToArray();
    }

    //--------------------------------------------------------------------------------
    //  MONOBEHAVIOUR
    //--------------------------------------------------------------------------------

    private void Awake()
    {
        // Errors are only logged, and Awake carries on with a null active item.
        if (Items.Length == 0)
            Debug.LogError("No items specified for Inventory Selector");
        else
        if (visibleItems().Length == 0)
            Debug.LogError("No visible items left in Inventory Selector");

        // The first visible item starts active; with none, no item is active.
        ActiveItem = visibleItems().Length > 0 ? visibleItems()[0] : null;

        var prevControllers = GetComponentsInChildren<SelectorControllerButtonPrevPage>();
        // With zero or several controllers the field stays null, and every use of it in this class
        // checks for that.
        if (prevControllers.Length != 1) 
        {
            PrevPageButton = null;
            Debug.LogWarning("Incorrect amount of Selector controller buttons (" + prevControllers.Length + "). Must be exactly 1.");
        }
        else PrevPageButton = prevControllers[0];

        var nextControllers = GetComponentsInChildren<SelectorControllerButtonNextPage>();
        if (nextControllers.Length != 1) 
        {
            NextPageButton = null;
            Debug.LogWarning("Incorrect amount of Selector controller buttons (" + nextControllers.Length + "). Must be exactly 1.");
        }
        else NextPageButton = nextControllers[0];

        // The indicators are sized from the page count at Awake.
        PageIndicator.setup(numPages());
    }
}
