using Bentley.PrintPreparation;

internal partial class Module1
    {
    // Clear the name held by the cad settings.
    internal static unsafe void ClearCadSettingsName(CadSettings* e)
        {
        // Only the name is cleared; the other settings fields keep their values.
        ClearNativeWString((std.NativeWString*) &e->Name);
        }

    // Clear the name held by the tile setting.
    internal static unsafe void ClearTileSettingName(TileSetting* e)
        {
        ClearNativeWString((std.NativeWString*) &e->Name);
        }
    }
