/*
 * Each frame, places this object against one side of Group's combined bounds. Left and Right set
 * local X, and Top and Bottom set local Y, each to the bounds edge plus Offset. Without a Group
 * nothing moves.
 */
using UnityEngine;

public class StackToRendererBounds : axMono 
{
    public Transform Group;
    public StackSide Stack;
    public float Offset;

    [System.Serializable]
    public enum StackSide { Left, Right, Bottom, Top }
    
    public void stack() 
    {
        if (Group) 
        {
            Bounds b = com.go.getBounds(Group.gameObject);

            switch(Stack) 
            {
                // For example, bounds min.x of -2 and an Offset of 0.1 give a local X of -1.9.
                case StackSide.Left:    transform.localPosition = new Vector3(b.min.x + Offset, transform.localPosition.y, transform.localPosition.z); break;
                case StackSide.Right:   transform.localPosition = new Vector3(b.max.x + Offset, transform.localPosition.y, transform.localPosition.z); break;
                case StackSide.Top:     transform.localPosition = new Vector3(transform.localPosition.x, b.max.y + Offset, transform.localPosition.z); break;
                case StackSide.Bottom:  transform.localPosition = new Vector3(transform.localPosition.x, b.min.y + Offset, transform.localPosition.z); break;
            }
        }
    }

    void Update() { stack(); }
}
