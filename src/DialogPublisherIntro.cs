using UnityEngine;

/// <summary>
/// The publisher's screen: held for Duration once shown, then hidden, and the game goes to the menu.
/// </summary>
public class DialogPublisherIntro : axUIDialog
{
    public float Duration = 2.0f;

    protected override void onShowOver()
    {
        Delayed.run(Duration, () => { hide(null, SGame.intro); });
    }
}
