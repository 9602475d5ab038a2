/*
 * Shows a modal-style "Raster Save As Settings" window. The window wraps a native
 * RasterSaveAsSettings pointer in MRasterSaveAsSettings and edits it through a SaveAsPropertyPane.
 * The constructor creates the wrapper and the pane before InitializeComponent, which binds them
 * and adds OK and Cancel buttons. The help namespace and topic come from expanded configuration
 * variables.
 */
using System.Windows.Forms;

namespace Bentley.RasterManager
{
    public unsafe class SaveAsSettingsForm : Bentley.MicroStation.WinForms.Adapter
    {
        private System.ComponentModel.Container components              = null;
        /// <summary>
        /// Wraps the native settings passed to the constructor. The pane edits this wrapper.
        /// </summary>
        private MRasterSaveAsSettings           m_MRasterSaveAsSettings = null;
        private SaveAsPropertyPane              m_SaveAsPropertyPane;

        public unsafe SaveAsSettingsForm
            (
            Ustn.Raster.RasterSaveAsSettings* pRasterSaveAsSettings,
            bool allowFileTypeChange
            )
        {
            // Created before the try block, so a failure here throws without the form disposing
            // itself.
            m_MRasterSaveAsSettings                         = new MRasterSaveAsSettings(pRasterSaveAsSettings);

            bool success = false;
            try
            {
                // Must exist before InitializeComponent, which docks it and calls
                // SetRasterSaveAsSettings.
                m_SaveAsPropertyPane                        = new SaveAsPropertyPane(allowFileTypeChange);

                InitializeComponent();

                AbsolutePosition                            = true;
                AllowTransparency                           = false;
                SetHelpInfo(Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar("_USTN_HELPNAMESPACE"), Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar("_USTN_HELPTAG_RASTER_SAVEASSETTINGS"));
                // Uses the Name "SaveAsSettingsForm" set in InitializeComponent.
                AttachAsTopLevelForm(RasterManager.Get(), true, this.Name);

                success = true;
            }
            finally
            {
                // Releases a partly built form if any step above throws.
                if (!success)
                    this.Dispose (true);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                try
                {
                    if (components != null) 
                    {
                        components.Dispose ();
                    }
                }
                finally
                {
                    // The base Dispose call sits in a finally block, so it still runs if
                    // components.Dispose throws.
                    base.Dispose (true);
                }
            }
            else
                base.Dispose (false);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            //Resources
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof(SaveAsSettingsForm));

            m_SaveAsPropertyPane.Dock                       = DockStyle.Fill;

            m_SaveAsPropertyPane.SetRasterSaveAsSettings(m_MRasterSaveAsSettings);
            m_SaveAsPropertyPane.Size                       = new System.Drawing.Size(300, 400);

            System.Windows.Forms.Panel buttonsPanel         = new System.Windows.Forms.Panel();
            Button okButton                                 = new System.Windows.Forms.Button();
            Button cancelButton                             = new System.Windows.Forms.Button();

            //Ok Button
            resources.ApplyResources( okButton, "OkButton");
            okButton.DialogResult                           = System.Windows.Forms.DialogResult.OK;
            okButton.TabIndex                               = 1;
            okButton.Text                                   = RasterManager.GetLocalizedString ("Ok");
            okButton.Focus();

            //Cancel Button
            resources.ApplyResources( cancelButton, "CancelButton");
            cancelButton.DialogResult                       = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.TabIndex                           = 2;
            cancelButton.Text                               = RasterManager.GetLocalizedString ("Cancel");

            buttonsPanel.Size                               = new System.Drawing.Size(300,40);
            buttonsPanel.Dock                               = DockStyle.Bottom;
            buttonsPanel.SuspendLayout();
            buttonsPanel.Controls.Add(okButton);
            buttonsPanel.Controls.Add(cancelButton);
            buttonsPanel.ResumeLayout();

            //Init
            AutoScaleMode                                   = AutoScaleMode.Font;
            Name                                            = "SaveAsSettingsForm";
            Text                                            = RasterManager.GetLocalizedString("Raster Save As Settings");

            //Form cntrls etc.
            this.SuspendLayout();
            this.AcceptButton                               = okButton;
            this.CancelButton                               = cancelButton;
            this.Controls.Add(m_SaveAsPropertyPane);
            this.Controls.Add(buttonsPanel);

            this.ResumeLayout(false);

        }
        #endregion
    }
}
