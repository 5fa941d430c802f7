using UnityEngine;

/// <summary>
/// The bonuses section of the inventory. Shows the picked bonus with its price and what it does or
/// why it cannot be used; ButtonActivateItem uses it.
/// </summary>
public class DialogInventoryBonuses : InventorySubdialog
{
    public InventorySelector Selector;
    public SwitchTurnWidget Title;
    public SwitchTurnWidget PriceCounter;
    public SwitchTurnWidget Info;
    public ButtonActivateItem ButtonActivateItem;

    InventoryBonus Bonus;
    /// <summary>
    /// The last error or activation message of the shown bonus; cleared when another is picked.
    /// </summary>
    CodeString Code = new CodeString();

    public bool ready()
    {
        return active() && SGame.go.dialog.Inventory.ready();
    }

    protected override void onActivate(bool doActivate)
    {
        if (doActivate)
        {
            // A bonus that is no longer listed (the bought full version) gives way to the first one.
            InventoryItem last = SGame.go.inventory.BonusIndex.item(App.lastUsedBonus());
            Selector.showAt(last.visible() ? last : Selector.Items[Selector.firstVisibleItemIndex()]);
            Bonus = Selector.activeItem<InventoryBonus>();
            Code = new CodeString();
            ButtonActivateItem.appear(Bonus);
            updateUI();
        }
        else
        {
            Selector.hide();
            Title.hide();
            PriceCounter.hide();
            Info.hide();
            ButtonActivateItem.hide();
        }
    }

    public void useActiveBonus()
    {
        string error = null;
        Code = new CodeString();
        if (!Bonus.isActivated())
        {
            if (!Bonus.canBeUsed(ref error))
                Code = new CodeString { Code = 1, Message = error };
            else if (Bonus.activate(Code))
            {
                SCom.go.sound.BonusActivated.play();
                App.saveSettings();
            }
        }
        if (Code.Message.Length > 0)
        {
            SCom.go.sound.ActionDeny.play();
            Debug.Log(Code.Message);
        }
        updateBonusButton();
        updateUI();
    }

    public void updateBonusButton()
    {
        if (active())
            ButtonActivateItem.changeTo(Bonus);
    }

    public override void updateUI()
    {
        if (!active())
            return;
        Title.turnTo(Bonus.Name);
        PriceCounter.turnTo(priceString(Bonus));
        if (Code.Message.Length > 0)
            Info.turnTo(Code.Message);
        else
            Info.turnTo(Bonus.isActivated() ? Bonus.activityInfo() : Bonus.descriptionString());
    }

    string priceString(InventoryBonus b)
    {
        switch (b.BonusClass)
        {
            case InventoryBonus.Class.Hx:   return b.Price.ToString();
            case InventoryBonus.Class.Real: return b.getSaveData().StoreDataInitialized ? b.getSaveData().LocalizedPrice : b.EmptyPriceString;
            default:                        return b.EmptyPriceString;
        }
    }

    /// <summary>
    /// Follows the selector: a newly picked bonus is recorded and shown.
    /// </summary>
    protected override void processWidget()
    {
        base.processWidget();
        if (active() && Selector.activeItem() != Bonus)
        {
            Bonus = Selector.activeItem<InventoryBonus>();
            Code = new CodeString();
            App.setLastUsedBonus(SGame.go.inventory.BonusIndex.getItemIndex(Bonus));
            ButtonActivateItem.changeTo(Bonus);
            updateUI();
        }
    }
}
