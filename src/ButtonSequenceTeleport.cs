/*
 * Sets an explored sequence as the teleport bonus's startup point, plays a success sound and
 * escapes the dialog; an unexplored sequence only plays a deny sound.
 */
using UnityEngine;

/// <summary>
/// Case-specific button to select a certain sequence
/// </summary>
public class ButtonSequenceTeleport : axUIButton 
{
	// Inspector
	[Header("ButtonSequenceTeleport")]
	public int        SequenceIndex;

	[Header("Construction")]
	public Transform  ShapeExplored;
	public Transform  ShapeUnexplored;
	
	protected override void action()
	{
		if (App.sequenceExplored(SequenceIndex))       // Check explored status
		{
			SGame.go.bonus.Teleport.setStartupSequence(SequenceIndex);
			SCom.go.sound.ActionSuccess.play();
			dialog().escape();
		}
		else
			SCom.go.sound.ActionDeny.play();
	}
	
	/// <summary>
	/// Exactly one of the two shapes is active, chosen by the explored flag of SequenceIndex.
	/// </summary>
	public override void updateUI()
	{
		ShapeExplored.gameObject.SetActive(  App.sequenceExplored(SequenceIndex));
		ShapeUnexplored.gameObject.SetActive(!App.sequenceExplored(SequenceIndex));
	}
}
