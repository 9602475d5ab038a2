/*
 * Connects native raster-manager calls to managed Windows Forms dialogs and a shared password
 * store. Each RasterManager_ entry point forwards its pointer to a dialog helper; these return 0
 * when the user confirms with OK and 32768 otherwise, and some write the result back through the
 * pointer. A save/restore pair keeps one bit of a flags word inside the raster user-preferences
 * block in the first byte of the caller's struct, so Init must run before Restore. Login and
 * security-state calls all go through the single PasswordManager.Get() instance.
 */
using System;
using System.Windows.Forms;
using Bentley.ECObjects.UI;
using Bentley.RasterManager;
using Bentley.Ustn.Raster;

internal partial class Module1 {
    /// <summary>
    /// Byte offset from the start of the user-preferences block to the int flags word that both the
    /// Init and Restore helpers read.
    /// </summary>
    private const int UserprefsFlagsOffset = 2224;
    private const int ThreadMissingTilesBit = 9;
    /// <summary>
    /// With bit 9 the mask is 512 (0x200).
    /// </summary>
    private const int ThreadMissingTilesMask = 1 << ThreadMissingTilesBit;

    internal static unsafe AutoRestoreThreadMissingTiles* AutoRestoreThreadMissingTilesInit(AutoRestoreThreadMissingTiles* autoRestore) {
        int* flags = (int*)((byte*)mdlRasterUserprefs_get() + UserprefsFlagsOffset);
        *(sbyte*)autoRestore = (sbyte)((*flags >> ThreadMissingTilesBit) & 1);
        return autoRestore;
    }

    internal static unsafe void AutoRestoreThreadMissingTilesRestore(AutoRestoreThreadMissingTiles* autoRestore) {
        int* flags = (int*)((byte*)mdlRasterUserprefs_get() + UserprefsFlagsOffset);
        *flags = (*flags & ~ThreadMissingTilesMask) | ((*(byte*)autoRestore << ThreadMissingTilesBit) & ThreadMissingTilesMask);
    }

    internal static void EnsurePropertyManagerLoaded() {
        // The add-in is loaded at most once per session; s_propertyManagerLoadRequested records
        // that the load has already been requested.
        if (!s_propertyManagerLoadRequested) {
            Bentley.MicroStation.AddIn.LoadLibraryAddIn("Bentley.PropertyManager", "PropertyManager", "DefaultDomain", "");
            s_propertyManagerLoadRequested = true;
        }
    }

    internal static unsafe int ShowAttachSettingsDialog(RasterAttachAgenda* attachAgendaP) {
        // The add-in is requested before the form is built, so the form can rely on it.
        EnsurePropertyManagerLoaded();
        // Starts as non-success, and only an OK result changes it to 0.
        int status = 32768;
        using (AttachSettingsForm form = new AttachSettingsForm(attachAgendaP)) {
            if (form.ShowDialog() == DialogResult.OK) {
                status = 0;
            }
        }
        return status;
    }

    internal static unsafe int ShowVirtualEarthDialog(VirtualEarthLayer* pio_VirtualEarthLayerP) {
        int status = 32768;
        using (VirtualEarthForm form = new VirtualEarthForm(*pio_VirtualEarthLayerP)) {
            // The caller's layer is overwritten only on OK; a cancelled dialog leaves it
            // untouched.
            if (form.ShowDialog() == DialogResult.OK) {
                status = 0;
                *pio_VirtualEarthLayerP = form.SelectedLayer;
            }
        }
        return status;
    }

    internal static void ShowBingMapsProvidersDialog(string providers) {
        using (BingMapsProvidersForm form = new BingMapsProvidersForm()) {
            form.Providers = providers;
            // The dialog result is ignored and nothing is reported back to the caller.
            form.ShowDialog();
        }
    }

    /// <summary>
    /// These entry points only forward to the Show helpers, which set the status codes and any
    /// write-back.
    /// </summary>
    internal static unsafe int RasterManager_openDefaultAttachmentOptionDialog(defaultAttachOptions* savedOptions) {
        return ShowDefaultAttachOptionsDialog(savedOptions);
    }

    internal static unsafe int RasterManager_openAttachmentSettingDialog(RasterAttachAgenda* attachAgendaP) {
        return ShowAttachSettingsDialog(attachAgendaP);
    }

    internal static unsafe int RasterManager_openSaveAsSettingDialog(RasterSaveAsSettings* settings) {
        return ShowSaveAsSettingsDialog(settings);
    }

    internal static unsafe int RasterManager_openVirtualEarthDialog(VirtualEarthLayer* pio_VirtualEarthLayerP) {
        return ShowVirtualEarthDialog(pio_VirtualEarthLayerP);
    }

    internal static unsafe int RasterManager_openECWP(char* po_filename) {
        return ShowECWPDialog(po_filename);
    }

    internal static unsafe int RasterManager_openLayersSettings(HIERaster* rasterP) {
        return ShowLayersSettingsDialog(rasterP);
    }

    internal static unsafe void RasterManager_setLogin(char* pi_username, char* pi_password, char* pi_filename) {
        // Each pointer must be non-null and point to a null-terminated string.
        string fileName = new string(pi_filename);
        string userName = new string(pi_username);
        string password = new string(pi_password);
        PasswordManager.Get().Append(fileName, userName, password);
    }

    internal static void RasterManager_setSecurityState(SecurityState state) {
        // Because the state lives on the shared instance, a later get returns this value.
        PasswordManager.Get().CurrentSecurityState = state;
    }

    internal static SecurityState RasterManager_getSecurityState() {
        return PasswordManager.Get().CurrentSecurityState;
    }

    /// <summary>
    /// Sorts by DisplayString with culture-sensitive CompareTo; a null DisplayString on x would throw.
    /// </summary>
    internal static int CompareFileType(ECStandardValueMember x, ECStandardValueMember y) {
        string nameX = x.DisplayString;
        string nameY = y.DisplayString;
        return nameX.CompareTo(nameY);
    }
}
