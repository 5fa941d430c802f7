/*
 * Flips a panel into view by rotating Shape about X. The new panel is built under the top or
 * bottom root, and Shape turns ±90 degrees while the front fades out and that root fades in. The
 * rotation then returns to 0, and the panel is rebuilt under the front root while the incoming
 * root is cleared. Text variants go through TextPanel with pending text and an optional colour,
 * which setPanel uses and endTurn clears. The tweens are made in constructWidget and stepped in
 * processLiveWidget.
 */
using static axI;
using static com;
using UnityEngine;

public class SwitchTurnWidget : axUIWidget
{
    public float TurnDuration = 0.5f;
    public Transform Shape;
    public Transform RootTop;
    public Transform RootFront;
    public Transform RootBottom;
    public TextPanel TextPanel;
    public Color TextPanelColor = Color.white;
    /// <summary>
    /// This colour applies only while TextColorSet is true; otherwise TextPanelColor is used.
    /// </summary>
    private Color TextColorOverride = Color.white;
    public bool CenterHorizontally;
    public float HorizontalOffset;
    /// <summary>
    /// Non-null text makes setPanel build a TextPanel and set its text; endTurn resets it to null.
    /// </summary>
    private string TextPanelText;
    private bool TextColorSet;

    /// <summary>
    /// Kept so that endTurn can rebuild the same panel under RootFront.
    /// </summary>
    private axShape PanelPrefab;
    private Turn LastTurn;

    private LerpFloat ITurn;
    private LerpFloat IAlpha;

    public enum Turn { Bottom, Top }

    public void turnTo(axShape panel, Turn turn = Turn.Bottom) 
    {  
        LastTurn = turn;
        PanelPrefab = panel;

        switch (turn)
        {
            // Turning to Bottom brings the panel in from RootTop with a -90 degree turn, and Top
            // uses RootBottom with +90.
            case Turn.Bottom: setPanel(RootTop,    panel); beginTurn(-90f); break;
            case Turn.Top:    setPanel(RootBottom, panel); beginTurn(90f); break;
        }
    }

    public void turnTo(string text, Turn turn = Turn.Bottom) 
    { 
        TextPanelText = text;
        turnTo(TextPanel, turn);
    }

    public void turnTo(string text, Color col, Turn turn = Turn.Bottom) 
    { 
        TextPanelText = text;
        TextColorOverride = col;
        TextColorSet = true;
        turnTo(TextPanel, turn);
    }

    /// <summary>
    /// With a null panel the incoming root is cleared, and after the turn so is the front.
    /// </summary>
    public void hide(Turn turn = Turn.Bottom) { turnTo((axShape)null, turn); }

    private void setPanel(Transform root, axShape panelPrefab)
    {
        com.go.clearGroup(root);

        if (panelPrefab)
        {
            Transform t;

            // Text set by a string overload makes the prefab instantiate as a TextPanel.
            if (TextPanelText == null)
                t = com.go.instantiate<axShape>(panelPrefab.gameObject, root.position, root.rotation).transform;
            else
            {
                TextPanel newTextPanel = com.go.instantiate<TextPanel>(panelPrefab.gameObject, root.position, root.rotation);
                t = newTextPanel.transform;
                newTextPanel.setText(TextPanelText);
                newTextPanel.setTextColor(TextColorSet ? TextColorOverride : TextPanelColor);
            }

            t.parent = root;

            if (CenterHorizontally)
                centerPanel(t);
        }
    }

    /// <summary>
    /// Both run over TurnDuration: the front's alpha goes from 1 to 0 while the incoming root gets
    /// 1 minus that value.
    /// </summary>
    private void beginTurn(float angle) { ITurn.go(angle, TurnDuration);
                                          IAlpha.go(1f, 0f, TurnDuration); }

    private void endTurn(float angle)
    {
        // The rotation returns to 0, and the panel is rebuilt under RootFront in place of the
        // turned copy.
        turn(0f);

        switch(LastTurn)
        {
            case Turn.Bottom: setPanel(RootFront,  PanelPrefab);
                              setPanel(RootTop,    null); 
                              break;

            case Turn.Top:    setPanel(RootFront,  PanelPrefab); 
                              setPanel(RootBottom, null);
                              break;
        }

        // This must come after the setPanel calls above, which still need the pending text to
        // rebuild the TextPanel.
        resetText();
    }

    private void turn(float angle) { Shape.transform.localRotation = Quaternion.Euler(angle, Shape.transform.localRotation.y, Shape.transform.localRotation.z); }
    /// <summary>
    /// DeltaAngle maps the Euler X into -180..180, e.g. 270 reads as -90.
    /// </summary>
    private float turn() {return Mathf.DeltaAngle(0f, Shape.transform.localRotation.eulerAngles.x); }

    private void resetText() 
    { 
        TextPanelText = null;
        TextColorSet = false;
    }

    private void centerPanel(Transform t)
    {
        Bounds b;
        b = go.getBounds(t.gameObject);

        // For example, extents of 2, max.x of 3 and a position of 1 give x = 2 - (3 - 1) + offset
        // = offset.
        t.position = new Vector3(
            b.extents.x 
            - (b.max.x - t.position.x)
            + HorizontalOffset,
            t.position.y, 
            t.position.z);
    }

    protected override void constructWidget()
    {     
        ITurn = new LerpFloat(
            (v) => 
            {
                turn(v);
            },
            () => 
            {
                return turn();
            },
            (v) => 
            {
                endTurn(v);
            });


        IAlpha = new LerpFloat(
            (v) => 
            {
                surf.setAlpha(RootFront.gameObject, v);

                // Only the incoming root fades in; the root on the other side is left untouched.
                switch (LastTurn)
                {
                    case Turn.Bottom:  surf.setAlpha(RootTop.gameObject, 1f - v);  break;
                    case Turn.Top:     surf.setAlpha(RootBottom.gameObject, 1f - v);  break;
                }
            },
            () => 
            {
                return IAlpha.current();
            },
            (v) => 
            {

            });
    }

    protected override void processLiveWidget()
    {
        IAlpha.process();
        ITurn.process();
    }
}
