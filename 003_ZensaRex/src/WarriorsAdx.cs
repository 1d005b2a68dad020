using UnityEngine;

/// <summary>
/// Attaching it adds no behaviour; its static helper sends AdX events.
/// </summary>
public class WarriorsAdx : MonoBehaviour
{
    public static void SendAdXEvent(string eventName, string price, string currencyCode)
    {
        AdXTracking.SendAdXEvent(eventName, price, currencyCode);
    }
}
