/*
 * Drives an animated button for the active inventory bonus. appear, touch, changeTo and disappear
 * play named clips and set a ready flag, and that flag gates the click, which asks the bonuses
 * dialog to use the active bonus. Colour and emission tween toward the bonus's active or inactive
 * colours, and a blend-shape weight on the body mesh tweens as well. The LerpColor and LerpFloat
 * tweens are built in constructWidget and stepped in processWidget, so the other methods only set
 * targets and rely on that per-frame step to animate.
 */
using static axI;
using static com;
using UnityEngine;

public class ButtonActivateItem : ButtonAnimated 
{
    public float ColorSwitchDuration = 0.2f;

    public Transform Shape;
    public SkinnedMeshRenderer BodyRenderer;
    private LerpColor IColor0;
    private LerpColor IEmissive0; 
    private LerpFloat IBlend;
    /// <summary>
    /// Default and ActivatedTag share index 0, so both select the same blend shape on the mesh.
    /// </summary>
    private enum BlendShape { Default         = 0,  ActivatedTag  = 0,  VideoAd        = 1 } 
    /// <summary>
    /// This is the blend shape that IBlend's setter and getter address. blendButton changes it only
    /// after the current weight has tweened back to zero.
    /// </summary>
    private int ActiveBlendShapeIndex = (int)BlendShape.Default;
    private bool ButtonReady;

    public void appear(InventoryBonus b)
    {
        ButtonReady = true;
        Shape.gameObject.SetActive(true);
        play("Appear");
        updateColor(b);
    }

    public void touch()
    {
        ButtonReady = true;
        Shape.gameObject.SetActive(true);
        play("Touch");
    }

    public void disappear()
    {
        ButtonReady = false;
        play("Disappear", () => { Shape.gameObject.SetActive(false); });
    }

    public void changeTo(InventoryBonus b)
    {
        ButtonReady = true;
        Shape.gameObject.SetActive(true);
        play("Touch");
        updateColor(b);
        
        // An activated bonus gets shape 0 at full weight (100). An inactive video bonus gets shape
        // 1 at 100, and any other inactive bonus fades shape 0 to 0.
        if (b.isActivated())
            blendButton(BlendShape.Default, 100f, ColorSwitchDuration);
        else
            switch (b.BonusClass)
            {
                case InventoryBonus.Class.Video: blendButton(BlendShape.VideoAd, 100f, ColorSwitchDuration); break;
                default:                         blendButton(BlendShape.Default, 0f, ColorSwitchDuration);   break;
            }
    }

    public void activate(Action postUnlock = null) { }

    public void hide()
    {
        ButtonReady = false;
        Shape.gameObject.SetActive(false);
    }

    public bool buttonReady() { return ButtonReady; }

    private void updateColor(InventoryBonus b)
    {
        // Activated bonuses take the inactive colours and all others take the active ones, each
        // tweened over ColorSwitchDuration.
        if (b.isActivated())
        {
            IColor0   .go(b.ButtonColorInactive_Color,    ColorSwitchDuration);
            IEmissive0.go(b.ButtonColorInactive_Emissive, ColorSwitchDuration);
        }
        else
        {
            IColor0   .go(b.ButtonColorActive_Color,    ColorSwitchDuration);
            IEmissive0.go(b.ButtonColorActive_Emissive, ColorSwitchDuration);
        }
    }

    /// <summary>
    /// This is a two-stage tween: the current shape fades to 0, then the completion callback
    /// switches the index and tweens the new shape to value. The old shape is therefore at weight 0
    /// when the index changes, and the whole change takes twice duration, e.g. 0.4 s for the
    /// default 0.2.
    /// </summary>
    private void blendButton(BlendShape blendShape, float value, float duration) 
    {
        IBlend.go(0f, duration, (v) =>
        {
            ActiveBlendShapeIndex = (int)blendShape;
            IBlend.go(value, duration);
        });
    }

    protected override void action() 
    {
        // Clicks after disappear or hide do nothing, because ButtonReady is false then.
        if (ButtonReady)
            SGame.go.dialog.InventoryBonuses.useActiveBonus();
    }

    protected override void constructWidget()
    {
        base.constructWidget();
        
        IColor0 = new LerpColor(
            (v) => BodyRenderer.material.SetColor("_Color", v),
            () => BodyRenderer.material.GetColor("_Color"));
        
        IEmissive0 = new LerpColor(
            (v) => BodyRenderer.material.SetColor("_Emission", v),
            () => BodyRenderer.material.GetColor("_Emission"));

        // The setter and getter read ActiveBlendShapeIndex at call time, so they follow whatever
        // index blendButton has set.
        IBlend = new LerpFloat(
            (v) => BodyRenderer.SetBlendShapeWeight(ActiveBlendShapeIndex, v),
            () => BodyRenderer.GetBlendShapeWeight(ActiveBlendShapeIndex));
    }

    protected override void processWidget()
    {
        base.processWidget();

        // The tweens move only when stepped here, once per widget update.
        IColor0   .process();
        IEmissive0.process();
        IBlend    .process();
    }
}
