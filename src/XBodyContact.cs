/*
 * Records what the wave body touches. Stay-trigger transitions report the CellElement under the
 * contact to the wave as track entry and exit. Trigger entries are routed by tag to the remembered
 * obstacle, to consumption or to tile entry. Collisions store the obstacle and an averaged contact
 * direction, and the remembered obstacle stays set until clearObstaclesContacts.
 */
using UnityEngine;

/// <summary>
/// Trigger helper for atomic states X body, or XWave. Tracks
/// contacts with obstacles, consumables and track tiles.
/// </summary>
public class XBodyContact: XBodyStayTrigger {
    Obstacle ObstacleTouched;

    /// <summary>
    /// The defaults describe a straight-up direction, 90 degrees from the right axis, until the
    /// first collision.
    /// </summary>
    float CollisionAngle = 90.0f;
    Vector2 CollisionAngleV = Vector2.up;

    public override void enter(Collider2D col) {
        Wave.trackEntered(col ? col.gameObject.GetComponentInParent<CellElement>() : null);
    }

    public override void exit(Collider2D col) {
        Wave.trackExited(col ? col.gameObject.GetComponentInParent<CellElement>() : null);
    }

    public Obstacle obstacle() {
        return ObstacleTouched;
    }

    public void clearObstaclesContacts() {
        ObstacleTouched = null;
    }

    /// <summary>
    /// Get angle of collision from the last nonempty collision evaluated
    /// </summary>
    public float collisionAngle() {        
        return CollisionAngle;
    }

    public Vector2 collisionAngleV() {
        return CollisionAngleV;
    }

    void OnCollisionEnter2D(Collision2D col) {
        updateCollisionAngle(col.contacts);
        if (col.collider.CompareTag("Obstacle")) {
            ObstacleTouched = col.gameObject.GetComponentInParent<Obstacle>();
        }
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.CompareTag("Obstacle")) {
            ObstacleTouched = col.gameObject.GetComponentInParent<Obstacle>();
        } else if(col.CompareTag("Consumable")) {
            Wave.consume(col.gameObject);
        } else if(col.CompareTag("Track")) {
            Wave.tileEntered(col ? col.gameObject.GetComponentInParent<CellElement>() : null);
        }
    }

    /// <summary>
    /// Sums all contact normals, starting from up, then normalizes. Example: one contact with
    /// normal (1,0) gives (1,1) normalized and an angle of 45; with no contacts the result stays up
    /// at 90.
    /// </summary>
    void updateCollisionAngle(ContactPoint2D[] points){
        Vector2 v = Vector2.up;
        for(int i=0; i<points.Length; i++){
            v += points[i].normal;
        }
        v.Normalize();

        CollisionAngleV = v;
        CollisionAngle = Vector2.Angle(Vector2.right, v);
    }
}
