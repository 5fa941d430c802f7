/*
 * Taps through the inventory's wave and bonus screens as a player would and checks what each tap
 * costs and changes: App's crystals, lock and activation flags, the texts the panels show, and
 * what the next flight then starts with. Prices are usually tried one crystal short first and then
 * exactly, so both sides of the check are covered. The helpers read a turn widget's front text and
 * find which page dot is active. OpenBonuses opens the inventory and its bonuses section, waiting
 * a second after each tap so the turns are over.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 9 and 10: the inventory's waves and bonuses, as a player taps them.</summary>
public class InventoryTests
{
    static DialogInventoryWaves Waves => SGame.go.dialog.InventoryWaves;
    static DialogInventoryBonuses Bonuses => SGame.go.dialog.InventoryBonuses;
    /// <summary>
    /// Comet is item 1 of the waves index, shown on WaveButton1.
    /// </summary>
    static InventoryWave Comet => SGame.go.inventory.WavesIndex.item(1);

    /// <summary>The text a turn widget shows once its turn is over.</summary>
    static string Shown(SwitchTurnWidget w)
    {
        TextPanel p = w.RootFront.GetComponentInChildren<TextPanel>();
        // Null when the front holds no TextPanel, so an equality check against a text then fails.
        return p ? p.Text.text : null;
    }

    /// <summary>The index of the page indicator that shows its active face.</summary>
    static int ActivePage(InventorySelector s)
    {
        // A page dot is active when the first child of its Face is named PageActive; -1 means none
        // is.
        Transform pages = s.PageIndicator.transform;
        for (int i = 0; i < pages.childCount; i++)
            if (pages.GetChild(i).Find("Face").GetChild(0).name.StartsWith("PageActive"))
                return i;
        return -1;
    }

    static void OpenBonuses(GameRun game) => game.Do("tap ButtonInventory", "wait 1", "tap ButtonSectionBonuses", "wait 1");

    [Fact]
    public void WavesOpenPageUnlockAndPickTheNextFlightsWave()
    {
        using var game = new GameRun();
        // 25 crystals: unlocking Comet at its shown price of 10 leaves 15.
        App.setHxAmount(25);
        game.Do("tap ButtonInventory", "wait 1");
        Assert.True(SGame.go.world.Starfields.GetComponentsInChildren<Star>().Length > 0, "the starfields are filled");
        Assert.Equal("Spark", Shown(Waves.Title));
        Assert.Equal(0, ActivePage(Waves.Selector));

        game.Do("tap WavesNext", "wait 1");
        Assert.Equal(1, ActivePage(Waves.Selector));
        // The second page starts with Nova.
        Assert.Equal("Nova", Waves.Selector.Buttons[0].inventoryItem().Name);
        game.Do("tap WavesPrev", "wait 1");
        Assert.Equal(0, ActivePage(Waves.Selector));

        // A selector given no items says so and still sets up, with no active item.
        InventoryItem[] items = Waves.Selector.Items;
        Waves.Selector.Items = new InventoryItem[0];
        InventorySelector empty = Object.Instantiate(Waves.Selector);
        // Items is restored right after the copy is made, so only the copy sets up with none.
        Waves.Selector.Items = items;
        Assert.True(game.Logged("No items specified for Inventory Selector"));
        Assert.Null(empty.activeItem());
        Object.DestroyImmediate(empty.gameObject);

        game.Do("tap WaveButton1", "wait 1");
        Assert.Equal("10", Shown(Waves.PriceCounter));
        // Selecting a locked wave does not change the last-played wave.
        Assert.Equal(0, App.lastPlayedWave());
        game.Do("tap ButtonUnlockWave", "wait 1");
        Assert.False(Comet.locked());
        Assert.Equal(15, App.hxAmount());
        Assert.True(game.Logged("WaveUnlocked.wav"));

        game.Do("tap WaveButton0", "wait 1");
        Assert.Equal(0, App.lastPlayedWave());
        // A turn begun while the title is still turning goes on from where it is, not from 0.
        float Turned() => Mathf.DeltaAngle(0, Waves.Title.Shape.localRotation.eulerAngles.x);
        game.Do("tap WaveButton1");
        // Read straight after the tap, with no wait, so the title is mid-turn.
        float midway = Turned();
        game.Do("tap WaveButton0");
        // The turn back starts from midway: at least 10 below it and no further than -90.
        Assert.InRange(Turned(), -90, midway - 10);
        game.Do("tap WaveButton1", "wait 1");
        // After a second the picked wave becomes the last-played one, so the flight flies Comet.
        Assert.Equal(1, App.lastPlayedWave());

        game.Do("key Escape", "wait 1", "tap ButtonPlay");
        Assert.True(game.WaitFor(() => SGame.world.el.Wave, 3));
        Assert.StartsWith("WaveComet", SGame.world.el.Wave.name);
    }

    [Fact]
    public void AWaveUnlocksWithExactlyItsPriceNotOneCrystalLess()
    {
        using var game = new GameRun();
        App.setHxAmount(Comet.Price - 1);
        game.Do("tap ButtonInventory", "wait 1", "tap WaveButton1", "wait 1", "tap ButtonUnlockWave", "wait 1");
        // One crystal short shows the message and takes nothing.
        Assert.Equal("Not enough crystals!", Shown(Waves.Info));
        Assert.True(Comet.locked());
        Assert.Equal(Comet.Price - 1, App.hxAmount());

        App.setHxAmount(Comet.Price);
        game.Do("tap ButtonUnlockWave", "wait 1");
        Assert.False(Comet.locked());
        Assert.Equal(0, App.hxAmount());
    }

    [Fact]
    public void StaminaAndBalanceCostCrystalsAndLastTheirFlights()
    {
        using var game = new GameRun();
        InventoryBonusHx stamina = SGame.go.bonus.Stamina, balance = SGame.go.bonus.Balance;
        // Exactly both prices, so activating both leaves 0.
        App.setHxAmount(stamina.Price + balance.Price);
        OpenBonuses(game);
        // BonusesNext leads to the page where button 0 is Stamina and button 1 is Balance.
        game.Do("tap BonusesNext", "wait 1", "tap BonusButton0", "wait 1", "tap ButtonActivateItem", "wait 1");
        Assert.True(stamina.isActivated());
        Assert.Equal("Active for the next 3 flights", Shown(Bonuses.Info));
        game.Do("tap BonusButton1", "wait 1", "tap ButtonActivateItem", "wait 1");
        Assert.True(balance.isActivated());
        Assert.Equal(0, App.hxAmount());

        // Each flight start counts a flight off (InventoryBonusPerFlight.flightStart): run down by the third.
        game.Do("key Escape", "wait 1", "offline");
        for (int flight = 1; flight <= 3; flight++)
        {
            game.Do("tap ButtonPlay");
            Assert.True(game.WaitFor(() => SGame.world.el.Wave && SGame.world.el.Wave.controlled(), 5), "the wave flies");
            // 3 - flight > 0 is true for flights 1 and 2 and false for 3: the third start counts
            // off the last flight.
            Assert.Equal(3 - flight > 0, stamina.isActivated());
            Assert.Equal(3 - flight > 0, balance.isActivated());
            Assert.True(game.WaitFor(() => !SGame.inGame(), 60), "the flight ends");
            Assert.True(game.WaitFor(() => SGame.go.dialog.Intro.ready(), 10), "back to the menu");
        }
    }

    [Fact]
    public void AnHxBonusNeedsItsPriceInCrystals()
    {
        using var game = new GameRun();
        InventoryBonusHx balance = SGame.go.bonus.Balance;
        App.setHxAmount(balance.Price - 1);
        OpenBonuses(game);
        game.Do("tap BonusesNext", "wait 1", "tap BonusButton1", "wait 1", "tap ButtonActivateItem", "wait 1");
        Assert.Equal("Not enough crystals!", Shown(Bonuses.Info));
        Assert.False(balance.isActivated());
        Assert.Equal(balance.Price - 1, App.hxAmount());

        App.setHxAmount(balance.Price);
        game.Do("tap ButtonActivateItem", "wait 1");
        Assert.True(balance.isActivated());
        Assert.Equal(0, App.hxAmount());
    }

    [Fact]
    public void StartupShieldComesFromARewardedAd()
    {
        using var game = new GameRun();
        OpenBonuses(game);
        // The first page's button 2 is StartupShield, paid with an ad: input is disabled while it
        // plays and restored 2 seconds later.
        game.Do("tap BonusButton2", "wait 1", "tap ButtonActivateItem");
        Assert.False(axUIManager.inputEnabled());
        game.Do("wait 2");
        Assert.True(axUIManager.inputEnabled());
        Assert.True(SGame.go.bonus.StartupShield.isActivated());

        game.Do("key Escape", "wait 1", "tap ButtonPlay");
        Assert.True(game.WaitFor(() => SGame.world.el.Wave, 3));
        // The activated shield gives the next wave three elements.
        Assert.Equal(3, SGame.world.el.Wave.Shield.power());
    }

    [Fact]
    public void StartupShieldWithoutAnAdSaysSo()
    {
        // toMenu false lets NoAds be set before the menu shows, so the menu is waited for here.
        using var game = new GameRun(toMenu: false);
        AppLovin.NoAds = true;
        Assert.True(game.WaitFor(() => SGame.go.dialog.Intro.ready(), 10));
        OpenBonuses(game);
        game.Do("tap BonusButton2", "wait 1", "tap ButtonActivateItem", "wait 1");
        Assert.Equal("No Ads ready at the moment.", Shown(Bonuses.Info));
        Assert.False(SGame.go.bonus.StartupShield.isActivated());
    }

    [Fact]
    public void TeleportStartsTheNextFlightAtAnExploredSequence()
    {
        using var game = new GameRun();
        // Only sequence 2 is explored, and the crystals match Teleport's price exactly.
        App.markSequenceExplored(2);
        App.setHxAmount(SGame.go.bonus.Teleport.Price);
        OpenBonuses(game);
        game.Do("tap BonusesNext", "wait 1", "tap BonusButton2", "wait 1", "tap ButtonActivateItem", "wait 1");
        Assert.True(SGame.go.dialog.BonusTeleport.ready());
        game.Do("tap ButtonSequenceTeleport1", "wait 1");
        // Tapping an unexplored sequence neither activates the bonus nor takes crystals.
        Assert.False(SGame.go.bonus.Teleport.isActivated(), "sequence 1 is unexplored");
        game.Do("tap ButtonSequenceTeleport2", "wait 1");
        Assert.True(SGame.go.bonus.Teleport.isActivated());
        Assert.Equal(0, App.hxAmount());
        // Picking sequence 2 takes the price and returns to the inventory.
        Assert.True(SGame.go.dialog.Inventory.ready());

        game.Do("key Escape", "wait 1", "tap ButtonPlay");
        Assert.True(game.WaitFor(() => SGame.lastSequenceIdPlayed() == 2, 5), "the flight starts in sequence 2");
    }

    [Fact]
    public void CrystalPackIsPaidThroughThePurchaseScreen()
    {
        using var game = new GameRun();
        OpenBonuses(game);
        game.Do("tap BonusButton1", "wait 1", "tap ButtonActivateItem", "wait 1");
        Assert.Equal("Crystal Pack", SGame.go.dialog.Purchase.Title.text);
        // GameRun starts each run with purchases not approved, so the first attempt is declined
        // and adds no crystals.
        Assert.Equal("Purchase failed: PaymentDeclined", SGame.go.dialog.Purchase.Message.text);
        Assert.Equal(0, App.hxAmount());

        UnityEngine.Purchasing.UnityPurchasing.ApprovePurchases = true;
        game.Do("key Escape", "wait 1", "tap ButtonActivateItem", "wait 1");
        Assert.Equal("Purchase complete. Thank you!", SGame.go.dialog.Purchase.Message.text);
        // An approved purchase adds 50000 crystals.
        Assert.Equal(50000, App.hxAmount());
    }

    [Fact]
    public void PaidBonusesNeedInternetAndALoadedStore()
    {
        using var game = new GameRun();
        OpenBonuses(game);
        game.Do("offline", "tap BonusButton1", "wait 1", "tap ButtonActivateItem", "wait 1");
        // Offline, a paid bonus stops before the store with a message.
        Assert.Equal("No Internet connection!", Shown(Bonuses.Info));

        game.Do("online");
        // The store has not answered its initialization yet.
        typeof(IAPStore).GetField("Loaded", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        game.Do("tap ButtonActivateItem", "wait 1");
        Assert.Equal("Store is loading...", Shown(Bonuses.Info));
        // While the store is loading the purchase dialog is not opened.
        Assert.False(SGame.go.dialog.Purchase.ready());
    }
}
