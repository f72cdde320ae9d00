/*
 * Central access point for connection helpers. It remembers which connection type was last used,
 * keeps that choice in application settings, and hands out the matching helper. Callers ask
 * GetConnectionHelper for a helper: Ethernet returns one shared instance, and every other type
 * gets a new serial helper built around the token source passed in that call.
 */
using AppUtility;
using InterLayer;
using ResourceDealer.Properties;
using System.Threading;

namespace Manager.Main.Communication
{
  public static class CommunicationHelper
  {
    public static IConnectionHelper EthernetHelper { get; set; } = new EthernetHelper();

    /// <summary>
    /// Stays null until first read, so the settings text is parsed lazily and only once.
    /// </summary>
    private static ConnectionType? lastConnection = null;

    private static ConnectionType GetLastConnectionType()
    {
      // SerialAdvanced maps to itself; unrecognized or missing text falls back to Serial.
      switch (AppUtility.ApplicationSettings.ApplicationSettingsPOCO.LastUsedConnection)
      {
        case "Ethernet":
          return ConnectionType.Ethernet;
        case "SerialAdvanced":
          return ConnectionType.SerialAdvanced;
        default:
          return ConnectionType.Serial;
      }
    }

    public static ConnectionType LastConnection
    {
      get
      {
        if (!lastConnection.HasValue)
          lastConnection = GetLastConnectionType();
        return lastConnection.Value;
      }
      set
      {
        lastConnection = value;
        // Stored as the enum name, which matches the strings GetLastConnectionType parses;
        // SaveSettings serializes it.
        AppUtility.ApplicationSettings.ApplicationSettingsPOCO.LastUsedConnection = value.ToString();
      }
    }

    private static CancellationTokenSource cts;

    public static IConnectionHelper SerialHelper 
    {
      get
      {
        return new SerialHelper(cts);
      }
    }

    public static IConnectionHelper GetConnectionHelper(CancellationTokenSource cancelTokenSource = null)
    {
      // Overwrites the shared token source on every call, even with null, before any serial helper
      // is built from it; SerialAdvanced also gets a serial helper.
      cts = cancelTokenSource;
      if (LastConnection == ConnectionType.Ethernet) return EthernetHelper;
      else return SerialHelper;
    }

    public static void SaveSettings()
    {
      AppUtility.ApplicationSettings.Serialize();
    }


  }
}
