using System.Resources;

internal sealed partial class PrnCfgSchemaRsc
    {
    #region PrnCfgSchemaRsc Methods

    public static string GetLocalizedString(string key)
        {
        // Calls the two-argument overload, passing true.
        return GetLocalizedString(key, true);
        }

    #endregion PrnCfgSchemaRsc Methods

    #region PrnCfgSchemaRsc Members

    private static ResourceManager s_resourceManager;

    #endregion PrnCfgSchemaRsc Members
    }   // class PrnCfgSchemaRsc
