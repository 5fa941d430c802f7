using UnityEngine;

/// <summary>
/// The flight's distance against the hi-score, shown while flying.
/// </summary>
public class FlightMeter : axUIWidget
{
    public Transform Root;
    public TextMesh Distance;
    public TextMesh HiScore;

    public void show()
    {
        Root.gameObject.SetActive(true);
        updateUI();
    }

    public void hide()
    {
        Root.gameObject.SetActive(false);
    }

    public override void updateUI()
    {
        // e.g. 12'05, as the continue dialog shows it.
        Distance.text = (int)App.screenScore() + "'" + App.screenScoreDecimalPart().ToString("D2");
        HiScore.text = (int)App.screenHiScore() + "'" + App.screenHiScoreDecimalPart().ToString("D2");
    }

    protected override void processWidget()
    {
        if (Root.gameObject.activeSelf)
            updateUI();
    }
}
