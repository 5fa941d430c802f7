using UnityEngine;

/// <summary>
/// The wave's space shield: the bar slides left by Length as the shield empties.
/// </summary>
public class EnergyIndicator : axUIWidget
{
    public Transform Bar;
    public float Length = 1.0f;

    public void resetOffset()
    {
        setOffset(0);
    }

    void setOffset(float x)
    {
        Bar.localPosition = new Vector3(x, Bar.localPosition.y, Bar.localPosition.z);
    }

    protected override void processWidget()
    {
        XWave w = SGame.world.el.Wave;
        if (w && w.spaceShieldCapacity() > 0)
            setOffset((w.spaceShield() / w.spaceShieldCapacity() - 1) * Length);
    }
}
