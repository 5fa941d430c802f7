/*
 * When the section is activated it turns on the wave camera, points the selector at the last
 * played wave and shows it through activateItem. Deactivating destroys the shown XWave and hides
 * every widget. activateItem builds the picked wave in the world, offsets the camera for it, moves
 * the unlock button in or out and then calls showItem, which records an unlocked wave as the last
 * played one. unlockActiveItem spends crystals on the selector's active wave.
 */
using UnityEngine;

/// <summary>
/// The waves section of the inventory. The picked wave flies in the inventory camera; an unlocked
/// one becomes the next flight's wave, a locked one can be unlocked for its price in crystals.
/// </summary>
public class DialogInventoryWaves : InventorySubdialog
{
    public InventorySelector Selector;
    public XInventoryWaveCamera WaveCamera;
    public SwitchTurnWidget Title;
    public SwitchTurnWidget PriceCounter;
    public SwitchTurnWidget Info;
    public FadeSwitchWidget LockSwitch;
    public ButtonUnlockWave ButtonUnlockWave;


    protected override void onActivate(bool doActivate)
    {
        if (doActivate)
        {
            WaveCamera.gameObject.SetActive(true);
            // App.lastPlayedWave() is an index into WavesIndex, the one showItem writes each time
            // an unlocked wave is shown.
            Selector.showAt(SGame.go.inventory.WavesIndex.item(App.lastPlayedWave()));
            activateItem(Selector.activeItem<InventoryWave>());
        }
        else
        {
            SGame.world.destroyXWave();
            WaveCamera.gameObject.SetActive(false);
            Selector.hide();
            Title.hide();
            PriceCounter.hide();
            Info.hide();
            LockSwitch.switchTo(null);
            ButtonUnlockWave.hide();
        }
    }

    public void activateItem(InventoryWave w)
    {
        XWave wave = SGame.world.createXWave(w.WavePrefab, true);
        WaveCamera.offsetSwitchGroup(wave.inventoryDislayOffset());

        if (w.locked())
        {
            // A button already on screen reappears and one not on screen appears, so a locked wave
            // always ends with the button shown. An unlocked wave takes the button away only if it
            // is showing.
            if (ButtonUnlockWave.buttonReady())
                ButtonUnlockWave.reappear();
            else
                ButtonUnlockWave.appear();
        }
        else if (ButtonUnlockWave.buttonReady())
            ButtonUnlockWave.disappear();

        showItem(w);
        // Saving happens only for an unlocked wave, since that is when showItem has changed the
        // last played wave.
        if (!w.locked())
            App.saveSettings();
    }

    public void unlockActiveItem()
    {
        InventoryWave w = Selector.activeItem<InventoryWave>();
        // Nothing is spent or unlocked when the amount is short. With 40 crystals and a price of
        // 50 the purchase is denied, while 50 crystals buy it.
        if (App.hxAmount() < w.Price)
        {
            Info.turnTo("Not enough crystals!");
            Debug.Log("Not enough crystals!");
            SCom.go.sound.ActionDeny.play();
            return;
        }
        App.addHx(-w.Price);
        w.unlock();
        SCom.go.sound.WaveUnlocked.play();
        ButtonUnlockWave.unlock();

        // getButton can come back empty, so the selector's button is shown only when one is found.
        SelectorInventoryButton b = Selector.getButton(w);
        if (b)
            b.show();
        showItem(w);
        App.saveSettings();
    }

    /// <summary>
    /// Title, price and lock of the wave; an unlocked wave becomes the next flight's wave.
    /// </summary>
    void showItem(InventoryWave w)
    {
        if (w.locked())
        {
            LockSwitch.switchTo(SGame.go.inventory.WaveLockedShape.gameObject);
            Title.turnTo(w.Name, SGame.go.color.WaveLockedTitleColor);
            PriceCounter.turnTo(w.Price.ToString());
        }
        else
        {
            LockSwitch.switchTo(null);
            Title.turnTo(w.Name);
            PriceCounter.hide();
            App.setLastPlayedWave(SGame.go.inventory.WavesIndex.getItemIndex(w));
        }
        Info.turnTo(w.descriptionString());
    }
}
