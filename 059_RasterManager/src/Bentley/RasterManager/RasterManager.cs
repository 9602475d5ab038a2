using System;
using System.Runtime.InteropServices;
using System.Text;
using Bentley.MicroStation;
using Bentley.MicroStation.PublishDgn;
using Bentley.MicroStation.WinForms;
using Bentley.UI;
using Bentley.UI.Controls.WinForms.GroupPanel;

namespace Bentley.RasterManager
    {
    /*---------------------------------------------------------------------------------**//**
    * @bsiclass
    +===============+===============+===============+===============+===============+======*/
    [AddInAttribute(MdlTaskID="RasterManager", Password="YOUR_ADDIN_PASSWORD",
                    KeyinTree="RasterManager.keyins")]
    public sealed class RasterManager : AddIn
        {
        private RasterPublishingControl        m_publishingCtrl = null;
        private static RasterManager        s_RasterManager = null;
        private static System.Resources.ResourceManager s_resourceManager = null;

        [DllImport ("ustation.dll")]
        internal static extern double rlUtilUnits_getPercentFromSignedRange (sbyte value);

        [DllImport ("ustation.dll")]
        internal static extern sbyte rlUtilUnits_getSignedRangeFromPercent (double percent);

        [DllImport ("ustation.dll")]
        internal static extern unsafe bool mdlRaster_HasDEMFilters (Bentley.Ustn.Raster.HIERaster* rasterP);

        [DllImport ("shlwapi.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool PathCompactPathEx (System.Text.StringBuilder pszOut, string pszPath, int cchMax, int reserved);
        /*---------------------------------------------------------------------------------**//**
        * Constructor for .Net AddIns which supply their own main (static void Main) function, which should call MdllibMain.RegisterAddInInstance
        * before calling MdllibMain.Run() @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        public RasterManager (System.IntPtr mdlDescIn)
            : base (mdlDescIn) {}

        /*---------------------------------------------------------------------------------**//**
        * Since this added-in class has only one class object, it becomes easy to put a public "Get" method on this class. @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        public static RasterManager Get ()
            {
            // When the add-in has not run yet, loading it calls Run, which sets the singleton; if
            // loading fails, this still returns null.
            if (null == s_RasterManager)
                AddIn.LoadLibraryAddIn ("Bentley.RasterManager", "RasterManager", "DefaultDomain", "");
            return s_RasterManager;
            }

        /*---------------------------------------------------------------------------------**//**
        * Called by the MdllibMain RegisterAddInInstance code when a .NET AddIn instance is given to MicroStation, then MdllibMain.Run() is called which converts this
        * to an unmanaged MDL application so that it can be unloadable. @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected override int Run (string[] commandLine)
            {
            // The singleton must be set before the publishing panel is built, because the control
            // and its strings may call Get.
            s_RasterManager = this;
            // The unload handler removes the publishing panel and clears the singleton, so a later
            // Get reloads the add-in.
            s_RasterManager.UnloadedEvent += new Bentley.MicroStation.AddIn.UnloadedEventHandler (this.AppUnloadedEvent);
            
            m_publishingCtrl = new RasterPublishingControl ();
            // The panel is only added when the publishing add-in is loaded and no RD server
            // session is running; the unload handler checks the same conditions.
            if (null != PublishDgnAddIn.Instance && !PublishDgnAddIn.IsRDServerSessionStarted)
                {
                // The panel is registered under its localized title, and removal looks it up by
                // that same string, so both places must build the title the same way.
                PublishDgnAddIn.Instance.AddGroupPanelToPublishDialog (GetLocalizedString("Raster Settings"), m_publishingCtrl);
                }

            return 0;
            }

        /*---------------------------------------------------------------------------------**//**
        * Returns the localized string for the resource name
        * @bsimethod */
        public static string GetLocalizedString (string resourceStringIn)
            {
            string     localizedString = null;

            if (null == resourceStringIn)
                return null;

            // The resource manager is created once on first use and then shared by every later
            // lookup.
            if (null == s_resourceManager)
                {
                // NOTE: If there is no locale-specific resource for a given culture then it will fall back to the neutral resource.
                System.Reflection.Assembly  ourAssembly = System.Reflection.Assembly.GetAssembly (typeof(RasterManager));
                s_resourceManager = new System.Resources.ResourceManager ("LocalizableStrings", ourAssembly);
                }

            if (null != s_resourceManager)
                localizedString = s_resourceManager.GetString (resourceStringIn);

            // A missing resource yields the key wrapped in XX markers rather than null, so
            // untranslated text stands out on screen instead of breaking the caller.
            return (null != localizedString) ? localizedString : String.Format ("XX-<{0}>-XX", resourceStringIn);
            }
            
        /*---------------------------------------------------------------------------------**//**
        * Returns a System.Drawing.Bitmap icon for the requested key
        * Caller is responsible for disposing of the returned Bitmap by calling System.Drawing.Bitmap.Dispose.
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        public static System.Drawing.Bitmap GetIconByName (string iconName, ref System.Drawing.Size iconSize)
            {
            return Bentley.Properties.Raster.RasterPropertiesEnablerApp.Get().GetIconByName (iconName, ref iconSize);
            }

        /*---------------------------------------------------------------------------------**//**
        * Returns a System.Drawing.Bitmap icon appropriate for the given group panel header
        * Caller is responsible for disposing of the returned Bitmap by calling System.Drawing.Bitmap.Dispose.
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        public static System.Drawing.Bitmap GetHeaderIcon (string key, GroupPanel group)
            {
            // The icon is requested at the size the group's renderer uses for its header.
            System.Drawing.Size  size = group.Renderer.HeaderIconSize;
            return GetIconByName (key, ref size);
            }

        /*---------------------------------------------------------------------------------**//**
        * Returns the the shortest path display name that can fit given the space (initialLength) MicroStation has to provide.
        * @param[in]      path              Start path.
        * @param[in]      maxlen            Maximum length in characters of the display name.
        * @return                           Shortest path display name that fits.
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        public static string CompactPath (string path, uint maxlen)
            {
            // The buffer holds twice the character count plus room for the terminator, so the call
            // cannot write past it whichever character width the Auto marshaling picks.
            StringBuilder   outputPath = new StringBuilder ((int) maxlen * 2 + 2);
            // If the shell call fails, the full path is returned unchanged, so callers always get
            // a displayable string.
            if (PathCompactPathEx (outputPath, path, (int) maxlen, 0))
                return outputPath.ToString ();
            else
                return path;
            }

        [DllImport ("ustation.dll")]
        private static extern int mdlView_updateSingle (int viewNumber);

        /*---------------------------------------------------------------------------------**//**
        * Redraws the eight views, so changed raster settings show.
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        public static void RefreshMSView ()
            {
            for (int view = 0; view < 8; view++)
                mdlView_updateSingle (view);
            }

        /*---------------------------------------------------------------------------------**//**
        * When application is being unloaded, remove references to all event handlers for
        * Publishing Pane events.
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void AppUnloadedEvent (AddIn sender, Bentley.MicroStation.AddIn.UnloadedEventArgs eventArgs)
            {
            // Removal uses the same conditions as adding, so it never asks the publishing dialog
            // to remove a panel it was never given.
            if (m_publishingCtrl != null && null != PublishDgnAddIn.Instance && !PublishDgnAddIn.IsRDServerSessionStarted)
                {
                PublishDgnAddIn.Instance.RemoveGroupPanelFromPublishDialog(GetLocalizedString("Raster Settings"));
                }

            // Clearing the singleton after unload lets Get load a fresh instance instead of
            // handing back one that has been unloaded.
            s_RasterManager = null;
            }
        }
    }
