using UnityEngine;

/// <summary>
/// Environment object tied to one sequence. activate calls Sequence.processActivation once at most.
/// Update destroys the object after it has had children and then lost all of them.
/// </summary>
public class SequenceActivator : axMono
{
    GSequence Sequence;

    bool SequenceActivated = false;//The one way trigger.
    bool Active = false;

    public void initialize(GSequence sequence)
    {
        Sequence = sequence;
    }

    public void activate()
    {
        if (!SequenceActivated)
        {
            SequenceActivated = true;
            Sequence.processActivation();
        }
    }

    public GSequence sequence()
    {
        return Sequence;
    }

    void Update()//Selfdestruction.
    {
        // Active becomes true on the first frame that has a child. The object is destroyed on the
        // first frame after that with no children, so an activator that never gets a child is
        // never destroyed.
        if (Active)
        {
            if (transform.childCount == 0)
                Destroy(gameObject);
        }
        else
            if (transform.childCount != 0)
            Active = true;
    }
}
