using UnityEngine;

/// <summary>
/// X body trigger basic class that can track 2d contacts. Should be
/// used as part of atomic state of an X body.
/// </summary>
public class XBodyStayTrigger: XWaveContactHandler {
    /// <summary>
    /// Used to detect if collision started or stopped.
    /// </summary>
    bool Contact;
    bool ContactPrev;
    Collider2D ContactCollider;

    /// <summary>
    /// Tag used to filter collisions.
    /// </summary>
    public string Tag = string.Empty;

    #region Overriden by subclass
    public virtual void enter(Collider2D col) { }
    public virtual void exit(Collider2D col) { }
    #endregion

    #region Public API
    public Collider2D stayCollider(){ return ContactCollider; }
    #endregion

    #region Behaviour
    /// <summary>
    /// Resets before the physics callbacks of each step, so Contact only reflects stays reported in
    /// the current step.
    /// </summary>
    void FixedUpdate() {
        Contact = false;
        ContactCollider = null;
    }

    void OnTriggerStay2D(Collider2D col) {
        // An empty Tag matches every collider.
        if(Tag == string.Empty) {
            Contact = true;
            ContactCollider = col;
        } else if(col.CompareTag(Tag)) {
            Contact = true;
            ContactCollider = col;
        }
    }

    void Update() {
        // Edge detection turns the per-step stays into one enter and one exit call.
        if(Contact && !ContactPrev) {
            ContactPrev = true;
            enter(ContactCollider);
        } else if(!Contact && ContactPrev) {
            ContactPrev = false;
            // On exit ContactCollider has already been reset to null, so exit usually gets null.
            exit(ContactCollider);
        }
    }
    #endregion
}
