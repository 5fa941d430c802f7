using UnityEngine;

/// <summary>
/// Chooses the sequence the next flight starts from. activate only opens the teleport dialog.
/// setStartupSequence stores the id and then runs InventoryBonusHx.activate, which subtracts Price
/// and starts the flight count. Generator.reset reads startupSequence() on a full reset while this
/// bonus is active.
/// </summary>
public class InventoryBonusTeleport : InventoryBonusHx
{
    int StartupSequence;

    public void setStartupSequence(int id)
    {
        StartupSequence = id;
        base.activate(null);
    }

    public int startupSequence()
    {
        return StartupSequence;
    }

    public override bool activate(CodeString cs)
    {
        SGame.go.dialog.Inventory.forward(SGame.go.dialog.BonusTeleport);
        return false;
    }

    public override string activityInfo()
    {
        // Looks up the sequence title through the generator's track each time it is called.
        return "Next flight will start from '" + SGame.go.world.Generator.Track.sequence(startupSequence()).Title + "' sequence";
    }

    public override SaveData getSaveData()
    {
        Data.StartupSequence = StartupSequence;
        return base.getSaveData();
    }

    public override void setSaveData(SaveData data)
    {
        base.setSaveData(data);
        StartupSequence = Data.StartupSequence;
    }
}
