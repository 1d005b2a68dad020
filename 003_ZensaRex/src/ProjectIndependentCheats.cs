/*
 * Console commands, exposed through the CommandHandler attribute, that print the device identifier
 * or screen DPI, or store a DPI override and rebuild the console styles.
 */
using UnityEngine;

public static class ProjectIndependentCheats
{
    [CommandHandler(Name = "DeviceID", Description = "Outputs the device's ID")]
    private static void DeviceID()
    {
        Debug.Log("Device ID: " + SystemInfo.deviceUniqueIdentifier);
    }

    [CommandHandler(Name = "ScreenDPI", Description = "Screen DPI")]
    private static void ScreenDPI()
    {
        Debug.Log("Screen DPI: " + Screen.dpi);
    }

    [CommandHandler(Name = "SetScreenDPI", Description = "SetvScreen DPI")]
    private static void SetScreenDPI(int dpi)
    {
        // Out-of-range values are clamped before saving, e.g. 100 is stored as 180 and 900 as 600.
        dpi = Mathf.Clamp(dpi, 180, 600);
        PlayerPrefs.SetInt("ScreenDPI", dpi);
        DebugConsoleGUIStyles.SetUpStyles(true);
    }
}
