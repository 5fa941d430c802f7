/*
 * Also runs in the editor. Each frame it moves Child so that its world X sits OffsetX past the
 * right edge of this object's renderer bounds.
 */
using static com;
using UnityEngine;

[ExecuteInEditMode]
public class StackToRendererRightX : axMono
{
    public Transform Child;
    public float OffsetX;
    private Renderer Renderer;

    private void stack()
    {
        Child.position = new Vector3(Renderer.bounds.max.x + OffsetX, Child.position.y, Child.position.z);
    }

    private void Awake()
    {
        Renderer = gameObject.GetComponent<Renderer>();
    }

    private void Update()
    {
        stack();
    }
}
