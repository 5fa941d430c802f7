/*
 * Every frame, copies the Color field onto the color of each material in the Material array.
 */
using UnityEngine;

public class AnimateMaterialColor: axMono {
    public Color Color;
    public Material[] Material;
    //----- processing -----
    void Update() {
        for(int i=0; i<Material.Length; i++) {
            Material[i].color = new Color(Color.r, Color.g, Color.b, Color.a);
        }
    }
}
