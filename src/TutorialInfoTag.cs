using UnityEngine;

/// <summary>
/// The tutorial hint, shown during the demo sequence of a flight.
/// </summary>
public class TutorialInfoTag : axUIWidget
{
    public Transform Root;

    bool Shown;

    public void show()
    {
        Shown = true;
        updateUI();
    }

    public void hide()
    {
        Shown = false;
        updateUI();
    }

    public override void updateUI()
    {
        Root.gameObject.SetActive(Shown && SGame.inGame());
    }
}
