using UnityEngine;

/// <summary>
/// Hexagon XWave shield that has hexagon elements that must share names with Rip elements.
/// Hex elements are displayed one by one as power increases. When power reaches zero, shield
/// turns off.
/// </summary>
public class XShieldHex : XShield {
    public Transform Elements;
    public Transform Glow;

    #region Overriden
    public override void powerChanged() {
        // Hides every element first, then shows the first power() children, which requires at
        // least MaxPower children.
        com.go.enableChildren(Elements, false);
        if(power() == 0) {
            Glow.gameObject.SetActive(false);
        } else {
            Glow.gameObject.SetActive(true);
            for (int i = 0; i < power(); i++) {
                Elements.GetChild(i).gameObject.SetActive(true);        
            }
        }
    }
    #endregion

    void Awake() {
        if(Elements.childCount != MaxPower) {
            Debug.LogWarning("Shield MaxPower is not equal to shield elements count (" + MaxPower + " != " + Elements.childCount + ")");
        }
    }
}
