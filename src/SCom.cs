/*
 * App-wide startup on a scene component. Awake stores the instance and fetches the SComGo,
 * SComAudio and Ads references. The first Start then runs initializeApp once, which loads
 * settings, counts the run, handles the first-run and new-version cases and starts the store.
 * SGame polls appInitialized() and waits for it before doing its own setup.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class SCom : axMono
{
    public SCom()
    {
    }

    public static SComGo go = null;
    public static SComAudio aud;
    public static Ads ads;

    private static SCom Inst;
    private static bool AppInitialized = false;

    // System.
    private static void initializeApp()
    {
        // initializeSystem uses aud and ads, which Awake's initializeAccessObjects has already
        // set.
        initializeSystem();
        App.initializePaths();
        
        if (!App.loadSettings())
        {
            Debug.LogWarning("Failed to load settings. Using default.");
        }
        // The run is registered and saved before it is checked, so the first launch reads 1, hence
        // the <= 1 test.
        App.registerRun();
        App.saveSettings();
                
        if (App.run() <= 1)
        {
            firstRun();
        }
        else
        {
            Debug.Log("App Run: " + App.run());
        }
        if (App.newVersionRun())
        {
            newVersion();
        }
        // The store starts last, after settings are loaded, because its callbacks save settings.
        IAPStore.initialize();
        Debug.Log("SCom: App initialized.");
    }
    private static void initializeSystem()
    {
        // Seed.
        com.rand.reseed();

        // Invariant information.
        Debug.Log("App Version: " + Application.version + 
                " Device ID: " + SystemInfo.deviceUniqueIdentifier +
                " Random seed: " + UnityEngine.Random.seed);

        Debug.Log("Display dimensions " + Screen.width + " x " + Screen.height + ". PPCM " + axUIManager.ppcm());
                
        Application.targetFrameRate = 60;
        Shader.WarmupAllShaders();

        aud.initialize();
        ads.initialize();
        droid.gp.reconnect();
	}
    private static void initializeAccessObjects()
    {
        go = Inst.GetComponent<SComGo>();
        aud = Inst.GetComponent<SComAudio>();
        // ads is read from the SComGo component, so go must be assigned first.
        ads = go.Ads;
    }
    // App.
    private static void firstRun()
    {
        Debug.LogWarning("App Run: " + App.run() + " (first time)");
        SGame.go.inventory.BonusIndex.reset();
    }
    private static void newVersion()
    {
        Debug.LogWarning(Application.version + " (new version)");
    }
    // Access.
    public static bool appInitialized()
    {
        return AppInitialized;
    }
    // Implementation.
    // Monocallbacks.
	private void Awake()
	{
                Inst = this;
                initializeAccessObjects();
	}
	private void Start()
	{
                // AppInitialized is static, so a later SCom instance skips setup, although its
                // Awake still replaces Inst and the static references.
                if (!AppInitialized)
                {
                        initializeApp();
                        AppInitialized = true;
                }
	}
}
