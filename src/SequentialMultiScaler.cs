/*
 * Spawns pooled copies of a prefab one at a time, Duration/ElementCapacity apart, and grows each
 * from ScaleStart to ScaleEnd while tinting it by an alpha curve over its lifetime. construct
 * builds the pool under ElementGroup, and with Warmup it starts each element at a staggered point
 * in its lifetime. process then reuses an inactive element whenever the spawn timer runs out, and
 * advances every active one. An element deactivates itself when its lifetime reaches Duration, and
 * that returns it to the pool. Colors come from ElementColors, either in order or at random.
 */
using UnityEngine;

/// <summary>
/// Scales and fades out multiple elements sequentially
/// </summary>
public class SequentialMultiScaler: Proto {
    /// <summary>
    /// One pooled instance that owns its GameObject, the renderers under it and its own lifetime
    /// clock.
    /// </summary>
    public class Element {
        public GameObject go;
        Renderer[] Renderers;
        float TimeAlive;
        Color Color = Color.white;
        float Duration;
        float ScaleStart, ScaleEnd;

        /// <summary>
        /// Instantiates the prefab and caches every Renderer under it. The object starts inactive
        /// unless doActivate is set, and an inactive object counts as free in the pool.
        /// </summary>
        public Element(string name, GameObject elementPrefab, float duration, float scaleStart, float scaleEnd, bool doActivate = false) {
            go = Instantiate(elementPrefab);
            go.name = name;
            Renderers = go.GetComponentsInChildren<Renderer>();
            TimeAlive = 0;
            Duration = duration;
            ScaleStart = scaleStart;
            ScaleEnd = scaleEnd;
            go.SetActive(doActivate);
        }

        /// <summary>
        /// Applies the state for the current time before adding this frame's time, so a freshly
        /// activated element shows its start scale and alpha on its first frame.
        /// </summary>
        public void process(AnimationCurve alphaCurve) {
            float normalT = TimeAlive / Duration;
            advance(normalT, alphaCurve);
            TimeAlive += com.time.td();
        }

        /// <summary>
        /// Sets the lifetime from a fraction of Duration. At 1 or more the object deactivates and
        /// its clock resets to zero, but scale and alpha are still applied for the given fraction.
        /// Example: Duration 2 and normalTime 0.25 give TimeAlive 0.5 and a scale one quarter of
        /// the way from ScaleStart to ScaleEnd.
        /// </summary>
        public void advance(float normalTime, AnimationCurve alphaCurve) {
            TimeAlive = Duration * normalTime;
            if (TimeAlive >= Duration) {
                TimeAlive = Duration;
                go.SetActive(false);
                reset();
            }
            setScale(ScaleStart + (ScaleEnd - ScaleStart) * normalTime);
            setAlpha(alphaCurve.Evaluate(normalTime));
        }

        public void setColor(Color color) {
            Color = color;
        }

        void reset() {
            TimeAlive = 0;
        }

        /// <summary>
        /// Alpha is baked into RGB by scaling each channel, and the alpha channel is left at 1, so
        /// a curve value of 0.5 halves the brightness of Color. Accessing .material gives each
        /// renderer its own material instance.
        /// </summary>
        void setAlpha(float alpha){
            for(int i=0; i<Renderers.Length; i++){
                Renderers[i].material.color = new Color(Color.r * alpha, Color.g * alpha, Color.b * alpha, 1.0f);
            }
        }

        void setScale(float s){
            go.transform.localScale =  new Vector3(s, s, 1.0f);
        }
    }

    public GameObject ElementPrefab;

    /// <summary>
    /// Total count of elements of this emitter
    /// </summary>
    public int ElementCapacity;

    /// <summary>
    /// Emitter cycle time
    /// </summary>
    public float Duration;

    public float ScaleStart, ScaleEnd;

    /// <summary>
    /// Colors to use on complete change emission circle.
    /// </summary>
    public Color[] ElementColors;

    /// <summary>
    /// Display colors in random order.
    /// </summary>
    public bool RandomColors;

    /// <summary>
    /// When true, initializes elements alpha from 0 to maximum
    /// </summary>
    public bool Warmup;

    public Transform ElementGroup;
    /// <summary>
    /// Evaluated at the element's normalized lifetime, from 0 at spawn to 1 at Duration.
    /// </summary>
    public AnimationCurve ElementLifetimeAlpha;

    Element[] Elements;
    /// <summary>
    /// Gap between spawns, chosen so that ElementCapacity spawns fill one Duration; for example,
    /// Duration 3 and capacity 6 give 0.5.
    /// </summary>
    float SpawnInterval;
    float SpawnTimeLeft;
    /// <summary>
    /// Next index into ElementColors for sequential order; it wraps back to zero.
    /// </summary>
    int NextColorIndex;

    #region Proto
    public override void construct() {
        SpawnInterval = Duration / ElementCapacity;
        SpawnTimeLeft = 0;
        constructElements();
        if(ElementColors.Length == 0) {
            UnityEngine.Debug.LogWarning("'"+gameObject.name+"'Colors array is empty. Add at least one color.");
        }
    }

    /// <summary>
    /// If the timer has run out but every element is busy, the timer stays at or below zero, so the
    /// next element to become free spawns on a following frame.
    /// </summary>
    public override void process() {
        if(SpawnTimeLeft <= 0) {
            Element e = getFreeElement();
            if(e != null) {
                e.setColor(getNextColor());
                e.go.SetActive(true);
                SpawnTimeLeft = SpawnInterval;
            }
        } else {
            SpawnTimeLeft -= Time.deltaTime;
        }
        processActiveElements();
    }
    #endregion

    void constructElements() {
        Elements = new Element[ElementCapacity];
        for (int i = 0; i < ElementCapacity; i++) {            
            Elements[i] = new Element("Element" + i, ElementPrefab, Duration, ScaleStart, ScaleEnd);
            Elements[i].go.transform.parent = ElementGroup;
            Elements[i].go.transform.localPosition = Vector3.zero;
        }
        // The element just advanced is active, so each call to getFreeElement returns the next
        // one. Element i starts at fraction i/capacity, so with capacity 4 the starts are 0, 0.25,
        // 0.5 and 0.75 and the pool looks like a stream already running.
        if(Warmup){
            for (int i = 0; i < ElementCapacity; i++) { 
                Element e = getFreeElement();
                if (e != null) {
                    e.setColor(getNextColor());
                    e.advance((float)i / (float)ElementCapacity, ElementLifetimeAlpha);
                    e.go.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Only active elements age; inactive ones wait in the pool untouched.
    /// </summary>
    void processActiveElements() {
        foreach(Element i in Elements) {
            if(i.go.activeSelf) {
                i.process(ElementLifetimeAlpha);
            }
        }
    }

    /// <summary>
    /// Returns the first inactive element in array order, or null when every element is in use.
    /// </summary>
    Element getFreeElement() {
        foreach(Element i in Elements) {
            if(!i.go.activeSelf) {
                return i;
            }
        }
        return null;
    }

    /// <summary>
    /// Random mode picks any color on each call, so repeats are allowed; sequential mode cycles
    /// through the array in order.
    /// </summary>
    Color getNextColor() {
        if (RandomColors) {
            return ElementColors[UnityEngine.Random.Range(0, ElementColors.Length)];
        } else {
            Color col = ElementColors[NextColorIndex];
            if(++NextColorIndex >= ElementColors.Length) {
                NextColorIndex = 0;
            }
            return col;
        }        
    }
}
