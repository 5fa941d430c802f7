using UnityEngine;
using System;
using System.Xml.Serialization;

/// <summary>
/// XML save layout; field names become element names, so renaming one drops its saved value on the
/// next load.
/// </summary>
[XmlRoot("Settings")]
public class XSettings
{
	// Overhead
	public	string   	 Warning  			   = "WARNING! Tampering with the data will result in loss of items and preferences!";
	public int       	 SettingsVersionCode   = 1;
	public string    	 LastPlayedVersion 	   = string.Empty;
	public DateTime  	 LastPlayedTime		   = new DateTime();
	
	// Member data that will be saved in file
	public int			 AppRun			  	   = 0;
	public int		 	 HxAmount			   = 0;
	public bool		 	 TutorialPlayed	  	   = false;
	public int			 LastPlayedWave	  	   = 0;
	public int			 LastUsedBonus	  	   = 0;
	public bool			 InventoryBonusDialogUsed = false;
	public int			 FlightNumber		   = 0;
	public float		 HiScore			   = 0.0f;
	public int			 ContinuesLeft		   = 0;
		
	// Audio
	public bool      	MusicEnabled		   = true;
	public bool      	SoundsEnabled		   = true;
	
	// Inventory
	public InventoryWave.SaveData[]  WavesData 		= null;
	public InventoryBonus.SaveData[] BonusesData 	= null;
	
	// Statistics
	public bool[]		ExploredSequences	 = new bool[64];       // 64 should be enough for anyone. One bool requires one byte so, beware of wasting memory.
}
