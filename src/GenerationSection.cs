using System;
using UnityEngine;

/** @brief A section describes a pattern that divides ground grid into sections. Each section should contain
           exit points to enter another sections. The generator handles process of spawning random sections once
           an exit gets triggered. @see GCell */
[Serializable]
public class GSection : axMono{
    /** "Describes the alignment of an object." */
    public enum Alignment {     Left, 
                                Right, 
                                Center };

    /** The pattern that describes the section. */
    public GSectionPattern Pattern = null;
    
    /** The origin of the section, i.e. left, right or center. The position indicates the starting point to calculate grid space. @see gridSpaceV */
    public Alignment Origin = Alignment.Left;
    
    /** The alignment of the section. It defines how a section should be aligned to another section, i.e. from left to right and so on. */
    public Alignment Align = Alignment.Left;
    
    /** The extension distance, i.e. grid spacing between rows. @see GRow */
    public PDistributionRangeFloat ExpandDistance = new PDistributionRangeFloat(10.0f, 10.0f, 10.0f, 10.0f);
    
    /** The arbitrary size of the grid. Calculations are made using this value. @see gridSpaceV */
    public float GridSize = 10.0f;

    /** The shift from the origin in grid spaces */
	public int   Shift = 0;

    /** The current row being drawn */
    private int CurrentRow = 0;

    /** Creates the next row using the current section pattern as well as the ExpandDistance distribution described in the sections generation description.
        New cells are added to the sequencer generator as well. */
    public Vector2 createRow(SequenceActivator activator, Vector2 origin){
		// Running past the last row starts the pattern again rather than stopping. A pattern needs
		// at least one row, or the row lookup below is out of range.
		if(this.processed()) {
            this.reset();
            UnityEngine.Debug.LogWarning("Section '"+this.gameObject.name+"' rewound automatically." );
        }

		// The returned origin keeps this x shift. When the caller feeds the origin back in, row
		// shifts add up from row to row.
		origin.x += this.shift2Position(this.currentRow().Shift);
		
        // Cells are spaced two GridSize units apart. With GridSize 10, cell i sits at origin.x +
        // 20i.
        for(int i=0; i< this.currentRowPattern().size(); i++){
            GCell cell = this.currentRowPattern().Cells[i];
            // Null entries leave an empty slot in the row.
            if(cell != null)
                cell.instantiate(activator, this, origin.x + i*this.GridSize*2, origin.y);
        }

        this.CurrentRow++;
		// y advances only when another row follows, so after the last row the returned y is the y
		// of that last row.
		if( this.CurrentRow < this.Pattern.length() ){
			origin.y += this.gridSpaceV();
	    }

        return origin;
    }

	/** Has the section been processed. */
	public bool processed(){
        // Also true for a pattern with zero rows.
        return this.CurrentRow >= this.Pattern.length();
    }

	/** Reset the pattern. It should be called before a new sequence starts. */
	public void reset(){
        this.CurrentRow = 0;
    }

	/** Distance between rows
	    depends upon the GridSize parameter. It calculate the distance between two rows in the pattern. */
	public float gridSpaceV(){
        // sqrt(3) * GridSize, which is 17.32 for GridSize 10. With a shift of ±1 (GridSize
        // sideways), cells in neighbouring rows end up exactly 2 * GridSize apart, forming a
        // triangular grid.
        return Mathf.Sin(60.0F*Mathf.Deg2Rad)*GridSize*2.0F;
	}

	/*Shift values and calculations*/
	private GSectionPattern.GRow currentRow(){
		// Valid only while CurrentRow is below Pattern.length().
		return this.Pattern.Rows[this.CurrentRow];
	}
	
	private GRowPattern currentRowPattern(){
		return this.Pattern.Rows[this.CurrentRow].Pattern;
	}
	
	/** helper fucntion that simplify shift calcualtion from index to number 
		@param shift shift index to shift number (e.g. 1, 2, -1, -2)*/
	private float shift2Position(int shift){
		// A shift of ±1 moves by GridSize, and each further step adds a full cell spacing. With
		// GridSize 10, shifts 1, 2 and -2 give 10, 30 and -30. A shift of 0 gives 0.
		float dist = ((Mathf.Abs(shift)-1)*GridSize*2 + (GridSize) );
		if(shift > 0)  return +dist;
		if(shift < 0)  return -dist;
		return 0;
    }
}

/** @brief A GSectionDescription elevates complexity of section generation by defining a sequence of sections. There two fashions of pulling
           sections out of the description: one by one or randomly. By default, the description provides a callback method that returns the next
           section from the list and resents its index so the list can be rolled again. Such technique is usefull when different sections
           are designed for different stages of the game where the sections progress in complexity. When a description holds only one
           section, random flag is deactivated and the method returns the stored section always. By activating the random flag, the
           sequence gets random and the decription callback randomly select section based on provided distribution.
         
           In addition to that, one can specify the length of the sequence using repetition or distance methods. When the repetition method
           is chosen, the sequence with one section would contain only that section repeated for a certain number of times. Otherwise the
           sequence with multiple section would contain repetition { section[0], section[1], ..., sectionN[0], section[1], ..., sectionN[1] }.
           Alternativelly, one can use the distance method to define a distance (project space) to cover by sections. Note that in random case
           repetition and distance methods produce a longer sequence. */
public class GSectionDescription : axMono{
    /** Describes the method to access next section in the list or list of sections of the description.
        @param Repetitions simple repetition of sections, e.g. { section[0], ..., sectionN[0] }, { section[0], ..., sectionN[1] }, ... .
        @param Distance traverse over the sections using specified distance. Note to select a wide range of sections because this technique will probably repeat sections within the same trip.
    */
    public enum GenerationLimit{ Repetitions, Distance };

    /** Reference to one section. This reference is optional unless SectionsRange is not assigned. */
    public GSection Section = null;
    
    /** Optional range of sections. If assigned, it overdrives Section. */
    public GElementsRange SectionsRange = null;

    /** Random flag enables pulling of the next section in a random order. By default random is disabled. */
    public bool Random = false;
    
    /** Sections to generate. It defines how many sections to pull out before the description loops the list. */
    public int Repeat = 1;
    
    /** Available generation methods for this section description. */
    public GenerationLimit GenLimit = GenerationLimit.Repetitions;
    
    /** Defines an empty distance between this sections description and the next one.
        Distance the sections description will generate.
        Distance between last section of this Sections Description and first section of the next Sections Description
     */
    public float Distance = 200.0f;

    /** Current index of pulled sections. */
    private int CurrentSection = 0;
    
    /// <summary>
    /// Score gained since the first distance-mode pull. It is compared against Distance.
    /// </summary>
    private float DistanceCovered = 0;
    /// <summary>
    /// A value of 0 means the score has not been captured yet.
    /// </summary>
    private float DistanceOffset = 0;
    /// <summary>
    /// Drawn at reset in random mode, so firstSection() and the first pull return the same section.
    /// </summary>
    private int FirstSectionIndex = 0;

    /** Pulls the next section from the description. Depending on the generational limit criteria, the method can return NULL. */
    public GSection getNextSection(){
        // The default branch is only reached for values outside the enum.
        switch(this.GenLimit){
            case GenerationLimit.Repetitions: return this.getNextSectionRepetitions();
            case GenerationLimit.Distance: return this.getNextSectionDistance();
            default: return this.getNextSectionRepetitions();
        }
    }

    /** The first section of the list. @see firstSection */
	public GSection firstSection(){
        // When both Section and SectionsRange are assigned, Section is used. The same order holds
        // in length() and getCurrentSection().
        if(this.Section) return this.Section;
        return this.SectionsRange.getElement<GSection>(this.FirstSectionIndex);
    }

    /** Reset the state of this section description. It should be called before a new sequence triggers. */
    public void reset(){
        this.CurrentSection = 0;
        this.DistanceCovered = 0;
        this.DistanceOffset = 0;
        if(this.Section) this.Section.reset();
        if(this.SectionsRange){
            for(int i=0; i<this.SectionsRange.length(); i++)
                this.SectionsRange.getElement<GSection>(i).reset();
            // Redrawn on every reset, so a random sequence may open with a different section each
            // time.
            if(this.Random)
                this.FirstSectionIndex = UnityEngine.Random.Range(0, this.SectionsRange.length());
            else
                this.FirstSectionIndex = 0;
        }
    }

    /** The length of the description. How many elements to generate when repetition method gets selected.
        @see GenerationLimit */
    public int length(){
        // A single Section gives Repeat. A random range gives Repeat draws. An ordered range gives
        // count * Repeat, so 3 sections with Repeat 2 give 6. With neither assigned the result is
        // 0, and repetition mode returns null straight away.
        if(this.Section) return this.Repeat;
        if(this.SectionsRange){
            if(this.Random) return this.Repeat;
            return this.SectionsRange.length()*this.Repeat;
        } 
        return 0;
    }

    /*Private sections*/
    private GSection getNextSectionRepetitions(){
        // Null tells the caller this description is used up.
        if(this.CurrentSection < this.length()){
            GSection result = this.getCurrentSection();
            this.CurrentSection++;
            return result;
        } 
        return null;
    }

    private GSection getNextSectionDistance(){
        // The offset is captured from the first pull. A score of exactly 0 leaves it at 0, so it
        // is captured again on the next pull.
        if(this.DistanceOffset == 0)
			this.DistanceOffset = App.score();
	
        // This reduces to DistanceCovered = score - offset. An offset of 120 and a score of 250
        // give 130.
        this.DistanceCovered += (App.score() - this.DistanceOffset) - this.DistanceCovered;
	
        if(this.DistanceCovered < this.Distance){

            GSection result = this.getCurrentSection();

            // In random mode the counter only needs to move past 0, so later pulls are weighted
            // draws. In ordered mode it wraps so the list loops until the distance is covered.
            if(this.Random){
                this.CurrentSection++;
            }else{
                this.CurrentSection++;
                if(this.CurrentSection >= this.length()) this.CurrentSection = 0;
            }

            return result;
        } 
        return null;
    }

    private GSection getCurrentSection(){
        GSection result = null;
        if(this.Section != null){
            result = this.Section;
        }else if(this.SectionsRange != null){
            if(this.Random){
                if(this.CurrentSection == 0){
                    result = this.SectionsRange.getElement<GSection>(this.FirstSectionIndex);
                }else{
                    // Later draws are weighted by the generator Mode and may repeat the first
                    // section.
                    result = this.SectionsRange.getRandomElement<GSection>(SGame.go.world.Generator.Mode);
                }
            }else{
                // The modulo cycles through the list on each repeat. With 3 sections and Repeat 2,
                // indices 0 to 5 map to 0, 1, 2, 0, 1, 2.
                result = this.SectionsRange.getElement<GSection>(this.CurrentSection % this.SectionsRange.length());
            }
        }else{
            Debug.LogWarning("Section description has no sections specified.");
        }
        return result;
    }
}

/** @brief A GCell hold a definition of a cell that can contain obstacles or bonuses. It specifies whather to generate a cell, magnitude of contraction,
           lifetime, radius and rotation. The contraction factor defines power and speed of consumption. The lifetime defines the life time of the
           cell before it gets removed from the board. The magnitude of contraction refers to the actual size of the cell provided distribution.
           The radius and rotation refer to the position of the cell contents inside the cell. A cell could call an external generator. In that case,
           much more complex structures can be produced. The generator is defined in the Context class. @see GContext @see GElementsRange */
[System.Serializable]
public class GCell : axMono{
    /** A cell might contain specific cell element or if the cell element is unassigned, it will use the Range to generate a random cell element
        providing the rate. @see GElementsRange @see ContractionRate */
    public CellElement          Cell = null;
	
    /** The ranges of poosible cell elements to generate from and the distribution of elements used when ranged defines a distribution.
        If the Cell is unspecified, the element range gets polled on the cell request. I.e. when a cell is spawning. */
    public GElementsRange       CellRange = null;

	/** Whather to generate a cell. */
    public bool			           GenerateCell = true;

	/** The consumption rate of the cell. */
    public float                ContractionRate = 1.0f;
	
	/** The lifetime of the cell */
    public RandomFloat          Lifetime = new RandomFloat(10.0f, 10.0f);
	
	/** The distribution of cell radius. The radius is used to calculated the actual size percentage from the cell size. */
    public PDistributionRangeFloat  CellExpandRadius = new PDistributionRangeFloat(1.0f, 1.0f, 1.0f, 1.0f);
	
	/** The distribution of rotation. Used to calculate the distance of contents from the center of the cell. */
    public RandomInt            CellRotation = new RandomInt(0, 0);
	
	/** Cell rotation is actually a multiplication factor that specified. This value is used as multiplaction factor Range[0, 360]. */
    public int                  CellRotationMul = 1;

	/** Csalled when a cell gets spawned. Calculates contents of the cell. If the cell contents can be set to null (when element draw failed and the Bonus contents unspecified),
		    the cell won't generate anything. When attempt to query an element but the context does not provide specified element, debug warning is displayed.
		    @see GContext */
    public void instantiate(SequenceActivator activator, GSection section, float x, float y){
		// The sequence's own context takes priority, then the track context. If both are missing,
		// cells still draw from their own range with a rate of 1.0.
		GContext context = activator.sequence().Context;
		if( !context ){
			// Try track context by default
			context = SGame.go.world.Generator.Track.Context;
		}
	
		if( !context ){
			Debug.LogWarning("No generator context specified for the Track.");
		}

        // One cell spacing. The radius is this times CellExpandRadius, so GridSize 10 with a
        // factor of 0.5 gives 10. The rotation is CellRotation times CellRotationMul, so 2 and 60
        // give 120.
        float gsize = section.GridSize * 2.0f;
        if(this.GenerateCell){
            this.instantiateElement(
                this.Cell, this.CellRange,
                context ? context.Cells : null,
                context ? context.CellRate.get() : 1.0f,
                activator, section, x, y,
                (this.CellRotation.Val*this.CellRotationMul),
                gsize*this.CellExpandRadius.get()
            );
        }
    }

    private void instantiateElement(CellElement element, GElementsRange cellElementsRange, GElementsRange contextElementsRange, float contextRate,
                                    SequenceActivator activator, GSection section, float x, float y, float rz, float radius)
    {
        // A fixed Cell always spawns. The rate roll applies only to elements drawn from a range.
        if(element) {
            element.instantiate(activator, section, this.ContractionRate, this.Lifetime.Val, x, y, rz, radius);
        } else if( com.rand.prob(contextRate) ) {
            // Draw an item
			GElementsRange elements = cellElementsRange;
			
			// If there no cell elements specified use the context default
			if(!elements){
				// The cell's own range takes priority over the context range.
				elements = contextElementsRange;
			}

            if( elements ){
				GameObject element_go = elements.getRandomElement(SGame.go.world.Generator.Mode);
				CellElement e = element_go.GetComponent<CellElement>();
				if(e){
					e.instantiate(activator, section, this.ContractionRate, this.Lifetime.Val, x, y, rz, radius);
				}else{
					Debug.LogWarning("Prefab '"+ element_go.name +"' does not contain 'CellElement' component. Skipping element instantiation.");
				}
            }else{
				Debug.LogWarning("Generator context for cell '" + this.gameObject.name+"' is unspecified.");
			}
        }
    }
}

/** The spatial description of a section. Contains a sequence of row describers. */
public class GSectionPattern : axMono{
    /// <summary>
    /// One row of a section. Shift is in the steps used by shift2Position.
    /// </summary>
    [Serializable]
    public class GRow{
        public int           Shift = 0;
        public GRowPattern   Pattern;
    }
    /** The listt of all rows that should be rendered. @see GRowPattern */
    public GRow[] Rows = null;
    
    /** Retruns the length of the array. */
    public int length(){
        return this.Rows.Length;
    }
    
    /** Retrieves the pattern of the initial row. */
    public GRowPattern firstRowPattern(){
        // Requires at least one row.
        return this.Rows[0].Pattern;
    }
    
    /** Retrieves the pattern of the last row. */
    public GRowPattern lastRowPattern(){
        return this.Rows[this.Rows.Length-1].Pattern;
    }
}

/** An array of cells that describes the appearance of a cell in a row. @see GCell */
public class GRowPattern : axMono{
    /** Cells of an array that should be rendered. */
    public GCell[] Cells = null;
    
    /** Size of the list. */
    public int size(){
        return this.Cells.Length;
    }
}
