using System;
using System.Windows.Forms;
using Bentley.Windowing;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.MicroStation.WinForms.Controls;
using Bentley.UI.Controls.WinForms;
using System.Drawing;
using Bentley.MicroStation;
using Bentley.MicroStation.ECFields;
using Bentley.MicroStation.ECFields.Dictionaries;
using Bentley.Properties;
using Bentley.UI.Controls.WinForms.Docking;
using Bentley.Windowing.Docking;

namespace Bentley.MicroStation.StartPoint
{
    /// <summary>
    /// Singleton owner of the docked document-properties panel. It rebuilds or closes the panel as
    /// design files open and close.
    /// </summary>
    public class DocumentPropertiesDialog : IDisposable
    {
        private static DocumentPropertiesDialog s_documentPropertiesDialog;
        /// <summary>
        /// Static, but set by the constructor, so it is valid only after Get has been called.
        /// </summary>
        private static string m_formName;

        private bool m_disposed = false;

        private WindowContent m_windowContent;

        //ui element
        private Button updateBtn;
        private Button cancelBtn;

        #region Constructor

        private DocumentPropertiesDialog()
        {
            m_formName = Utilities.GetLocalizedString("FORM_NAME_Document_Properties");
            Controller.Instance.NewDesignFileEvent += new MicroStation.AddIn.NewDesignFileEventHandler(FileChangeCallback);
        }

        #region Destructor

        /// <summary>
        /// Releases all resources used by the DocumentPropertiesDialog.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                dispose();
            }
        }

        private void dispose()
        {

            if (null != m_windowContent)
            {
                m_windowContent.Close();
                m_windowContent = null;
            }

            // Clearing the static reference lets Get create a fresh instance after disposal.
            if (this == s_documentPropertiesDialog)
            {
                s_documentPropertiesDialog = null;
            }
        }

        #endregion

        /// <summary>
        /// Event handler function to be invoked when new design file is opened,created or closed.
        /// </summary>
        /// <param name="addIn">Instance of addin raising event</param>
        /// <param name="eventArgsIn">Arguments for this event</param>
        private void FileChangeCallback(AddIn addIn, AddIn.NewDesignFileEventArgs eventArgsIn)
        {
            //
            // Close this dialog when current dgn file is closed
            //
            if (AddIn.NewDesignFileEventArgs.When.BeforeDesignFileClose == eventArgsIn.WhenCode)
            {
                // File-change handling applies only in SharePoint integrated mode.
                if (eIntegratedMode.SharePoint == MSSession.IntegratedMode)
                {
                    // Closing here leaves m_windowContent set. A following AfterDesignFileOpen
                    // therefore still finds it and rebuilds the panel for the new file.
                    WindowContent content = m_windowContent;
                    if (null != content)
                    {
                        content.Close();
                    }
                }
            }
            //
            // Update the dialog's content when current dgn file is changed
            //
            if (AddIn.NewDesignFileEventArgs.When.AfterDesignFileOpen == eventArgsIn.WhenCode)
            {
                if (eIntegratedMode.SharePoint == MSSession.IntegratedMode)
                {
                    // The panel is rebuilt only if it has been shown before. Passing true forces
                    // an existing form to be repopulated with the new document's properties.
                    if (null != m_windowContent)
                    {
                        BuildAndShowDialog(Module1.GetActiveManagedDocument(), true);
                    }
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lazily creates the single instance. The constructor subscribes to design-file events, so
        /// it runs once per instance.
        /// </summary>
        public static DocumentPropertiesDialog Get()
        {
            if (null == s_documentPropertiesDialog)
            {
                s_documentPropertiesDialog = new DocumentPropertiesDialog();
            }

            return s_documentPropertiesDialog;
        }

        public void BuildAndShowDialog(SPManagedDocument activeDocument, bool updateIfOpen)
        {
            FormManager fm = FormManager.Instance;
            // Without a form manager nothing can be shown, so the call silently does nothing.
            if (null == fm)
            {
                return;
            }

            // One form per localized name, so repeated calls reuse the same form.
            GuiForm form = fm.GetForm(m_formName);
            if (null == form)
            {
                form = fm.CreateForm(m_formName, new TopLevelFormCreator(), "vtiled-fixed");
                if (null == form)
                {
                    return;
                }
            }
            else
            {
                // When refresh isn't requested, an existing form is re-shown with its current
                // contents and not rebuilt.
                if (!updateIfOpen)
                {
                    form.DoLayout();
                    form.Show();
                    return;
                }
            }

            // Previous contents are removed so each build shows only the current document's pane
            // and buttons.
            form.RemoveAllControls();

            Panel outerPanel = new Panel();
            outerPanel.Dock = DockStyle.Fill;

            ECPropertyPane propertyPane = createECPropertyPane(activeDocument);
            propertyPane.Dock = DockStyle.Fill;
            outerPanel.Controls.Add(propertyPane);

            Panel buttonPanel = createPanelWithButtons();

            SPDocPropertyEnabler enabler = Bentley.Properties.PropertyManager.Instance.GetObjectPropertyEnabler("SPDocPropertyEnabler") as SPDocPropertyEnabler;
            // NotifyUpdate follows every property edit, so Update is enabled only while there are
            // pending changes.
            enabler.OnPropertyChanged += new EventHandler(NotifyUpdate);

            Panel panelInForm = new Panel();
            // Add order matters for docking. The Fill panel goes in first, so the Bottom button
            // strip is laid out before it and the property pane fills only what is left.
            panelInForm.Controls.Add(outerPanel);
            panelInForm.Controls.Add(buttonPanel);

            form.AddControl(panelInForm);

            //dock window
            m_windowContent = WindowManager.GetForMicroStation().DockPanel(form.WinformsControl, Utilities.GetLocalizedString("SPDocProperties"), Utilities.GetLocalizedString("SPDocProperties"), DockLocation.Right);

            m_windowContent.CanDockHorizontally = false;

            form.DoLayout();

            form.Show();
        }

        /// <summary>
        /// Closes the document properties dialog if its' currently open.
        /// </summary>
        public void DoCloseIfOpen()
        {
            //
            // Find out if there's not one already opened
            //
            WindowContent content = m_windowContent;
            if (null != content)
            {
                content.Close();
                // The field is cleared so a later FileChangeCallback does not rebuild a panel the
                // user closed.
                m_windowContent = null;
            }
        }

        /// <summary>
        /// The pane shows the ECInstances the PropertyManager returns for the given document.
        /// </summary>
        private ECPropertyPane createECPropertyPane(SPManagedDocument activeDocument)
        {
            ECFilterList ecfilters = new ECFilterList();
            ECInstanceListSet ecinstances = new ECInstanceListSet();

            Bentley.Properties.PropertyManager pm = Bentley.Properties.PropertyManager.Instance;
            ECInstanceList ecIl = pm.GetObjectProperties(activeDocument);
            ecinstances.Add(ecIl);

            ECPropertyPane pane = new ECPropertyPane(ecinstances, ecfilters, null, "SPDocProperties", true, false, false, "SPDocPropertiesState", 200);
            pane.Dock = DockStyle.Fill;

            return pane;
        }

        /// <summary>
        /// Creates a panel containing two buttons: "Update" and "Cancel".
        /// "Update" signals the application to modify the loaded design file with the changed properties
        /// and "Cancel" discards all the property changes and closes the dialog.
        /// </summary>
        /// <returns>Panel containing the buttons"</returns>
        private Panel createPanelWithButtons()
        {
            const int cx_buttonWidth = 75;
            const int cx_buttonHeight = 23;
            const int cx_buttonMargin = 10;
            const int cx_buttonGap = 10;
            const int cy_buttonAreaHeight = 40;

            Panel panel = new Panel();
            panel.Height = cy_buttonAreaHeight;
            panel.Dock = DockStyle.Bottom;

            updateBtn = new Button();
            updateBtn.Text = Utilities.GetLocalizedString("Update");
            updateBtn.Size = new Size(cx_buttonWidth, cx_buttonHeight);
            // panel.Width here is the panel's size before docking, so these positions are
            // provisional. OnResize recomputes them once the panel gets its real width. For a
            // 300-wide panel, Update sits at X = 300 - (75*2 + 10 + 10) = 130 and Cancel at X =
            // 300 - (75 + 10) = 215, leaving a 10 gap between them and a 10 margin on the right.
            updateBtn.Location = new System.Drawing.Point(panel.Width - (cx_buttonWidth * 2 + cx_buttonGap + cx_buttonMargin), cx_buttonMargin);
            updateBtn.Click += new EventHandler(OnUpdate);
            // Update starts disabled until NotifyUpdate sees a non-empty change set.
            updateBtn.Enabled = false;

            cancelBtn = new Button();
            cancelBtn.Size = new Size(cx_buttonWidth, cx_buttonHeight);
            cancelBtn.Text = Utilities.GetLocalizedString("Cancel");
            cancelBtn.Location = new System.Drawing.Point(panel.Width - (cx_buttonWidth + cx_buttonMargin), cx_buttonMargin);
            cancelBtn.Click += new EventHandler(OnCancel);

            panel.Resize += new EventHandler(OnResize);

            panel.Controls.Add(updateBtn);
            panel.Controls.Add(cancelBtn);

            return panel;
        }

        /// <summary>
        /// Event delegate to be invoked when 'Update' button is clicked.
        /// Updated design file's properties.
        /// </summary>
        /// <param name="sender">Panel containing the "Update" button</param>
        /// <param name="e">Arguments for this event</param>
        private void OnUpdate(System.Object sender, System.EventArgs e)
        {
            // Errors from the update are reported to the user and not propagated to the button's
            // click handler.
            try
            {
                SPManagedDocument activeDoc = Module1.GetActiveManagedDocument();
                if (activeDoc != null)
                {
                    ECOMProvider.UpdateDocumentPropertiesAndTitleBlocks(activeDoc, MSSession.TitleBlockChangeSet);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Utilities.GetLocalizedString("Caption_Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Update is disabled whether the update succeeded or raised an error. A further edit
            // is needed to enable it again.
            this.updateBtn.Enabled = false;
        }

        /// <summary>
        /// Event delegate to be invoked when 'Cancel' button is clicked.
        /// Discards the pending property changes and closes the dialog.
        /// </summary>
        /// <param name="sender">Panel containing the "Cancel" button</param>
        /// <param name="e">Arguments for this event</param>
        private void OnCancel(System.Object sender, System.EventArgs e)
        {
            //restore property of document and title block
            if (MSSession.TitleBlockChangeSet != null)
            {
                MSSession.TitleBlockChangeSet.Clear();
            }
            SPManagedDocument activeDoc = Module1.GetActiveManagedDocument();
            if (activeDoc != null)
            {
                // Clearing both change sets discards pending edits before the panel closes.
                // Otherwise Update could later apply them.
                activeDoc.DocPropertyChangeSet.Clear();
            }
            this.DoCloseIfOpen();
        }

        /// <summary>
        /// Subroutine of OnResize event delegate. 
        /// This event function is invoked whenever the panel is resized.
        /// </summary>
        /// <param name="sender">Panel where this event is invoked.</param>
        /// <param name="e">Arguments for this event</param>
        private void OnResize(System.Object sender, System.EventArgs e)
        {
            // These values must match the ones in createPanelWithButtons, or the buttons jump when
            // the panel is first resized.
            const int cx_buttonWidth = 75;
            const int cx_buttonMargin = 10;
            const int cx_buttonGap = 10;   // Gap between buttons - so you can't accidentally hit Cancel instead of Update.

            Point updateBtnLocation = new Point();
            updateBtnLocation.X =
                  (sender as Panel).Width   // Width of the panel
                - (cx_buttonWidth * 2       // size of buttons, both have the same size
                    + cx_buttonGap          // Gap between buttons
                    + cx_buttonMargin);     // Margin

            updateBtnLocation.Y = cx_buttonMargin;  // top margin

            updateBtn.Location = updateBtnLocation;

            Point cancelBtnLocation = new Point();
            cancelBtnLocation.X =
                  (sender as Panel).Width   // Width of the panel
                - (cx_buttonWidth           // size of button 
                    + cx_buttonMargin);     // Margin

            cancelBtnLocation.Y = updateBtnLocation.Y;       // Same Indentation as the Update button, so as to line up nicely.

            cancelBtn.Location = cancelBtnLocation;
        }

        /// <summary>
        /// Event Delegate to be invoke when a item in Properties changes
        /// </summary>
        /// <param name="sender">ECPropertyPane in which propeties are reset </param>
        /// <param name="e">Event arguments</param>
        private void NotifyUpdate(System.Object sender, System.EventArgs e)
        {
            SPManagedDocument activeDoc = Module1.GetActiveManagedDocument();

            // With no active document, only pending title block changes can enable Update.
            if ((activeDoc != null && 0 < activeDoc.DocPropertyChangeSet.Count) || 0 < MSSession.TitleBlockChangeSet.Count)
            {
                updateBtn.Enabled = true;
            }
            else
            {
                updateBtn.Enabled = false;
            }
        }

        #endregion
    }
}
