/*
 * Tile cell with a flashing color and optional material unitizing. Once expansion ends, every
 * renderer under the tile is saved and reduced to a single instanced material. elementEnd puts the
 * saved arrays back, then the main renderer's shared material, so the pooled tile returns to its
 * prefab look.
 */
using UnityEngine;

public class Tile : CellElement
{
    public Color FlashColor;
    public float FlashDuration;
    public Renderer Renderer;

    public bool UnitizeMaterial = true;

    axI.LerpColor IColor;

    class RendererMaterials
    {
        public Renderer Renderer;
        public Material[] Materials;

        public RendererMaterials(Renderer r, Material[] m)
        {
            Renderer = r;
            Materials = m;
        }
    }
    /// <summary>
    /// One entry per renderer found at expandEnd; it stays null until unitizing first runs.
    /// </summary>
    RendererMaterials[] InitialMaterials;
    Material InitialSharedMaterial;

    public void flash()
    {
        if (Renderer)
        {
            IColor.go(FlashColor, FlashDuration);
        }
    }


    private void saveAndUnitizeMaterials()
    {
        // GetComponentsInChildren also returns a renderer on this object itself.
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        if (renderers.Length > 0)
        {
            InitialMaterials = new RendererMaterials[renderers.Length];
            for (int i = 0; i < renderers.Length; ++i)
            {
                // Saves sharedMaterials before unitizeMaterial replaces them, so restoreMaterials
                // can put the original assets back.
                InitialMaterials[i] = new RendererMaterials(renderers[i], renderers[i].sharedMaterials);
                unitizeMaterial(renderers[i]);
            }
        }
    }
    private void restoreMaterials()
    {
        if (InitialMaterials != null)
            for (int i = 0; i < InitialMaterials.Length; ++i)
                InitialMaterials[i].Renderer.materials = InitialMaterials[i].Materials;
    }

    private void unitizeMaterial(Renderer r)
    {
        // Reading r.material makes an instance of the first material, so the renderer ends up with
        // exactly one material of its own.
        r.materials = new Material[] { r.material };
    }

    protected override void expandEnd()
    {
        if (UnitizeMaterial)
            saveAndUnitizeMaterials();
    }

    public override void elementConstruct()
    {
        base.elementConstruct();

        if (Renderer)
        {
            InitialSharedMaterial = Renderer.sharedMaterial;
        }

        // Flash goes through Renderer.material, which gives the main renderer its own material
        // instance.
        IColor = new axI.LerpColor((v) => { Renderer.material.color = v; }, () => { return Renderer.material.color; });
    }

    public override void elementEnd()
    {
        base.elementEnd();

        // Restores the child arrays first. Assigning sharedMaterial afterwards puts the main
        // renderer back on its original shared material.
        restoreMaterials();

        if (Renderer)
        {
            Renderer.sharedMaterial = InitialSharedMaterial;
        }
    }

    public override void elementProcess()
    {
        base.elementProcess();

        IColor.process();
    }
}
