/*
 * An animated button for unlocking the selected wave. appear, reappear and disappear play clips
 * and toggle a ready flag that gates the click, and the click asks the waves dialog to unlock its
 * active item.
 */
using static axI;
using static com;
using UnityEngine;

public class ButtonUnlockWave : ButtonAnimated 
{
    public Transform Shape;
    private bool ButtonReady;

    public void appear()
    {
        ButtonReady = true;
        Shape.gameObject.SetActive(true);
        play("Appear");
    }

    public void reappear()
    {
        ButtonReady = true;
        Shape.gameObject.SetActive(true);
        play("Reappear");
    }

    public void disappear()
    {
        ButtonReady = false;
        play("Disappear", () => { Shape.gameObject.SetActive(false); });
    }

    /// <summary>
    /// ButtonReady is cleared first, so clicks during the Unlock clip do nothing. After the clip,
    /// the transition is switched off, the caller's callback runs, and then the shape hides.
    /// </summary>
    public void unlock(Action postUnlock = null) 
    {
        ButtonReady = false;
        Shape.gameObject.SetActive(true);
        activateTransition(true);
        
        play("Unlock", () => 
        {
            activateTransition(false);
            if (postUnlock != null)
                postUnlock();
            Shape.gameObject.SetActive(false);
        });
    }

    public void hide()
    {
        ButtonReady = false;
        Shape.gameObject.SetActive(false);
    }

    public bool buttonReady() { return ButtonReady; }

    protected override void action() 
    {
        if (ButtonReady) 
            SGame.go.dialog.InventoryWaves.unlockActiveItem();
    }
}
