/*
 * Shows a repository-backed save-as dialog and turns the user's pick into an SPManagedDocument,
 * which describes either a new file or an existing repository file. Each constructor runs
 * Initialize to set the title, dialog type and overwrite prompt. ShowDialog copies that state onto
 * the dialog, applies and records user preferences when they are enabled, and loops until a pick
 * is processed without an exception or the user cancels. SetupFileType maps the chosen filter
 * label to a graphics file type code, and for versioned drawing filters it also records an
 * AcadVersion. The code is kept in GraphicsFileType.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using Bentley.Ustn;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.MicroStation.WinForms.Controls;
using Bentley.MicroStation.Controls;
using Bentley.EC.Controls;
using Bentley.EC.Controls.Browser;
using Bentley.EC.Controls.Filters;
// using Bentley.EC.ECSession;  (no such namespace: ECSession is the session type of Bentley.ECSystem.Session)
using Bentley.EC.Plugin;
using Bentley.EC.Presentation.States;
using Bentley.EC.PropertyManager;

namespace /*$rootnamespace$*/Bentley.MicroStation.StartPoint
{
    /// <summary>
    /// Document create (save as) dialog backed by the ECOM SaveFileDialog.
    /// </summary>
    public class DocumentCreateDialog : DocumentDialog
    {
        #region Private members
        /// <summary>
        /// Defaults to true in Initialize and is copied onto each SaveFileDialog by
        /// SyncDialogProperties.
        /// </summary>
        private bool m_promptForOverwrite;
        /// <summary>
        /// Holds 0 until ShowDialog completes a successful pick, then holds the code from
        /// SetupFileType.
        /// </summary>
        private int m_graphicsFileType;
        #endregion

        #region Constructors
        /// <summary>
        /// Each pointer constructor first runs this.Initialize for the defaults and then hands the
        /// native parameters to the base class, so the base parameter handling runs after the
        /// defaults are set.
        /// </summary>
        public unsafe DocumentCreateDialog(MSDocumentOpenDialogParams* @params, int options)
        {
            this.Initialize();
            base.Initialize(@params, options);
        }

        public unsafe DocumentCreateDialog(fileopenparams* fOpenParams)
        {
            this.Initialize();
            base.Initialize(fOpenParams);
        }

        public unsafe DocumentCreateDialog(fileopenparams* fOpenParams, int options)
        {
            this.Initialize();
            base.Initialize(fOpenParams, options);
        }

        public DocumentCreateDialog()
        {
            this.Initialize();
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Calls the base setup first, then sets the title, the Create dialog type and the
        /// overwrite prompt, so these values overwrite whatever the base set.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            DialogTitle = Utilities.GetLocalizedString("Title_File_SaveAs");
            DialogType = eDialogType.Create;
            // Callers can turn the prompt off through PromptForOverwrite before ShowDialog,
            // because the value is only read when the dialog is synced.
            m_promptForOverwrite = true;
        }
        /// <summary>
        /// Sets up the ECOM SaveFileDialog's properties based on our state.
        /// </summary>
        /// <param name="saveFileDialog">The ECOM dialog whose properties we're setting up.</param>
        public void SyncDialogProperties(Bentley.EC.Controls.SaveFileDialog saveFileDialog)
        {
            // The base copies the shared state first; the overwrite flag is then the only setting
            // added for saving.
            base.SyncDialogProperties(saveFileDialog);
            saveFileDialog.PromptForOverwrite = m_promptForOverwrite;
        }

        public void AdjustToUserPreferences(Bentley.EC.Controls.SaveFileDialog fileDialog)
        {
            base.AdjustToUserPreferences(fileDialog);
        }
        /// <summary>
        /// Shows the ECOM SaveFileDialog and records the selected document.
        /// </summary>
        /// <returns>Handled if a document was selected, otherwise Ignored.</returns>
        public override eDialogResult ShowDialog()
        {
            Log.BeginFunction("DocumentCreateDialog::ShowDialog");
            eDialogResult rval = eDialogResult.Ignored;
            // Outside integrated mode the method returns before any dialog is created, so the
            // try/finally below never runs.
            if (MSSession.InIntegratedMode() == false)
            {
                return eDialogResult.Ignored;
            }
            /*
             * Create params collection for the checkout FileDialog & instantiate the Open Dialog
             */
            string[] pluginId = {ECOMProvider.RepositoryConnectionService.GetECPluginIdentifier(ECOMProvider.CurrentECSession, ECOMProvider.ProviderID).ECPluginID};
            // Wraps a ProviderFilter that holds the single plugin id of the current session's
            // provider into extended parameters and passes them to the dialog constructor.
            Bentley.EC.Persistence.IExtendedParameters parms =
                Bentley.Collections.NamedValueAccessor<Bentley.ECSystem.ProviderFilter,
                Bentley.ECSystem.ProviderFilter>.CreateExtendedParametersContaining(
                new Bentley.ECSystem.ProviderFilter(true,
                pluginId));
            Bentley.EC.Controls.SaveFileDialog dlg = 
                new Bentley.EC.Controls.SaveFileDialog(ECOMProvider.CurrentECSession,
                                                       parms);
            try
            {
                // The properties are synced before preferences are applied, so user preferences
                // can override the synced values.
                SyncDialogProperties(dlg);
                if (MSSession.DisableUserPreferences() == false)
                {
                    AdjustToUserPreferences(dlg);
                }

                /*
                 * Display the dlg.
                 */                                       
                bool done = false;
                // The dialog is shown again after an OK pick whose processing threw, and it keeps
                // reappearing until processing succeeds or the user cancels.
                while (done == false)
                {
                    // Any result other than OK ends the loop and returns Ignored.
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        SPManagedDocument doc = new SPManagedDocument();
                        try
                        {
                            if (doc != null)
                            {
                                // A CreateFile selection is a file that does not exist yet. The
                                // local and server name builders run only after the directory
                                // node, directory key and base name are assigned, and the local
                                // directory is ensured last.
                                if (dlg.SelectionType == SelectionTypes.CreateFile)
                                {
                                    doc.DocumentCreateState = MSDocumentState.DoesNotExist;

                                    doc.ECDirNode = dlg.DirectoryNode;
                                    doc.ECDirKey = dlg.DirectoryKey;
                                    doc.ECBaseFileName = dlg.FileName;
                                    doc.ConstructNewLocalFileName();
                                    doc.ConstructNewServerFileName();
                                    doc.EnsureLocalDirectoryExists();
                                }
                                else
                                {
                                    // Any other selection is an existing repository file,
                                    // identified only by its node and key, and no local or server
                                    // names are built for it.
                                    doc.DocumentCreateState = MSDocumentState.InDMS;
                                    doc.ECFileNode = dlg.FileNode;
                                    doc.ECFileKey = dlg.FileKey;
                                }
                                ReturnedSPManagedDocuments.Add(doc);
                            }
                            // Preferences are recorded only for a pick that reached this point
                            // without throwing, and only when preferences are enabled.
                            if (MSSession.DisableUserPreferences() == false)
                            {
                                RememberUserPreferences(dlg);
                            }
                            // The file type depends on the filter selected in the dialog, so it is
                            // read while the dialog is still alive and before the finally block
                            // disposes it.
                            int fileType = SetupFileType(dlg);
                            m_graphicsFileType = fileType;
                            rval = eDialogResult.Handled;
                            done = true;
                        }
                        catch (Exception e)
                        {
                            // Only the message is traced; done stays false, so control returns to
                            // the top of the loop.
                            String errString = e.Message;
                            Log.Trace(errString);
                        }
                    }
                    else
                    {
                        done = true;
                        rval = eDialogResult.Ignored;
                    }
                }
            }
            finally
            {
                // Runs whether the loop ends normally or an exception escapes the sync or
                // preference calls, so the dialog is always disposed and the function log closed.
                if (dlg != null)
                {
                    dlg.Dispose();
                }
                Log.EndFunction("DocumentCreateDialog::ShowDialog");
            }

            return rval;
        }
        /// <summary>
        /// Set up the MicroStation file type based on the selected SaveFileDialog type/AcadVersion.
        /// </summary>
        /// <param name="fileDialog">Represents the ECOM SaveFileDialog whose value it will use to set up the FileType.</param>
        /// <returns>Returns the MicroStation file type for this dialog.</returns>
        AcadVersion acadVersion;

        /// <summary>
        /// The drawing version picked with a versioned drawing filter.
        /// </summary>
        public AcadVersion AcadVersion
        {
            // Only the versioned drawing and DXF filters in SetupFileType assign this value.
            get { return acadVersion; }
        }

        void SetAcadVersion(AcadVersion version)
        {
            acadVersion = version;
        }

        /// <summary>
        /// Compares the dialog's SelectedFileExtension against each filter label in turn and
        /// returns the code of the first match. For example, a selection equal to the
        /// AUTOCAD_04_ASCII_DXF_FILES label sets AcadVersion.AutoCAD04 and returns 5.
        /// </summary>
        public int SetupFileType(Bentley.EC.Controls.FileDialog fileDialog)
        {
            // Returned unchanged for a null or empty selection, or for a label that matches no
            // filter.
            int fileType = 1;
            string filterStr = fileDialog.SelectedFileExtension;
            if ((filterStr != null) && (filterStr.Length != 0))
            {
                // String.Compare with two arguments is case-sensitive, so the selection must match
                // a label exactly, including case.
                if (String.Compare(FilterFactory.AUTOCAD_DRAWING_FILES.Label,
                               filterStr) == 0)
                {
                    fileType = 4;
                }
                else if (String.Compare(FilterFactory.AUTOCAD_02_DRAWING_FILES.Label,
                         filterStr) == 0)
                {
                    // The versioned drawing filters return the same code, 4, as the unversioned
                    // drawing filter above. The unversioned filter leaves AcadVersion as it was.
                    SetAcadVersion(AcadVersion.AutoCAD02);
                    fileType = 4;
                }
                else if (String.Compare(FilterFactory.AUTOCAD_04_DRAWING_FILES.Label,
                         filterStr) == 0)
                {
                    SetAcadVersion(AcadVersion.AutoCAD04);
                    fileType = 4;
                }
                else if (String.Compare(FilterFactory.AUTOCAD_07_DRAWING_FILES.Label,
                         filterStr) == 0)
                {
                    SetAcadVersion(AcadVersion.AutoCAD07);
                    fileType = 4;
                }
                else if (String.Compare(FilterFactory.AUTOCAD_02_ASCII_DXF_FILES.Label,
                         filterStr) == 0)
                {
                    // The DXF filters use 5 and set the version in the same way as the drawing
                    // filters.
                    SetAcadVersion(AcadVersion.AutoCAD02);
                    fileType = 5;
                }
                else if (String.Compare(FilterFactory.AUTOCAD_04_ASCII_DXF_FILES.Label,
                         filterStr) == 0)
                {
                    SetAcadVersion(AcadVersion.AutoCAD04);
                    fileType = 5;
                }
                else if (String.Compare(FilterFactory.AUTOCAD_07_ASCII_DXF_FILES.Label,
                         filterStr) == 0)
                {
                    SetAcadVersion(AcadVersion.AutoCAD07);
                    fileType = 5;
                }
                else if (String.Compare(FilterFactory.REDLINE_FILES.Label,
                                        filterStr) == 0)
                {
                    // The non-AutoCAD filters set only the type code and never touch AcadVersion.
                    fileType = 9;
                }
                else if (String.Compare(FilterFactory.USTATION_V7_DESIGN_FILES.Label,
                                        filterStr) == 0)
                {
                    fileType = 11;
                }
                else if (String.Compare(FilterFactory.USTATION_DESIGN_FILES.Label,
                                        filterStr) == 0)
                {
                    fileType = 1;
                }
                else if (String.Compare(FilterFactory.USTATION_LIBRARY_FILES.Label,
                                        filterStr) == 0)
                {
                    fileType = 15;
                }
            }
            return fileType;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The SaveFileDialog gets its PromptForOverwrite property from the value of this.
        /// </summary>
        public bool PromptForOverwrite
        {
            // Read only by SyncDialogProperties, so a change affects only dialogs shown after it
            // is set.
            get { return m_promptForOverwrite; }
            set { m_promptForOverwrite = value; }
        }

        /// <summary>
        /// ShowDialog overwrites this only on a successful pick, so a cancelled dialog leaves the
        /// earlier value in place.
        /// </summary>
        public int GraphicsFileType
        {
            get { return m_graphicsFileType; }
            set { m_graphicsFileType = value; }
        }
        #endregion
    }
} // namespace Bentley.MicroStation.StartPoint

/*end namespace*/
