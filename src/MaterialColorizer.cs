using UnityEngine;

/// <summary>
/// Sets material color. Allows setting multiple colors and
/// multiple texture properties. Index, property name and
/// value must be specified for each element. Initialize
/// component with initialize() before doing any other operations.
/// </summary>
[System.Serializable]
public class MaterialColorizer {
    /// <summary>
    /// Color set element.
    /// </summary>
    [System.Serializable]
    public class ColorElement {
        /// <summary>
        /// Every entry writes one named colour property on one material slot of the renderer.
        /// </summary>
        public int MaterialIndex;
        public string Property;
        public Color Color;
        public axI.LerpColor IColor;
        Renderer Rend;

        public void initialize(Renderer r) {
            // Rend.materials gives per-renderer material instances, so the colour changes stay
            // local to this renderer.
            Rend = r;
            // The getter reads the current property value, so a transition starts from whatever
            // colour the material shows.
            IColor = new axI.LerpColor(
                (Color v) => { Rend.materials[MaterialIndex].SetColor(Property, v); },
                () => { return Rend.materials[MaterialIndex].GetColor(Property); }
            );
        }
    }

    public ColorElement[] Colors;

    /// <summary>
    /// Must run before apply or process, because IColor is null until then.
    /// </summary>
    public void initialize(Renderer r){
        for(int i=0; i<Colors.Length; i++){
            Colors[i].initialize(r);
        }
    }

    /// <summary>
    /// Starts a move to each element's target Color over duration; process must be called every
    /// frame to advance it.
    /// </summary>
    public void apply(float duration) {
        for (int i = 0; i < Colors.Length; i++) {
            Colors[i].IColor.go(Colors[i].Color, duration);
        }
    }

    public void process() {
        for (int i = 0; i < Colors.Length; i++) {
            Colors[i].IColor.process();
        }
    }
}
