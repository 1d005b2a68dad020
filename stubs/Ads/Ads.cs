// Stand-ins for the attribution and ad services (Adjust, AdX, Chartboost, Fyber; not their code).
// They are not rebuilt: nothing is sent anywhere, what the game tracks is written to the log, no
// attribution ever arrives and no ad offer is ever available.
using System;
using UnityEngine;

namespace com.adjust.sdk
{
    public enum AdjustEnvironment { Sandbox, Production }

    public enum AdjustLogLevel { Verbose, Debug, Info, Warn, Error, Assert, Suppress }

    public class AdjustAttribution
    {
        public string trackerName, trackerToken, network, campaign, adgroup, creative;
    }

    public class AdjustConfig
    {
        internal readonly string mAppToken;
        internal readonly AdjustEnvironment mEnvironment;

        public AdjustConfig(string appToken, AdjustEnvironment environment)
        {
            mAppToken = appToken;
            mEnvironment = environment;
        }

        public void setLogLevel(AdjustLogLevel logLevel) { }
        public void setEventBufferingEnabled(bool eventBufferingEnabled) { }
        public void setAttributionChangedDelegate(Action<AdjustAttribution> attributionChangedDelegate, string sceneObjectName = "Adjust") { }
    }

    public class AdjustEvent
    {
        internal readonly string mEventToken;
        internal string mRevenue = "";

        public AdjustEvent(string eventToken) { mEventToken = eventToken; }

        public void setRevenue(double amount, string currency) { mRevenue = " revenue " + amount + " " + currency; }
    }

    public class Adjust : MonoBehaviour
    {
        public static void start(AdjustConfig config) { Debug.Log("Adjust: started " + config.mAppToken + " (" + config.mEnvironment + ")"); }

        public static void trackEvent(AdjustEvent adjustEvent) { Debug.Log("Adjust: event " + adjustEvent.mEventToken + adjustEvent.mRevenue); }
    }
}

namespace Chartboost
{
    public static class CBBinding
    {
        public static void init(string appId, string appSignature) { }
        public static void pause(bool paused) { }
        public static void destroy() { }
    }
}

public static class AdXTracking
{
    public static void SendAdXReceipt(string price, string currencyCode, string receipt, string signature)
    {
        Debug.Log("AdX: receipt " + price + " " + currencyCode);
    }

    public static void SendAdXEvent(string eventName, string data, string currencyCode)
    {
        Debug.Log("AdX: event " + eventName + " " + data + " " + currencyCode);
    }
}

public class FyberManager : MonoBehaviour
{
    public bool OfferAvailable { get { return false; } }
}

// Namespaces that the game's files import and use nothing from.
namespace Glyph.Kochava { }
namespace GooglePlayGames.OurUtils { }
namespace Blackbird { }
namespace RemoteOperations { }
