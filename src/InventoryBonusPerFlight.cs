using UnityEngine;

/// <summary>
/// A bonus that lasts a fixed number of flights. activate sets the counter to FlightsActive, each
/// flightStart takes one away, and isActivated is true while the counter is above zero. The counter
/// is saved through SaveData.FlightsLeft.
/// </summary>
public class InventoryBonusPerFlight : InventoryBonus
{
    public int FlightsActive;
    int FlightsLeft;

    public override string descriptionString()
    {
        // Replaces {0} in the description with the flight count.
        return base.descriptionString().Replace("{0}", FlightsActive.ToString());
    }

    public override bool activate(CodeString cs)
    {
        FlightsLeft = FlightsActive;
        return true;
    }

    public override bool isActivated()
    {
        return FlightsLeft > 0;
    }

    public override void flightStart()
    {
        // Counts down even when the bonus is not active. Example: FlightsActive 3 goes 3, 2, 1, 0
        // over three flight starts and then goes below zero.
        useFlight();
    }

    public override void reset()
    {
        FlightsLeft = 0;
    }

    public override string activityInfo()
    {
        if (FlightsLeft == 1)
            return "Active for the next 1 flight";
        return "Active for the next " + FlightsLeft + " flights";
    }

    public override SaveData getSaveData()
    {
        // Copies the counter into the shared Data before the base class returns it.
        Data.FlightsLeft = FlightsLeft;
        return base.getSaveData();
    }

    public override void setSaveData(SaveData data)
    {
        base.setSaveData(data);
        FlightsLeft = Data.FlightsLeft;
    }

    void useFlight()
    {
        FlightsLeft--;
    }
}
