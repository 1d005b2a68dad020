/*
 * Static helpers that send named events to the Adjust SDK, with or without revenue, and read the
 * Android advertising identifier through Google Play services. The identifier is cached in a
 * static field after the first successful lookup.
 */
using UnityEngine;
using com.adjust.sdk;

public class WarriorsAdjust : MonoBehaviour
{
    public static string _FBConnectToken = "ADJUST_FB_CONNECT_TOKEN";
    public static string _FirstTimeSaleToken = "ADJUST_FIRST_TIME_SALE_TOKEN";
    public static string _TutorialCompleteToken = "ADJUST_TUTORIAL_COMPLETE_TOKEN";
    
    public static void SendAdjustPurchaseEvent(string eventname, double value, string currency)
    {
       AdjustEvent adjustEvent = new AdjustEvent(eventname);
       // Revenue is attached as the given value in the given currency code.
       adjustEvent.setRevenue(value, currency);
       Adjust.trackEvent(adjustEvent);
    }
    
    public static void SendAdjustEvent(string eventname)
    {
       AdjustEvent adjustEvent = new AdjustEvent(eventname);
       Adjust.trackEvent(adjustEvent);
    }

    static string _IDFA;
    static bool _failedToGetIDFA;
    
    public static string GetIDFA()
    {
        if(!_failedToGetIDFA && _IDFA == null)
        {   
            try{
                AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");

                AndroidJavaClass client = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
                AndroidJavaObject adInfo = client.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", context);
                _IDFA = adInfo.Call<string>("getId");
            }
            catch(System.Exception){
                _failedToGetIDFA = true;
                _IDFA = string.Empty;
            }
        }
            
        // If getId returns null, nothing is cached and the next call tries again.
        return _IDFA;
    }
}
