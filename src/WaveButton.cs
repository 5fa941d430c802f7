/// <summary>
/// A slot button that, when its item becomes the selection, tells the waves dialog to activate that
/// item's InventoryWave.
/// </summary>
public class WaveButton : SelectorInventoryButton 
{
    protected override void selectorItemAction()
    {
        InventoryWave w = inventoryItem().GetComponent<InventoryWave>();
        SGame.go.dialog.InventoryWaves.activateItem(w);
    }
}
