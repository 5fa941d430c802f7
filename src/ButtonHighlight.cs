/*
 * A highlight that activates its shape and plays the Show clip on show, and only deactivates the
 * shape on hide.
 */
using UnityEngine;

// HIGHLIGHT ======================================================================
public class ButtonHighlight : axMono
{
    public Animation        Anim;
    public Transform        Shape;

    public void show() 
    { 
        Shape.gameObject.SetActive(true);  
        Anim.Play("Show");
    }
    public void hide() { Shape.gameObject.SetActive(false); }
}
