/*
 * Shows one MRasterAttachOptions object in an AttachPropertyPane above an OK/Cancel button panel,
 * as a modal dialog. The constructor stores the options and lets InitializeComponent wrap them in
 * a one-item list for the pane. It then sets the adapter flags and help info and attaches the form
 * as a top-level form of RasterManager.Get(). Any exception during that setup disposes the
 * half-built form before it propagates.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bentley.RasterManager;
using Bentley.MicroStation.WinForms;

namespace Bentley.RasterManager
{
/// <summary>
/// Summary description for DefaultAttachSettingsForm.
/// </summary>
public class DefaultAttachSettingsForm : Bentley.MicroStation.WinForms.Adapter
    {
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Must be set before InitializeComponent runs, because that method applies resources to this
    /// object and hands it to the property pane.
    /// </summary>
    private MRasterAttachOptions m_pAttachOptions = null;
    private AttachPropertyPane props = null;

    public DefaultAttachSettingsForm(MRasterAttachOptions attachOptions)
        {
        m_pAttachOptions = attachOptions;

        // Stays false if any setup step throws, so the finally block disposes the form instead of
        // leaving a partly attached adapter behind.
        bool success = false;
        try
            {
            InitializeComponent();

            this.AbsolutePosition   = true;
            this.AllowTransparency  = false;
            this.Modal              = true;
            // The help namespace and topic are read from expanded configuration variables.
            this.SetHelpInfo( Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar("_USTN_HELPNAMESPACE"), Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar("_USTN_HELPTAG_RASTER_DEFAULTATTACHMENTOPTIONS") );

            this.AttachAsTopLevelForm(RasterManager.Get(), true, Name);
            success = true;
            }
        finally
            {
            if (!success)
                this.Dispose(true);
            }
        }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
        {
        if( disposing )
            {
            try
                {
                if (components != null) 
                    components.Dispose();
                }
            finally
                {
                base.Dispose(disposing);
                }
            }
        else
            base.Dispose(disposing);
        }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
        {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultAttachSettingsForm));
        this.props = new AttachPropertyPane(true);
        this.props.Dock = System.Windows.Forms.DockStyle.Fill;
        ArrayList list = new ArrayList();
        list.Add(m_pAttachOptions);
        resources.ApplyResources(m_pAttachOptions, "m_pAttachOptions");
        this.props.SetAttachOptionsList(list);
        
        System.Windows.Forms.Button OkButton = new System.Windows.Forms.Button();
        System.Windows.Forms.Button CancelButton = new System.Windows.Forms.Button();
        resources.ApplyResources(OkButton, "OkButton");
        OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        OkButton.TabIndex = 1;
        OkButton.Text = RasterManager.GetLocalizedString ("Ok");
        OkButton.Focus();
        resources.ApplyResources(CancelButton, "CancelButton");
        CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        CancelButton.TabIndex = 2;
        CancelButton.Text = RasterManager.GetLocalizedString ("Cancel");
        System.Windows.Forms.Panel buttonPanel = new System.Windows.Forms.Panel();
        resources.ApplyResources(buttonPanel, "pButtonPanel");
        buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        buttonPanel.SuspendLayout();
        
        this.AcceptButton = OkButton;
        this.CancelButton = CancelButton;
        
        buttonPanel.Controls.Add(OkButton);
        buttonPanel.Controls.Add(CancelButton);
        buttonPanel.ResumeLayout();
        ///
        /// DefaultAttachSettingsForm
        ///
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Name = "DefaultAttachSettingsForm";
        this.Text = RasterManager.GetLocalizedString ("Default Raster Attachment Options");
        this.SuspendLayout();

        this.Controls.Add(this.props);
        this.Controls.Add(buttonPanel);
        this.ResumeLayout(false);

        }
    #endregion

    }
}
