/*
 * Looks up printer configuration schema text in an embedded resource set, using one
 * ResourceManager that is created on first use and then shared.
 */
using System.Resources;

internal sealed partial class PrnCfgSchemaRsc
    {
    #region PrnCfgSchemaRsc Methods

    public static string GetLocalizedString(string key)
        {
        // The one-argument form always asks for the placeholder, so it never returns null for a
        // non-null key.
        return GetLocalizedString(key, true);
        }

    /// <summary>
    /// The printer configuration schema's text for the key; a missing key gives "XX-key-XX" when
    /// useDefaultIfNotFound is set, else null.
    /// </summary>
    public static string GetLocalizedString(string key, bool useDefaultIfNotFound)
        {
        // A null key returns null before any resource lookup, even when a default is requested.
        if (key == null)
            return null;

        string value = null;
        try
            {
            // The manager is created on the first lookup and reused by every later call.
            if (s_resourceManager == null)
                s_resourceManager = new ResourceManager("Bentley.MicroStation.Print.PrinterConfigurationText", typeof(PrnCfgSchemaRsc).Assembly);
            value = s_resourceManager.GetString(key);
            }
        catch (MissingManifestResourceException)
            {
            // A missing resource set is treated like a missing key, so the placeholder rule below
            // still applies.
            value = null;
            }

        if (value == null && useDefaultIfNotFound)
            value = string.Format("XX-{0}-XX", key);
        return value;
        }

    #endregion PrnCfgSchemaRsc Methods

    #region PrnCfgSchemaRsc Members

    /// <summary>
    /// Stays null until the first lookup with a non-null key.
    /// </summary>
    private static ResourceManager s_resourceManager;

    #endregion PrnCfgSchemaRsc Members
    }   // class PrnCfgSchemaRsc
