using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Static holder of the persisted player settings and the current flight score.
/// </summary>
public class App
{
	// Consts
	private	const float ScreenDistanceMultiplier    = 0.05f;
	
	// Data 
	public static readonly  string	SettingsFileName  = "set1";
	public static readonly  string	ChecksumFileName  = "csa1";
	/// <summary>
	/// Saved data lives in a subfolder with this name, so a new folder name leaves older save data
	/// unread.
	/// </summary>
	private static readonly string	SettingsFolder	  = "1";               // += new folder name for every new saved game data format			
	private static          string	DataFolder 		  = string.Empty;
	private static XSettings 		Settings 		  = new XSettings();	// Serializable member of the class!! (XmlRoot("Settings"))	
	
	// State
	private static bool   NewVersionRun 		  = false;
	private static float  Score 				  = 0.0f;			        // Scores integrated over pre-defined time intervals!
	private static bool   RecordScoreSet		  = false;
	
	// Methods
	/// <summary>
	/// To be called in main menu only
	/// </summary>
	public static void registerRun()
	{
		Settings.AppRun ++;
		// Compares against the version stored on the last save, so it must run after loadSettings.
		NewVersionRun  = UnityEngine.Application.version != Settings.LastPlayedVersion;
	}
	
	/// <summary>
	/// Returns total app run count
	/// </summary>
	public static int run()
	{
		return Settings.AppRun;
	}
	
	/// <summary>
	/// True after registerRun() if version changes
	/// </summary>
	public static bool newVersionRun()
	{
		return NewVersionRun;
	}
	
	public static DateTime lastPlayedTime()
	{
		return Settings.LastPlayedTime;
	}
	
	public static void setLastPlayedTimeNow()
	{
		Settings.LastPlayedTime = DateTime.Now;
	}

	public static int continuesLeft()
	{
		return Settings.ContinuesLeft;
	}
	
	public static void setContinuesLeft(int amount)
	{
		Settings.ContinuesLeft = amount;
	}
	
	public static void resetContinues()
	{
		setContinuesLeft(SGame.set.ContinuesPerFlight);
	}

	public static void enableMusic(bool doEnable)
	{
		SCom.go.aud.Track.mute(!doEnable);
	}
	
	public static bool musicEnabled()
	{
		return !SCom.go.aud.Track.muted();
	}

	public static void enableSounds(bool doEnable)
	{
		SCom.go.aud.Default.mute(!doEnable);
	}
	
	public static bool soundsEnabled()
	{
		return !SCom.go.aud.Default.muted();
	}
	
	public static bool fullVersion()
	{
		return SGame.go.bonus.FullVersion.purchased();
	}

	public static void resetScore()
	{
		setScore(0.0f);
		RecordScoreSet = false;
	}
	
	public static void setScore(float val)
	{
		Score = val;
		
		// A record only counts once at least one flight has been registered.
		if (Score > Settings.HiScore && flightNumber() != 0)
			RecordScoreSet = true;
	}
	
	public static float score()
	{
		return Score;
	}
	
	public static float hiScore()
	{
		return Settings.HiScore;
	}

	public static void fixHiScore()
	{
		if (Score > Settings.HiScore)
			Settings.HiScore = Score;
	}
	
	public static bool recordScoreSet()
	{
		return RecordScoreSet;
	}

	public static float screenScore()
	{
		return Score * ScreenDistanceMultiplier;
	}
	
	public static float screenHiScore()
	{
		return Settings.HiScore * ScreenDistanceMultiplier;
	}
	
	public static int screenHiScoreDecimalPart()
	{
		// Hundredths of the displayed value, floored: a screen score of 12.347 gives 34.
		return (int)Mathf.Floor((screenHiScore() - Mathf.Floor(screenHiScore())) * 100);
	}
	
	public static int screenScoreDecimalPart()
	{
		return (int)Mathf.Floor((screenScore() - Mathf.Floor(screenScore())) * 100);
	}
	
	public static void submitScore()
	{
		droid.gp.submitScore();
	}
	
	public static int flightNumber()
	{
		return Settings.FlightNumber;
	}
	
	public static void addFlight()
	{
		Settings.FlightNumber ++;
	}
	
	public static bool tutorialPlayed()
	{
		return Settings.TutorialPlayed;
	}
	
	public static void setTutorialPlayed(bool set)
	{
		Settings.TutorialPlayed = set;
	}
	
	public static void markSequenceExplored(int sequenceId)
	{
		// Ids past the array length are ignored with a warning, while sequenceExplored does no
		// such check.
		if (sequenceId < Settings.ExploredSequences.Length)
			Settings.ExploredSequences[sequenceId] = true;
		else
			Debug.LogWarning("Sequence Id (" + sequenceId + ") exceeds explored sequences data array length (" + Settings.ExploredSequences.Length + "). Cannot mark as explored.");
	}
	
	public static bool sequenceExplored(int sequenceId)
	{
		return Settings.ExploredSequences[sequenceId];
	}

	public static int hxAmount()
	{
		return Settings.HxAmount;
	}
		
	public static void addHx(int amount)
	{
		setHxAmount(hxAmount() + amount);
	}

	/// <summary>
	/// Does not save the changed amount value.
	/// </summary>
	public static void setHxAmount(int amount)
	{
		// Negative totals are clamped to 0.
		if (amount >= 0)
			Settings.HxAmount = amount;
		else
		{
			Debug.LogWarning("setHxAmount() Improbable amount of Hx: " + amount + ". Amount reset to 0.");
			Settings.HxAmount = 0;
		}
	}
	
	public static void setLastPlayedWave(int index)
	{
		Settings.LastPlayedWave = index;
	}
	
	public static int lastPlayedWave()
	{
		return Settings.LastPlayedWave;
	}
	
	public static void setLastUsedBonus(int index)
	{
		Settings.LastUsedBonus = index;
	}
	
	public static int lastUsedBonus()
	{
		return Settings.LastUsedBonus;
	}

	public static bool inventoryBonusDialogUsed()
	{
		return Settings.InventoryBonusDialogUsed;
	}
	
	public static void setInventoryBonusDialogUsed(bool doSet)
	{
		Settings.InventoryBonusDialogUsed = doSet;
	}

	public static void initializePaths()
	{
		DataFolder = UnityEngine.Application.persistentDataPath; 
		Debug.Log("DataFolder: " + DataFolder);
	}
	
	/// <summary>
	/// Generates a file name with full path.
	/// </summary>
	/// <param name="shortName">Short name of the file end with ext, for example "myfile.dat"</param>
	public static string dataFileName(string shortName)
	{
		return (DataFolder + "/" + shortName);
	}
	
	public static bool internetPresent()
	{
		return UnityEngine.Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>
	/// Serializes the data in Settings member and safe it to a file.
	/// </summary>
	public static void saveSettings()
	{
		// Inventory and audio state are copied into Settings first, so the file always reflects
		// the live game.
		generateSettingsData();																	// Update data before saving 

		XmlSerializer serializer = new XmlSerializer(typeof(XSettings));						// Serialize the data in member 'Settings' of this class to a Xml structure		
		StringWriter  textWriter = new StringWriter();
		serializer.Serialize(textWriter, Settings);
		string sett = textWriter.ToString();
		
		// The checksum is taken from the plain XML, before Base64 encoding, and loading must
		// verify it the same way.
		uint    checksum  	 = generateComplexChecksumAlgorithm(sett);					// Check sum from the non-encoded string
		string  encryptedXml = com.crypto.encodeStringBase64(sett);						// Encode the file-contents string with Base64
		
		// Save files
		string saveDataFolder  = DataFolder      + "/" + SettingsFolder;				// create folder if it does not exists
		if (!Directory.Exists(saveDataFolder))
			Directory.CreateDirectory(saveDataFolder);
		
		string saveDataFileName     = DataFolder + "/" + SettingsFolder + "/" + SettingsFileName;     // Textual data as one string
		string saveChecksumFileName = DataFolder + "/" + SettingsFolder + "/" + ChecksumFileName;     // Checksum value, one 32 bit word
		
		// The data file is written before the checksum file; a failure between them leaves a pair
		// that fails verification on load.
		File.WriteAllText(saveDataFileName, encryptedXml);
		writeChecksumToAFile(checksum, saveChecksumFileName);
		
		Debug.Log("*** App data saved ***");
	}

	/// <summary>
	/// Loads data returns true on success.
	/// Only updates the local copy on success! If failed, the data in the member 'Settings' is not changed.
	/// </summary>
	public static bool loadSettings()
	{
		string saveDataFileName     = DataFolder + "/" + SettingsFolder + "/" + SettingsFileName;         // Save file names
		string saveChecksumFileName = DataFolder + "/" + SettingsFolder + "/" + ChecksumFileName;
		
		string  encryptedXml = string.Empty;															// Read encoded data from file	
		try 
		{
			encryptedXml = File.ReadAllText(saveDataFileName);									
		}                                  
		catch (Exception) 
		{
			Debug.LogWarning("Failed to load settings file (" + saveDataFileName + ")");
			return false;			
		}
		
		string  realXml  = string.Empty;																// Calculate checksum from the read data string
		uint    realSum  = 0;
		try
		{
			realXml = com.crypto.decodeStringBase64(encryptedXml);	
			realSum = generateComplexChecksumAlgorithm(realXml);
		}
		catch (Exception)
		{
			Debug.LogWarning("Failed to load settings file (" + saveDataFileName + ")");
			return false;	
		}
		
		uint   readSum = loadChecksumFromAFile(saveChecksumFileName);							// Read checksum value from file
		
		// A missing or unreadable checksum file reads as 0, which rejects the save unless the
		// computed sum is also 0.
		if (realSum != readSum)																			// Check match checksum 
		{
			Debug.LogWarning("Checksum error: read " + readSum + " should be " + realSum);
			return false;																				// Bail out if mismatch
		}		                                                                                                                                     
		                                                                                                                          
		XmlSerializer deserializer = new XmlSerializer(typeof(XSettings));								// Deserialize (read) data from file. The data is structured in XSettings
		TextReader    textReader   = new StringReader(realXml);
		try
		{	                                                                                                                             
			// Settings is replaced only after the checksum matches, so failed loads keep the
			// previous values.
			Settings = (XSettings)deserializer.Deserialize(textReader);								
		}
		finally
		{
			textReader.Dispose();
		}
		
		// Pushes loaded inventory and audio state into the running game; without it the loaded
		// values would sit unused.
		applySettingsData();																			// Update Settings data to applied if needed
		return true;
	}
	
//
// Checksum related
//
	private static uint	generateComplexChecksumAlgorithm(string str)
	{
		uint checksum = 0;
		checksum = com.crypto.generateAdler32Checksum(str);
		
		return checksum;
	}

	private static void	writeChecksumToAFile(uint checksum, string fileName)
	{
		using(BinaryWriter writer = new BinaryWriter(File.Open(fileName, FileMode.Create)))
		{
			writer.Write(checksum);
		}
	}

	private static uint loadChecksumFromAFile(string fileName)
	{
		uint checksum = 0;
		try
		{
			using(BinaryReader reader = new BinaryReader(File.Open(fileName, FileMode.Open)))
				checksum = reader.ReadUInt32();
		}
		catch(Exception)
		{
			return 0;
		}
		
		return checksum;
	}

	private static void generateSettingsData()
	{
		// Update gameplay state data
		//
		
		// Unlock all free items
		foreach (InventoryWave wave in SGame.go.inventory.WavesIndex.Items)
		{
			if (wave.Price <= 0)
				wave.unlock();
		}
		// Wave 0 is unlocked on every save even if it has a price.
		SGame.go.inventory.WavesIndex.item(0).unlock();				// That said, we want to unlock the first wave
		
		// Update settings data
		//

		// Version
		Settings.LastPlayedVersion = UnityEngine.Application.version;
		
		// Inventory data
		Settings.WavesData  = SGame.go.inventory.WavesIndex.getSaveData();
		Settings.BonusesData = SGame.go.inventory.BonusIndex.getSaveData();
		
		// Audio
		Settings.MusicEnabled  	 = !SCom.go.aud.Track.muted();
		Settings.SoundsEnabled	 = !SCom.go.aud.Default.muted();
	}
	
	private static void applySettingsData()
	{
		// Gameplay state data
		//
		SGame.go.inventory.WavesIndex.setSaveData(Settings.WavesData);
		SGame.go.inventory.BonusIndex.setSaveData(Settings.BonusesData);
		
		// A saved last wave that is now locked falls back to wave 0.
		if (SGame.go.inventory.WavesIndex.item(lastPlayedWave()).locked())
			setLastPlayedWave(0);                       // Player must has graduated from tutorial

		// Audio
		//
		enableMusic(Settings.MusicEnabled);
		enableSounds(Settings.SoundsEnabled);
	}
}
