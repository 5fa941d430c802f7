/*
 * Fades the X scale of every child spark between 0 and 1 at a constant rate. The third callback
 * hides the group when it receives 0.
 */
using UnityEngine;

/// <summary>
/// Sparks group, activate scale in X axis for all handled GameObjects.
/// </summary>
public class XSparks : axMono {
    public float ScaleSpeed;
    XSpark[] Sparks;

    axI.LerpFloat ScaleI;

    void Awake() {
        Sparks = GetComponentsInChildren<XSpark>();
        ScaleI = new axI.LerpFloat(
            (v) => { scaleSparks(v); },
            () => { return ScaleI.current(); },
            (v) => { if (v == 0) { gameObject.SetActive(false); } }
        );
    }

    public void activate(bool doActivate) {
        // The object is activated first in both cases, so Update keeps running the fade even while
        // the sparks shrink.
        gameObject.SetActive(true);
        if (doActivate) {
            // Duration is the remaining distance divided by ScaleSpeed, which keeps the speed
            // constant: growing from 0.4 with ScaleSpeed 2 takes 0.3 seconds.
            ScaleI.go(1f, (1f - ScaleI.current()) / ScaleSpeed);            
        } else {
            ScaleI.go(0f, ScaleI.current() / ScaleSpeed);
        }
    }

    void scaleSparks(float s) {
        for(int i=0; i<Sparks.Length; i++) {
            Sparks[i].scaleAcross(ScaleI.current());
        }
    }

    void Update() {
        ScaleI.process();
    }
}
