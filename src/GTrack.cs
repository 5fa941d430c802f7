/*
 * Holds a track's list of level sequences and hands them out one at a time: either in order with
 * wrap-around, or by a weighted random pick that reads each sequence's distribution at the
 * generator's current mode. reset has to run first. It turns demo sequences on or off by tutorial
 * state, resets every sequence, gives each an id equal to its array index and rewinds the cursor.
 * A set override sequence replaces the result of getFirstActiveSequence and
 * getSequenceAndIncrement.
 */
using UnityEngine;

public class GTrack : axMono
{
	/// <summary>
	/// Pairs a sequence with the weight that getRandomSequence and totalSequenceProbability read at
	/// the current mode.
	/// </summary>
	[System.Serializable]
	public class PSequence
	{
		public GSequence Sequence;
		public PDistributionConstFloat Distribution;		// Amount of 0.0 - 1.0 clip of their extents and compare with randomized difficulty
		public PSequence() { }
	}
	
	// Members
	public GContext     		Context;
	public bool					RandomSequences;
	public PSequence[]			Sequences;
	/// <summary>
	/// Index of the next sequence for ordered play; reset and setStartupSequenceId set it directly.
	/// </summary>
	private int					CurrentSequence = 0;
	private GSequence			OverrideSequence;
	
	// Methods
	public void reset()
	{
		// Demo sequences are active only while the tutorial is not marked as played.
		enableSequences(GSequence.TrackType.Demo, !App.tutorialPlayed());

		for (int i = 0; i < Sequences.Length; i ++)
		{
			Sequences[i].Sequence.reset();
			// The ids match array positions, which is the same index that sequence(id) takes.
			Sequences[i].Sequence.setId(i);
		}

		if (OverrideSequence)
			OverrideSequence.reset();

		CurrentSequence = 0;
	}

	/// <summary>
	/// id must be a valid array index, as assigned by reset.
	/// </summary>
	public GSequence sequence(int id)
	{
		return Sequences[id].Sequence;
	}
	
	public GSequence getFirstActiveSequence()
	{
		if (OverrideSequence)
			return OverrideSequence;

		for (int i = 0; i < Sequences.Length; i ++)
		{
			if (Sequences[i].Sequence.ActiveInTrack)
				return Sequences[i].Sequence;
		}

		return null;								// No active sequences found in track
	}
	
	/// <summary>
	/// In ordered mode, returns the sequence at the cursor and moves the cursor to the next active
	/// one. If the cursor's sequence is inactive, it takes the next active sequence instead and
	/// advances again. Example with A, B (inactive) and C, cursor at 1: B is read, the cursor moves
	/// to 2, B is inactive so C is returned, and the cursor wraps to 0.
	/// </summary>
	public GSequence getSequenceAndIncrement()
	{
		if (!OverrideSequence)
		{
			if (RandomSequences == false) {
				GSequence seq = Sequences[CurrentSequence].Sequence;
				CurrentSequence = getNextSequenceId(CurrentSequence);

				if (!seq.ActiveInTrack)
				{
					seq = Sequences[CurrentSequence].Sequence;
					CurrentSequence = getNextSequenceId(CurrentSequence);
				}

				return seq;
			}
			else {
				// Random mode leaves the cursor untouched.
				return getRandomSequence(SGame.go.world.Generator.Mode);
			}
		}
		else
			return OverrideSequence;
	}
	
	/// <summary>
	/// An out-of-range id is logged and falls back to 0. An in-range id may still point at an
	/// inactive sequence, which getSequenceAndIncrement then skips.
	/// </summary>
	public void setStartupSequenceId(int sequenceId)
	{
		CurrentSequence = sequenceId;
		
		if (CurrentSequence < 0 || CurrentSequence >= Sequences.Length)
		{
			Debug.LogWarning("Invalid sequence id: " + sequenceId + ". Reseting to default.");
			CurrentSequence = 0;
		}
	}
	
	public void overrideSequence(GSequence seq)
	{
		OverrideSequence = seq;
	}

	/// <summary>
	/// Sets ActiveInTrack only on sequences of the given type and leaves the others as they are.
	/// </summary>
	private void enableSequences(GSequence.TrackType type, bool doEnable)
	{
		for (int i = 0; i < Sequences.Length; i ++)
		{
			if (Sequences[i].Sequence.Type == type)
				Sequences[i].Sequence.ActiveInTrack = doEnable;
		}
	}
	
	/// <summary>
	/// Lays the weights of active, positive-weight sequences end to end and returns the one whose
	/// interval holds a random draw in 0 to total. Example: weights 2, 0 and 3, all active, give a
	/// total of 5. A draw of 3.4 passes the first interval (0 to 2), skips the zero weight and
	/// lands in 2 to 5, so the third sequence is returned.
	/// </summary>
	private GSequence getRandomSequence(float mode)
	{
		float totalProbability = totalSequenceProbability(mode);
		float randomValue  	  = Random.Range(0.0f, totalProbability);
		var   interval        = 0.0f;		// The interval in the 0.0 1.0 line for each sequenced

		for (int i = 0; i < Sequences.Length; i ++)
		{
			float p = Sequences[i].Distribution.get(mode);

			if (p > 0.0f && Sequences[i].Sequence.ActiveInTrack)		// Prevent sequences with zero probability or inactive to be played
			{
				// Both bounds are inclusive, so a draw exactly on a shared boundary goes to the
				// earlier sequence.
				if (randomValue >= interval && randomValue <= interval + p)
				{
					return Sequences[i].Sequence;			// We got our random sequence!
				}

				interval +=	p;
			}
		}

		// Reached when no interval holds the draw, for example when every active weight is zero.
		Debug.LogWarning("getRandomSequence: failed to get a sequence, using distribution specified. Using random sequence.");

		// The fallback picks uniformly among the active sequences, zero-weight ones included; with
		// none active, among all.
		PSequence[] active = System.Array.FindAll(Sequences, s => s.Sequence.ActiveInTrack);
		if (active.Length == 0)
			active = Sequences;
		return active[Random.Range(0, active.Length)].Sequence;
	}
	
	/// <summary>
	/// Searches forward from the next index to the end of the array. It then wraps and searches
	/// from 0 up to sequenceId itself, so a single active sequence returns itself. With no active
	/// sequence it logs a warning and returns the input unchanged.
	/// </summary>
	private int getNextSequenceId(int sequenceId)
	{
		var nextId = sequenceId + 1;
		// On wrap this also writes the cursor, but both callers overwrite the cursor with the
		// returned id straight after.
		if (nextId > Sequences.Length - 1)
			CurrentSequence = 0;			// Restart from beginning (make endless looping)

		for (int i = nextId; i < Sequences.Length; i ++)		// search for active sequences forward from current sequence
			if (Sequences[i].Sequence.ActiveInTrack)
				return i;
		
		for (int i = 0; i < nextId; i ++)		// Search backward from start
			if (Sequences[i].Sequence.ActiveInTrack)
				return i;
		
		Debug.LogWarning("No active sequences found for Track '" + name + "'. Using specified sequence Id " + sequenceId + ".");

		return sequenceId;
	}
	
	/// <summary>
	/// Sums the weights of active sequences at the given mode; this total is the upper bound of the
	/// random draw.
	/// </summary>
	private float totalSequenceProbability(float mode)
	{
		float total = 0.0f;
		
		for (int i = 0; i < Sequences.Length; i ++)
			if (Sequences[i].Sequence.ActiveInTrack)
				total += Sequences[i].Distribution.get(mode);
		
		return total;
	}
}
