/*
 * Cross-fades the contents of Shape to a new prefab. switchTo fades alpha from 1 to 0; when that
 * fade completes, Shape's children are cleared, the stored prefab is instantiated if there is one,
 * and alpha fades back from 0 to 1. Both tweens advance only in processLiveWidget.
 */
using static axI;
using static com;
using UnityEngine;

public class FadeSwitchWidget : axUIWidget
{
    public float SwitchDuration = 0.5f;
    public Transform Shape;
    private GameObject ImagePrefab;

    private LerpFloat IHide;
    private LerpFloat IShow;

    public void switchTo(GameObject imagePrefab) 
    { 
        ImagePrefab = imagePrefab; 
        // Calling this mid-fade restarts the fade-out from 1, and the prefab stored last is the
        // one instantiated.
        IHide.go(1f, 0f, SwitchDuration); 
    }

    private void setAlpha(float alpha) { surf.setAlpha(Shape.gameObject, alpha); }

    private void instantiateImage()
    {
        GameObject g = go.instantiate(ImagePrefab);
        g.transform.parent = Shape;
        g.transform.localPosition = Vector3.zero;  
    }

    protected override void constructWidget()
    {   
        IHide = new LerpFloat(
            (v) => 
            {
                setAlpha(v);
            },
            () => 
            {
                return IHide.current();
            },
            (v) => 
            {
                go.clearGroup(Shape);
                // A null prefab leaves Shape empty, so switchTo(null) fades out to nothing and
                // then back in.
                if (ImagePrefab)
                    instantiateImage();
                IShow.go(0f, 1f, SwitchDuration);
            });


        IShow = new LerpFloat(
            (v) => 
            {
                setAlpha(v);
            },
            () => 
            {
                return IShow.current();
            },
            (v) => 
            {

            });
    }

    protected override void processLiveWidget()
    {
        IHide.process();
        IShow.process();
    }
}
