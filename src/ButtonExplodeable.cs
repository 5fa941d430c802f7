/*
 * Animated button that can shatter into debris. explode hides the mesh root and spawns solid and
 * glow fragments for each child mesh filter, and resetExplosion brings the mesh back.
 * constructWidget has to run before explode, because it collects the mesh filters that explode
 * walks.
 */
using UnityEngine;

public class ButtonExplodeable : ButtonAnimated
{
	public Transform		MeshRoot;
	public ButtonHighlight	ButtonHighlight;
	public float 			ExplosionForce 			 			= 60.0f;
	public float 			DebriInitialScale 		 			= 1.25f;
	
	/// <summary>
	/// Set by explode and cleared by resetExplosion; subclasses check it so they skip the hide
	/// animation once the button has shattered.
	/// </summary>
	private bool		 		 Exploded;
	private MeshFilter[]		 MeshFilters;
	
	
	protected void resetExplosion()
		{
			Exploded = false;
			MeshRoot.gameObject.SetActive(true);
		}
	
	protected bool exploded()
	{
		return Exploded;
	}
	
	protected void explode()
	{
		explode(SGame.go.world.FxRoot, ExplosionForce, DebriInitialScale);
	}
	

	/// <summary>
	/// Each mesh filter gives two debris sets taken from separate caches. All fragments are pushed
	/// out from the button's own position with the same force and starting scale.
	/// </summary>
	private void explode(Transform parentGroup, float force, float initialScale)
	{
		Exploded = true;
		MeshRoot.gameObject.SetActive(false);
		
		SGame.go.fx.Flash.flashBlack(new Color(0.0f, 1.0f, 1.0f, 1.0f), 0.5f);
		
		foreach (MeshFilter meshFilter in MeshFilters)
		{	// Solid debri
			ObstacleDebri[] debries = MeshDebri.explode<ObstacleDebri>(SGame.go.fx.ButtonDebriSolid.Cache, parentGroup, meshFilter.transform, meshFilter.mesh, 1);
			for (int i = 0; i < debries.Length; i ++) debries[i].set(transform.position, force, initialScale);
			
			// Glow debri
			ObstacleDebri[] debriAdds = MeshDebri.explode<ObstacleDebri>(SGame.go.fx.ButtonDebriGlow.Cache, parentGroup, meshFilter.transform, meshFilter.mesh, 1);
			for (int i = 0; i < debriAdds.Length;  i ++) debriAdds[i].set(transform.position, force, initialScale);
		}
	}

	// Construction
	//
	protected override void constructWidget()
	{
		base.constructWidget();
		
		MeshFilters   	  		 = MeshRoot.GetComponentsInChildren<MeshFilter>();
	}
}
