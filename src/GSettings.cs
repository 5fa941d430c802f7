/*
 * Tuning values set in the Inspector for gameplay, the startup zoom, the wave start offset, wave
 * speed, the magnet bonus and sound buffering. They are held on a scene component, so each scene
 * instance can carry its own numbers.
 */
using UnityEngine;

public class GSettings : axMono
{
	// Inspector
	//
	[Header("Gameplay")]
	public int	ContinuesPerFlight 			= 5;
	public float MinimumDistanceToContinue 	= 100.0f;
	public float MinmumHiscorePartToContinue = 0.75f;

	[Header("States")]
	public float StartupZoom      = 3.0f;
	
	[Header("Spark")]
	public float WaveStartOffset   	  = 40.0f;
	
	[Header("Bonuses")]
	public float WaveSpeedIncrement   = 0.2f;
	public float WaveSpeedMin		  = 0.4f;
	public float WaveSpeedMax		  = 4.0f;
	public float WaveSpeedSlideDuration = 0.5f;
	
	[Space(10)]
	public float MagnetDuration 	  = 10.0f;
	public float MagnetRadius 		  = 20.0f;
	public float MagnetPower 		  = 20.0f;
	
	[Header("Sound")]
	public int   ANABufferSize  	  = 8;
	public string ANASoundsSubfolder  = "ANA";
}
