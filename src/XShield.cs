/*
 * Integer power is clamped to 0..MaxPower by both add and set, and each calls the powerChanged
 * hook for subclasses. Example: MaxPower 3 and power 2, then add(5), gives 3.
 */
using UnityEngine;

/// <summary>
/// XWave Shield class. Partially shareable with Rip.
/// </summary>
public class XShield:axMono {
    public int MaxPower;
    int Power;

    public void add(int val) {
        Power = limit(Power + val);
        powerChanged();
    }

    public void set(int val) {
        Power = limit(val);
        powerChanged();
    }

    public int power() {
        return Power;
    }

    public virtual void powerChanged() { }

    int limit(int power) {
        if(power < 0) {
            return 0;
        } else if(power > MaxPower) {
            return MaxPower;
        } 
        return power;
    }
}
