namespace Bentley.ViewAttributesDialog.Core
{
    using System;

    using Bentley.Internal.MicroStation;
    using Bentley.MicroStation;
    using Bentley.MicroStation.InteropServices;
    using Bentley.Ustn;
    using Bentley.MicroStation.WinForms.ViewAttributesDialogInterface;

    /// <summary>
    /// The AddIn class for the VAD DLL. It holds the dialog instance and provides the
    /// keyin functions that open, close and control the ViewAttributes Dialog.
    /// </summary>
    [AddInAttribute(
        MdlTaskID = "VAD",
        KeyinTree = "commands.xml",
        Password = "ADDIN_PASSWORD_PLACEHOLDER"
        )]
    public sealed partial class ViewAttributesDialogAddIn
        : AddIn,
          IViewAttributesDialog,
          IDisposable
    {
        // Instance Variables:
        private static ViewAttributesDialogAddIn s_addInSingleton = null;
        /// <summary>
        /// This field is cleared when the dialog closes or is found disposed; read it through
        /// Dialog to avoid a stale reference.
        /// </summary>
        private ViewAttributesDialog m_dialog;
        /// <summary>
        /// These descriptors are saved and restored as a pair by PushVADMDLDescriptor and
        /// PopVADMDLDescriptor.
        /// </summary>
        private unsafe mdlDesc* m_myMDLDescriptor;
        private unsafe mdlDesc* m_tempMDLDescriptor;

        /// <summary>
        /// Access method for the singleton performance critical objects within this AddIn.
        /// </summary>
        public static ViewAttributesDialogAddIn Instance
        {
            get
            {
                // The value is null until Run has executed, so callers of the static keyin
                // functions depend on Run having happened first.
                return s_addInSingleton;
            }
        }

        /// <summary>
        /// Access method for the ViewAttributesDialog. These could be checked explicitly
        /// with dialog instantiation in a try block: when MicroStation unloads the MDL
        /// System App before exit this pointer will remain but throw exceptions when used.
        /// </summary>
        public ViewAttributesDialog Dialog
        {
            get
            {
                // Hide invalid dialog references. See the note in the property documentation.
                ViewAttributesDialog dialog = m_dialog;
                // A disposed dialog is treated as absent and the field is cleared, so later
                // callers see null instead of a dead form.
                if ((null != dialog) && dialog.IsDisposed)
                {
                    m_dialog = null;
                }
                return m_dialog;
            }
        }

        /// <summary>
        /// Clean up all the static AddIn objects this thing has created, these objects
        /// contain unmanaged cleanup code that has to run.
        /// </summary>
        private void CleanupStaticObjects()
        {
            // The provider is unregistered before the dialog is disposed.
            ViewAttributesDialogManager.UnregisterProvider();

            if ((null != m_dialog) && !m_dialog.IsDisposed)
            {
                // Disposal goes through IDisposable only if the dialog implements it; the
                // reference is dropped either way.
                IDisposable disposeableDialog = m_dialog;
                if (null != disposeableDialog)
                {
                    disposeableDialog.Dispose();
                }
                m_dialog = null;
            }
        }

        /// <summary>
        /// Entry point of the dialog.
        /// </summary>
        /// <param name="commandLine">string[],</param>
        /// <returns></returns>
        protected sealed override int Run(string[] commandLine)
        {
            // The singleton is published here, not in a constructor, so Instance is only valid
            // after the host has run the add-in.
            s_addInSingleton = this;

            // Return success.
            return 0;
        }

        /// <summary>
        /// This function is called to instantiate the dialog, or to create the state which
        /// is the equivalent of instantiated a static dialog object. This routine
        /// coordinates behaviors around loading into the building of the actual dialog
        /// object.
        /// </summary>
        /// <param name="editingContext">
        ///     VADEditingContext*, []
        /// </param>
        private unsafe void InitializeDialog(VADEditingContext* editingContext)
        {
            // Create the managed/unmanaged application object responsible for the dialog's
            //  operation and appearance.
            m_dialog = new ViewAttributesDialog(editingContext);

            // Implicit content gathering builds the dialog object without plug-in groups or a
            // group refresh.
            if (!EditingContext.IsForImplicitContentGathering(editingContext))
            {
                AddPlugInGroups(editingContext);

                // Refresh the dialog so that the proper groups will be populated for the
                //  editing context's view.
                VADEditingContext manualEditingContext = *editingContext;
                // If the refresh for the context fails, the groups are rebuilt from scratch and
                // the dialog is marked as initialized from the selected model.
                if (!m_dialog.RefreshForEditingContext(manualEditingContext))
                {
                    m_dialog.RepopulateAndForceSyncGroups(manualEditingContext);

                    m_dialog.InitializedUsingSelectedModel = true;
                }
            }
        }

        private static int ParseViewIndex(string args)
        {
            int viewIndex = -1;
            // Empty, non-numeric or invalid view arguments all fall back to the currently selected
            // view.
            if (string.IsNullOrEmpty(args) || !int.TryParse(args, out viewIndex) || (0 == mdlView_isValidIndex(viewIndex)))
            {
                viewIndex = mdlWindow_getSelectedViewIndex();
            }
            return viewIndex;
        }

        /// <summary>
        /// Determine if the ViewAttributes Dialog is open. Works with the VAD dialog
        /// commands toggling style to open the dialog only once.
        /// </summary>
        /// <returns> True if the ViewAttributes dialog has been instantiated and opened. </returns>
        public bool IsDialogOpen()
        {
            return ((null != m_dialog) &&
                    !m_dialog.IsDisposed &&
                    m_dialog.Visible);
        }

        /// <summary>
        /// Event handler for reload events.
        /// </summary>
        /// <param name="sender">AddIn,</param>
        /// <param name="args">ReloadEventArgs)</param>
        private void ViewAttributesDialogAddIn_ReloadEvent(AddIn sender, ReloadEventArgs args)
        {
        }

        /// <summary>
        /// Loads associated assemblies for groups & controls that won't go thru the 5 3rd party PlugIn.xml file.
        /// </summary>
        internal unsafe void AddPlugInGroups(VADEditingContext* editingContext)
        {
            // The variable holds a semicolon-separated list of assemblies, and each entry is
            // passed to AddGroupsFromAssembly as is, including empty entries produced by a doubled
            // or trailing separator.
            string autoLoadAssemblies = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_VIEWATTRIBUTES_PLUGINASSEMBLIES");

            if (!String.IsNullOrEmpty(autoLoadAssemblies))
            {
                string[] assemblies = autoLoadAssemblies.Split(new char[] { ';' });

                for (int i = 0; i< assemblies.Length; i++)
                {
                    AddGroupsFromAssembly(assemblies[i], editingContext);
                }
            }
        }

        // ////////////////////////////////////////////////////////////////////////////
        // Keyin functions: Called by keyins to open, close and control the ViewAttributes
        // Dialog.

        /// <summary>
        /// Toggle function for the ViewAttributes Dialog which is called by some dialog
        /// instances and keyin.
        /// </summary>
        /// <param name="args">string,</param>
        public static unsafe void ToggleDialog(string args)
        {
            int viewIndex = ParseViewIndex(args);

            // Toggling is ignored when the target view is not visible.
            if (0 != mdlView_isVisible(viewIndex))
            {
                // If the dialog is open on a different view, it is closed and reopened for the new
                // view instead of being hidden.
                if (Instance.IsDialogOpen() && (Instance.Dialog.GetEditingContext()->ViewIndex != viewIndex))
                {
                    ViewAttributesDialogAddIn.Close(args);
                    ViewAttributesDialogAddIn.OpenDialog(args);
                }
                else if (Instance.IsDialogOpen())
                {
                    ViewAttributesDialogAddIn.Close(args);
                }
                else
                {
                    ViewAttributesDialogAddIn.OpenDialog(args);
                }
            }
        }

        /// <summary>
        /// Handles a call to non-interactively load the dialog with a specified editing context.
        /// </summary>
        /// <param name="editingContext"></param>
        public unsafe void NonInteractiveLoadDialog(VADEditingContext* editingContext)
        {
           Instance.InitializeDialog(editingContext);
           // A non-interactive load leaves the open mode as Unknown.
           Instance.Dialog.OpenMode = ViewAttributesDialog.DialogOpenMode.Unknown;

           if (EditingContext.IsForImplicitContentGathering(editingContext))
           {
               // Implicit content gathering skipped the refresh in InitializeDialog, so native
               // state is updated for the view here.
               NativeProxy.UpdateDialogState(editingContext->ViewIndex);
           }
        }

        /// <summary>
        /// Close function for the ViewAttributes Dialog which is called by other dialog
        /// instances and keyin.
        /// </summary>
        /// <param name="args">string,</param>
        public static void Close(string args)
        {
            if (Instance.IsDialogOpen())
            {
                Instance.Dialog.Close();
                // The reference is dropped after Close, so IsDialogOpen reports false on the next
                // call.
                Instance.m_dialog = null;
            }
        }

        /// <summary>
        /// Keyin to reload the dialog.
        /// </summary>
        /// <param name="args">string,</param>
        public static unsafe void ReloadDialog(string args)
        {
            if (Instance.IsDialogOpen())
            {
                int viewIndex = ParseViewIndex(args);

                // A reload only applies when the requested view is the one the dialog is editing;
                // other views are ignored.
                if (viewIndex == Instance.Dialog.GetEditingContext()->ViewIndex)
                {
                    Instance.Dialog.RepopulateAndForceSyncGroups(viewIndex);
                }
            }
        }

        /// <summary>
        /// Keyin to set an attribute for a view. The attribute name is parsed into a
        /// DisplayAttributeFlag and its value is applied to the given view, after which the
        /// view settings are synchronized.
        /// </summary>
        /// <param name="args"> The MicroStation keyin arguments, described in the pattern below. </param>
        public static void SetAttribute(string args)
        {
            // The arguments must be exactly three space-separated tokens. A null argument would
            // throw here before the check.
            string[] tokens = args.Split(' ');

        /*
         * Usage:
         * {KeyinName} {ViewNumber} {Attribute} true/false
         * Example:
         * SetViewAttribute 3 LEVELS true
         */
            if (3 == tokens.Length)
            {
                int viewNumber = -1;
                // "INFER" leaves viewNumber at -1, which is passed on as the view.
                if (string.Equals("INFER", tokens[0], StringComparison.OrdinalIgnoreCase) ||
                    (int.TryParse(tokens[0], out viewNumber) &&
                     (0 != mdlView_isValidIndex(viewNumber))))
                {
                    try
                    {
                        // Matching is case-insensitive. Unknown names throw ArgumentException and
                        // non-boolean values throw FormatException; both end the keyin without
                        // synchronizing.
                        DisplayAttributeFlag attrFlag =
                            (DisplayAttributeFlag)Enum.Parse(
                                typeof(DisplayAttributeFlag),
                                tokens[1],
                                true);

                        SetAttributeFlagValueForView(
                            attrFlag,
                            bool.Parse(tokens[2]),
                            viewNumber);
                    }
                    catch (ArgumentException)
                    {
                        return;
                    }
                    catch (FormatException)
                    {
                        return;
                    }

                    // Synchronization runs only after the value was applied successfully.
                    ViewAttributesDialogAddIn.SynchronizeViewSettings(null);
                }
            }
        }

        public static void SetClipVolumeAttribute(string args)
        {
            DynamicViewSettings.DynamicViewSettingsProcessor.ProcessKeyin(args);
        }

        /// <summary>
        /// Installs a clipboard tool to apply the clipboard view settings to another view
        /// by specifying that view in the keyin.  If no view is specified or view
        /// specified is not valid MDL returns the view index of the "key view" which is
        /// the same as the one returned by mdlWindow_getSelectedViewIndex.
        /// </summary>
        /// <param name="args">string,</param>
        public static void InstallApplyToViewTool(string args)
        {
            NativeProxy.InstallApplyToViewTool(ParseViewIndex(args));
        }

        // ////////////////////////////////////////////////////////////////////////////
        // Miscellaneous Functions

        /// <summary>
        /// Backs up the current MDL descriptor, and stores the ViewAttributesDialog MDL descriptor as current.
        /// When doing so, make sure to call PopVADMDLDescriptor on leaving scope.
        /// </summary>
        internal unsafe void PushVADMDLDescriptor()
        {
            // Only one saved descriptor is kept, so nested pushes would overwrite it; each push
            // must be followed by a pop before the next push.
            m_tempMDLDescriptor = mdlSystem_getCurrMdlDesc();
            mdlSystem_setCurrMdlDesc(m_myMDLDescriptor);
        }

        /// <summary>
        /// Restores the last backed up current MDL descriptor.
        /// </summary>
        internal unsafe void PopVADMDLDescriptor()
        {
            mdlSystem_setCurrMdlDesc(m_tempMDLDescriptor);
        }

        /// <summary>
        /// Releases the dialog and the objects this AddIn has created.
        /// </summary>
        /// <param name="disposing"> True when called from Dispose. </param>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.CleanupStaticObjects();
            }
        }

        /// <summary>
        /// Disposes the AddIn.
        /// </summary>
        public sealed override void Dispose()
        {
            this.Dispose(true);
            // There is no finalizer path that does cleanup, since Dispose(false) does nothing.
            GC.SuppressFinalize(this);
        }
    }
}
