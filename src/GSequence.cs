using System;
using UnityEngine;

/// <summary>
/// A sequence pulls its section descriptions in order. When it starts, it also applies its camera,
/// colour and wave-speed settings.
/// </summary>
public class GSequence : axMono{
    /** "Sequence type is attached to the sequence in Unity XML" */
    public enum TrackType{  None,
                            Default,
                            Demo };
    
    /** Overrides captured headcolors. */
    public enum ColorOverride{  None,
                                Override };
    
    /** Overrides captured wave speed. */
    public enum WaveSpeedOverride{  None,
                                    Override };

    /** How its defined @see TrackType */
    public TrackType Type = TrackType.None;
    
    /** Sequence visual marker. Shows when activator is started in the track. */
    public Proto Marker = null;
    
    /** Sequence generation context, i.e. cell range, bonus range and obstacle range. May be NULL if generator is NOT spawning. Also howercer is spawning it might be also NULL and Track Context is used. */
    public GContext Context;
    
    /** Camera control */
    public XCameraCommand CameraCommand;
    
    /** Describes behaviour and structure of the track. The structure is described using sections. */
    public GSectionDescription[] Sections;
    
    /** Determines if sequence is used by the track. */
    public bool ActiveInTrack = true;
    
    /** Help text for keyboard control. */
    public string Title = "...";
    
    public WaveSpeedOverride    SpeedOverride = WaveSpeedOverride.Override;
    public float                WaveSpeed = 1.0f;
    public float                WaveSpeedChangeDuration = 0.20f;
    
    public ColorOverride        EnvironmentColorOverride = ColorOverride.Override;
    public float                ColorChangeDuration = 1.0f;
    public Color                BgColor = Color.black;
    public Color                SkyColor = Color.white;
    public Color                StarsColor = Color.grey;
    public Color                WorldColor = Color.white;
    public float                WorldIntensity = 1.0f;
    public Color                ObstacleColor = Color.black;
    public float                ObstacleIntensity = 1.0f;
    public Color                ObstacleKeyColor0 = Color.red;
    public Color                SequenceMarkerColor = Color.yellow;
 
    /** Sequence ID is an index in the Track that specifies which sequnce it is (@see GTrack).
       This variable is initilized when the sequence is being added to the track (@see addSequence) */
    private int SequenceId = 0;

    /** Determines which section description is following. */
    private int CurrentSectionDescription = 0;
    
    /** Reset sequence state. It should be called before the sequence starts. If you just loading track at the beginning of the level, there is no need to reset it. */
    public void reset(){
        // Resets every description too, so random first sections are redrawn.
        foreach(GSectionDescription e in this.Sections)
            e.reset();
        this.CurrentSectionDescription = 0;
    }
    
    /** Sequence length. Length of all section descriptions. */
    public int length(){
        // Distance-mode descriptions still add their repetition length here.
        int result = 0;
        for(int i=0; i < this.Sections.Length; i++)
            result += this.Sections[i].length();
        return result;
    }

    /** When starting sequence (to generate new sequences), this method should be called. Attaches sequence markers, preconfigures wave and environment color. */
    public void processActivation(){
        // The camera, colours and wave are set before the marker switches and the last played id
        // is recorded.
        this.processCameraCommands();
        this.processColorCommands();
        this.processWaveCommands();

		// add sequence marker
		SGame.go.waveUI.SequenceIndicator.switchTo(Marker);

		SGame.setLastSequenceIdPlayed(this.id());
    }

    /** Pulls next section description from the sequence. */
    public GSectionDescription getNextSectionDescription(){
        // Returns null after the last description. Only reset() rewinds the sequence.
        if(this.CurrentSectionDescription < this.Sections.Length){
            GSectionDescription result = this.Sections[this.CurrentSectionDescription];
            this.CurrentSectionDescription++;
            return result;
        }        
        return null;
    }
    
    /** Set ID of the sequence. Should be called when adding to the track. */
    public void setId(int id){
        // SequenceId stays 0 until this is called.
        this.SequenceId = id;
    }
    
    /** Retrieves an ID of the sequence. */
    public int id(){
        return this.SequenceId;
    }

    /*Helpers*/
    void processCameraCommands(){
        // CameraCommand must be assigned. Actions not listed here leave the camera transform
        // untouched.
        switch(this.CameraCommand.CameraAction){
            case XCameraCommand.Action.Reset:
                SGame.go.cam.World.resetTransform();
                break;
            case XCameraCommand.Action.Zoom:
                SGame.go.cam.World.zoom(this.CameraCommand.Zoom, this.CameraCommand.ZoomDuration);
                break;
            case XCameraCommand.Action.Roll:
                SGame.go.cam.World.roll(this.CameraCommand.Roll, this.CameraCommand.RollDuration);
                break;
            case XCameraCommand.Action.ZoomRoll:
                SGame.go.cam.World.zoom(this.CameraCommand.Zoom, this.CameraCommand.ZoomDuration);
                SGame.go.cam.World.roll(this.CameraCommand.Roll, this.CameraCommand.RollDuration);
                break;
        }
        // The idle mode is applied whatever the action.
        SGame.go.cam.World.setMode(this.CameraCommand.IdleMode);
        if(this.CameraCommand.IdleMode == XCamera.Mode.RockNRoll) {
            // Assigned even when null; only the warning marks it.
            SGame.go.cam.World.RockNRoll = this.CameraCommand.RockNRoll;
            if(! this.CameraCommand.RockNRoll)
                Debug.LogWarning("Camera command IdleMode set to RockNRoll, but no RockNRoll node assigned to command.");
        }
    }

    void processColorCommands(){
        // With None, the current colours stay. Every slide uses the same ColorChangeDuration.
        if(this.EnvironmentColorOverride == ColorOverride.Override){
            SGame.go.cam.World.slideBackgroundColor(this.BgColor, this.ColorChangeDuration);
            SGame.go.cam.Starfield.slideSkyColor(this.SkyColor, this.ColorChangeDuration);
            SGame.go.lgt.World.slideColor(this.WorldColor, this.ColorChangeDuration);
            SGame.go.lgt.World.slideIntensity(this.WorldIntensity, this.ColorChangeDuration);
            SGame.go.lgt.Starfield.slideColor(this.StarsColor, this.ColorChangeDuration);
            SGame.go.lgt.Obstacles.slideColor(this.ObstacleColor, this.ColorChangeDuration);
            SGame.go.lgt.Obstacles.slideIntensity(this.ObstacleIntensity, this.ColorChangeDuration);
            SCom.go.material.ObstacleKey0.slideColor(this.ObstacleKeyColor0, this.ColorChangeDuration);
        }
    }

    void processWaveCommands(){
        // Skipped when the world has no Wave.
        if(SGame.world.el.Wave && this.SpeedOverride == WaveSpeedOverride.Override){
            SGame.world.el.Wave.slideSpeed(this.WaveSpeed, this.WaveSpeedChangeDuration);;
        }
    }
}
