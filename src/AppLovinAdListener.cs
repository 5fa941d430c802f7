/*
 * Receives AppLovin event strings as Unity messages and passes video start, video end and reward
 * results on to SCom.ads. Each string is matched by substring in if/else order, and the first
 * match wins. Load, display, click and rewarded-hidden events are accepted and do nothing.
 */
using UnityEngine;

public class AppLovinAdListener : MonoBehaviour
{
    // Catches all AppLovin events.
    void onAppLovinEventReceived(string e)
    {
        // Matching uses Contains and stops at the first match, so a new key that contains an
        // earlier key would be caught by the earlier branch.
        if (e.Contains("LOADEDINTER"))
        {
        }
        else if (e.Contains("LOADEDREWARDED"))
        {
            
        }
        else if (e.Contains("LOADINTERFAILED"))
        {
            
        }
        else if (e.Contains("LOADREWARDEDFAILED"))
        {
            
        }
        else if (e.Contains("DISPLAYEDINTER"))
        {
            
        }
        else if (e.Contains("DISPLAYEDREWARDED"))
        {
            
        }
        else if (e.Contains("CLICKED"))
        {
            
        }
        else if (e.Contains("HIDDENINTER"))
        {
            // Input is restored once the interstitial is closed.
            SCom.ads.eventVideoEnded();
        }
        else if (e.Contains("HIDDENREWARDED"))
        {
            
        }
        else if (e.Contains("VIDEOBEGAN"))
        {
            // eventVideoStarted has an empty body, so this changes nothing.
            SCom.ads.eventVideoStarted();
        }
        else if (e.Contains("VIDEOSTOPPED"))
        {
            SCom.ads.eventVideoEnded();
        }
        else if (e.Contains("REWARDAPPROVED"))
        {
            // An approved reward resets the interstitial game counter and runs the success action
            // that was stored.
            SCom.ads.eventRewardedVideoSucceeded();
        }
        else if (e.Contains("VIDEOSTOPPED") || e.Contains("REWARDREJECTED") || e.Contains("REWARDTIMEOUT") || e.Contains("REWARDINFOAPPROVED"))
        {
            // A rejected or timed-out reward, or a REWARDINFOAPPROVED event, runs the stored
            // failure action.
            SCom.ads.eventRewardedVideoFailed();
        }
    }
}
