/*
 * Runs the continue dialog. onShow places the last played sequence's marker under MarkerRoot,
 * writes the score into the counter as two-colour rich text, turns in the icon and tag widgets,
 * and shows both buttons. onHide turns those widgets away, and onHideOver clears the marker.
 * DoUseAd is set from outside through useAd and is forced off in onShow when no rewarded video is
 * ready, so callers must set it before the dialog is shown.
 */
using UnityEngine;


public class DialogContinue : axUIDialog
{

    public SwitchTurnWidget DistanceCounterSwitch;
    public SwitchTurnWidget DistanceIconSwitch;
    public axShape DistanceIcon;

    public SwitchTurnWidget ContinueTagSwitch;
    public axShape ContinueTag;

    public Color ScoreColorInteger;
    public Color ScoreColorDecimal;

    public Transform MarkerRoot;

    public ButtonRestart ButtonRestart;
    public ButtonContinue ButtonContinue;

    public ContinueDialogInfo ContinueInfo;
    public Transform VideoAdTag;

    bool DoUseAd;

    protected override void onShow()
    {
        // When a video is ready, DoUseAd keeps the value useAd last gave it; this check can only
        // turn it off.
        if(!SCom.ads.rewardedVideoReady()) 
        {
            DoUseAd = false;
        }
        createSequenceMarker(SGame.lastSequencePlayed().Marker);
        switchToScore((int)App.screenScore(), App.screenScoreDecimalPart(), ScoreColorInteger, ScoreColorDecimal);

        DistanceIconSwitch.turnTo (DistanceIcon, SwitchTurnWidget.Turn.Bottom);
        ContinueTagSwitch.turnTo (ContinueTag, SwitchTurnWidget.Turn.Top);

        ButtonRestart.show();
        ButtonContinue.useAd(DoUseAd);
        ButtonContinue.show();
        VideoAdTag.gameObject.SetActive(DoUseAd);

		// Restore volume
		SCom.go.aud.Track.setVolume( 1.0f, 1.0f );
    }
    protected override void onShowOver()
    {
    }
    protected override void onHide()
    {
        DistanceCounterSwitch.hide (SwitchTurnWidget.Turn.Bottom);
        DistanceIconSwitch.hide (SwitchTurnWidget.Turn.Bottom);
        ContinueTagSwitch.hide (SwitchTurnWidget.Turn.Top);

        ButtonRestart.hide();
        ButtonContinue.hide();
    }
    protected override void onHideOver()
    {
        // The marker is removed here instead of in onHide, so it stays in place while the hide
        // runs.
        deleteSequenceMarker();
    }

    public override void escape()
    {
        // Escaping goes back to the Intro dialog and also hides the Tiles dialog.
        dialog().switchTo(SGame.go.dialog.Intro);
        SGame.go.dialog.Tiles.hide(null, null);
    }

    public void useAd(bool doUse)
    {
        DoUseAd = doUse;
    }

    void createSequenceMarker(Proto markerPrefab)
    {
        if (markerPrefab)
        {
			Proto mp = com.go.instantiate<Proto>(markerPrefab.gameObject, MarkerRoot.position);
			// The marker is spawned at the root's world position, reparented, and its local scale
			// is then reset to one.
			mp.transform.parent = MarkerRoot;
			mp.transform.localScale = Vector3.one;
		}
		else
		{
			Debug.LogWarning("No Sequence Marker prefab specified");
		}
    }
    void deleteSequenceMarker()
    {
        com.go.clearGroup(MarkerRoot);
    }

    void switchToScore(int integerScore, int decimalScore, Color integerCol, Color decimalCol)
    {
         
            // With integerScore 12 and decimalScore 5, the text reads 12 in the integer colour,
            // then '05 in the decimal colour, because D2 pads the decimal part to two digits.
            DistanceCounterSwitch.turnTo("<color=#" + ColorUtility.ToHtmlStringRGBA(integerCol) + ">" + integerScore 
                                 + "</color><color=#" + ColorUtility.ToHtmlStringRGBA(decimalCol) + ">'" + decimalScore.ToString("D2") + "</color>", SwitchTurnWidget.Turn.Bottom);
    }
}
