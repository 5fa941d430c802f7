using System;
using UnityEngine;

/** A context hold three types of elements: cells, obstacles and bonuses. In spawning mode, elements from context get clustered next to
    each other creating complex generation path. The context should contain prefabs that have attached the following behaviours:
    CellElement, ObstacleElement or BonusElement. The description also defines distribution described in GElementsRange and
    the rate of elements generation. For example, the rate of cell generation (the percentage chance of successful spawn)
    can be defined using CCellRate class (by default set to 100%). Unlike other classes, the context does not implement ILeveldat
    since it doesn't define the actual content, however it can be used by ILevelGenerator to produce path pattern.

    @brief Context description */
[Serializable]
public class GContext : axMono{
    /** Range of cell elements to spawn */
    public GElementsRange /*[probability, cell]*/   Cells = null;

    /** Range of obstacle elements to spawn */
    public GElementsRange /*[probability, obstacle]*/   Obstacles = null;

    /** Range of bonus elements to spawn */
    public GElementsRange /*[probability, bonus]*/  Bonuses = null;

    /** The rate of a cell appearing */
    public PDistributionConstFloat /*[percentage, cell]*/ CellRate = new PDistributionConstFloat(1.0f, 1.0f);

    /** The rate of an obstacle appearing */
    public PDistributionConstFloat /*[percentage, obstacle]*/ ObstacleRate = new PDistributionConstFloat(1.0f, 1.0f);

    /** The rate of a bonus appearing */
    public PDistributionConstFloat /*[percentage, bonus]*/ BonusRate = new PDistributionConstFloat(1.0f, 1.0f);
}

/** @brief GElementsRange is an implementation of a distributed range of elements. It holds an array of prefabs and their distibutions.
           On elements request, it generates a random index weighted according to the distribution. */
public class GElementsRange : axMono{
    /// <summary>
    /// Each entry carries a prefab, its weight distribution and a Supported flag. Unsupported
    /// entries are skipped by the weighted draw.
    /// </summary>
    public DistributedElement[] Elements = null;

    /** Retrieves an element game object from the range using its distribution to calculate a random index. */
    public GameObject getRandomElement(float mode){
        float totalProb = totalElementProbability(mode);

        // Random value from 0 to the total probability
        float indexValue = UnityEngine.Random.Range(0.0f, totalProb);

        // Roulette selection: each supported entry with a positive weight owns the interval
        // [start, start + weight]. Weights 2, 1 and 3 give a total of 6, and a draw of 2.5 lands
        // in [2, 3], which is the second entry. Shared bounds go to the earlier entry.
        float currentProbIndicator = 0;	
        for(int i=0;i<Elements.Length; i++){
            if(! Elements[i].Supported) continue;
            float currentProb = elementProbability(Elements[i], mode);
            if(currentProb > 0){
				if(indexValue >= currentProbIndicator && indexValue <= currentProbIndicator + currentProb){
					return Elements[i].Prefab;
				}
				currentProbIndicator += currentProb;
            }	
        }
		// If we don't get any index than we use just a random value
		Debug.LogWarning("getRandomElement: failed to get an element, using distribution specified. Using random element.");
        // This is reached when no interval matched, for example when every weight is zero. The
        // pick is then uniform over all entries, including unsupported ones. An empty Elements
        // array makes this index out of range.
        return Elements[UnityEngine.Random.Range(0, Elements.Length)].Prefab;
    }

	/** Retrieves an element of type T that his game object has assigned from the range using its distribution to calculate a random index. */
	public T getRandomElement<T>(float mode) where T: Component{
		// Returns null when the drawn prefab has no T component.
		return getRandomElement(mode).GetComponent<T>();
	}

	/** Retrieves an element of type T that his game object has assigned from the range of a given element index. */
	public T getElement<T>(int index) where T: Component{
		return Elements[index].Prefab.GetComponent<T>();
	}

    /** Retrieves the length of the elements array. */
    public int length(){
        return Elements.Length;
    }
    
    /** Calculate the total element distribution value. */
    private float totalElementProbability(float mode){
        float totalProb = 0;
        for(int i=0; i<Elements.Length; i++){
            if(Elements[i].Supported){
                totalProb += elementProbability(Elements[i], mode);
            }
        }
        return totalProb;
    }

    /** Using the mode and the distribution of the element calculate its probability. */
    private float elementProbability(DistributedElement e, float mode){
        // A prefab with a TileConsumable that holds a ConsumablePrefab has its weight scaled. A
        // distribution value of 0.5 with a multiplier of 2 gives 1.0.
        TileConsumable ti = e.Prefab.GetComponent<TileConsumable>();
        CCellConsumable consumable = null;
		if (ti){
			consumable = ti.ConsumablePrefab;
		}
        if(consumable){
            return e.Distribution.get(mode) * consumable.probabilityMultiplier();
        }else{
            return e.Distribution.get(mode);
        }
    }
}
