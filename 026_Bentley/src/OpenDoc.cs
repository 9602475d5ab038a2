/*
 * Declares the COM IObjectSafety contract and an extension interface. The extension's callbacks
 * let a plug-in step in around the application selection dialog for a document location and
 * action, and change the launch command line.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Web;
using System.Text;
using System.Collections;

namespace Bentley
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
    interface IObjectSafety
    {
        /// <summary>
        /// PreserveSig hands back the raw HRESULT as the int result instead of throwing on failure.
        /// </summary>
        [PreserveSig]
        int GetInterfaceSafetyOptions(ref System.Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions);

        [PreserveSig]
        int SetInterfaceSafetyOptions(ref System.Guid riid, int dwOptionSetMask, int dwEnabledOptions);
    }

    public interface IOpenDocumentsExtension
    {
        void OnBeforeDialogDisplay(string location, string seedLocation, Action action, out bool suppressDialog);
        void OnDialogDisplay(ApplicationSelectForm applSelectForm, string location, string seedLoction, Action action);
        void OnDialogCancel(ApplicationSelectForm applSelectForm, string location, string seedLocation, Action action, out bool suppressCancel);
        void OnDialogOK(ApplicationSelectForm applSelectForm, string location, string seedLocation, Action action, out bool suppressOK);
        /// <summary>
        /// Receives the command line built so far plus a table of extra environment variables, and
        /// returns the builder to use.
        /// </summary>
        StringBuilder OnBuildCommandLine(ApplicationSelectForm applSelectForm, string location, string seedLocation, Action action, StringBuilder commandLine, Hashtable extEnvironmentVarList);
    }
}
