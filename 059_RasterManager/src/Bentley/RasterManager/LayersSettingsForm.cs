/*
 * Modal dialog that lists the layers of a native RasterLayers object in a checkbox list view and
 * turns each layer's display on or off in place. InitializeListView builds either five descriptive
 * columns or a single name column, depending on m_nbColumns. PopulateListView fills the rows
 * through whichever of the PDF or WMS layer info is present. Each check change is written straight
 * to the native object and marks the form modified. Apply runs the OK handler and refreshes the
 * view while the dialog stays open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Bentley.RasterManager;
using Bentley.MicroStation.WinForms;
using Bentley.Ustn.Raster;

namespace Bentley.RasterManager
{
/// <summary>
/// Summary description for LayersSettingsForm.
/// </summary>
public partial class LayersSettingsForm : Bentley.MicroStation.WinForms.Adapter
    {
    private System.ComponentModel.Container components = null;
    ListView m_listView;
    unsafe RasterLayers* m_rasterLayersP;
    uint m_nbColumns;
    /// <summary>
    /// Set only when a check change actually alters a layer's native display state.
    /// </summary>
    bool m_isModified;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayersSettingsForm));
        this.components = new System.ComponentModel.Container();
        this.Size = new System.Drawing.Size(450, 300);
        this.Text = "LayersSettingsForm";
        this.Name = "LayersSettingsForm";
        this.Text = RasterManager.GetLocalizedString ("Layer Display");

        this.Padding = new System.Windows.Forms.Padding(4);
        m_listView = new System.Windows.Forms.ListView();
        m_listView.Dock = System.Windows.Forms.DockStyle.Fill;
        m_listView.View = System.Windows.Forms.View.Details;
        m_listView.HideSelection = false;
        m_listView.MultiSelect = false;
        m_listView.FullRowSelect = true;
        m_listView.MultiSelect = true;
        m_listView.CheckBoxes = true;
        m_listView.ItemCheck +=new ItemCheckEventHandler(OnItemCheck);

        Button OkButton = new System.Windows.Forms.Button();
        Button ApplyButton = new System.Windows.Forms.Button();
        Button CancelButton = new System.Windows.Forms.Button();
        resources.ApplyResources(OkButton, "OkButton");
        OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        OkButton.TabIndex = 0;
        OkButton.Text = RasterManager.GetLocalizedString ("Ok");
        OkButton.Click +=new EventHandler(OkButtonClick);
        OkButton.Focus();
        resources.ApplyResources(ApplyButton, "ApplyButton");
        ApplyButton.TabIndex = 1;
        ApplyButton.Text = RasterManager.GetLocalizedString ("Apply");
        ApplyButton.Click +=new EventHandler(ApplyButtonClick);


        resources.ApplyResources(CancelButton, "CancelButton");
        CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        CancelButton.TabIndex = 3;
        CancelButton.Text = RasterManager.GetLocalizedString ("Cancel");
        
        FlowLayoutPanel buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
        buttonPanel.SuspendLayout();
        buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        buttonPanel.Size = new System.Drawing.Size(450, 30);
        buttonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
        buttonPanel.Controls.Add(CancelButton);
        buttonPanel.Controls.Add(ApplyButton);
        buttonPanel.Controls.Add(OkButton);
        buttonPanel.ResumeLayout();

        SuspendLayout();

        this.AcceptButton = OkButton;
        this.CancelButton = CancelButton;
        Controls.Add(m_listView);
        Controls.Add(buttonPanel);
        ResumeLayout(false);
        }//InitializeComponent


    private void InitializeListView()
        {
        // The multi-column branch fills slots 0 to 4, so it relies on m_nbColumns being five. Any
        // other case gets a single "Layer Name" column.
        System.Windows.Forms.ColumnHeader[] columnsArray = new System.Windows.Forms.ColumnHeader[m_nbColumns];
        if (m_nbColumns > 1)
            {
            columnsArray[0] = new System.Windows.Forms.ColumnHeader();
            columnsArray[0].Text = RasterManager.GetLocalizedString("Layer Title");
            columnsArray[0].Width = 100;
            
            columnsArray[1] = new System.Windows.Forms.ColumnHeader();
            columnsArray[1].Text = RasterManager.GetLocalizedString("Layer Name");
            columnsArray[1].Width = 100;
            
            columnsArray[2] = new System.Windows.Forms.ColumnHeader();
            columnsArray[2].Text = RasterManager.GetLocalizedString("Style Title");
            columnsArray[2].Width = 100;
            
            columnsArray[3] = new System.Windows.Forms.ColumnHeader();
            columnsArray[3].Text = RasterManager.GetLocalizedString("Style Name");
            columnsArray[3].Width = 100;

            columnsArray[4] = new System.Windows.Forms.ColumnHeader();
            columnsArray[4].Text = RasterManager.GetLocalizedString("Opaque");
            columnsArray[4].Width = 70;
            }
        else
            {
            columnsArray[0] = new System.Windows.Forms.ColumnHeader();
            columnsArray[0].Text = RasterManager.GetLocalizedString("Layer Name");
            columnsArray[0].Width = 100;
            }

        m_listView.Columns.AddRange(columnsArray);
        }

    private unsafe void PopulateListView()
        {
        m_listView.Items.Clear();

        uint numLayers = RasterLayersGetNumLayers (m_rasterLayersP);

        // PDF info takes precedence over WMS info. When neither exists, the list is left empty
        // after clearing.
        if (RasterLayersGetLayersInfoPDF (m_rasterLayersP) != null)
            {
            // PDF
            for (uint numLayer = 0; numLayer < numLayers; numLayer++)
                {
                AddLayerInfoPDF (numLayer);
                }
            }
        else if (RasterLayersGetLayersInfoWMS (m_rasterLayersP) != null)
            {
            // WMS
            for (uint numLayer = 0; numLayer < numLayers; numLayer++)
                {
                AddLayerInfoWMS (numLayer);
                }
            }  
        }

    /// <summary>
    /// ApplyButton has no DialogResult, so unlike OK the form stays open after the changes are
    /// applied and the view is redrawn.
    /// </summary>
    private void ApplyButtonClick(Object sender, EventArgs e)
        {
        OkButtonClick(sender, e);
        RasterManager.RefreshMSView (); 
        }

    private unsafe void OnItemCheck(Object sender, ItemCheckEventArgs ice)
        {
        bool isChecked = false;
        bool newIsChecked = false;
        // ItemCheck fires before the checkbox changes, so the native state is compared with the
        // requested one and only a real difference is written. For example, unchecking layer 2
        // while it is shown sets its display to false and marks the form modified.
        isChecked = RasterLayersIsDisplayed (m_rasterLayersP, (uint)ice.Index);

        // The NewValue from the ItemCheckEventArgs can be bogus, forcing it to MIXED state occasionally, 
        // so we convert it to checked or unchecked because we don't support PARTIAL/MIXED states
        newIsChecked = ice.NewValue==CheckState.Checked;

        if (newIsChecked != isChecked)
            {
            m_isModified = true;
            RasterLayersSetDisplay (m_rasterLayersP, (uint)ice.Index, newIsChecked);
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
                ReleaseResources();
                }
            finally
                {
                base.Dispose(disposing);
                }
            }
        else
            base.Dispose(disposing);
        }
    }
}
