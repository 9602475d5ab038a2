/*
 * Builds the point cloud export dialog: the constructor lays out the designer controls, fills the
 * upper panel with a property pane bound to the native export options, docks the form into the
 * host application and hooks Closing. When the options take the coordinate system from a file, an
 * OK close is refused until that pane reports its settings complete.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.PointCloud;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.MicroStation.WinForms;
using Bentley.ResourceManagement;

namespace Bentley.PointCloud
  {
  public unsafe partial class ExportForm : Adapter
    {
    PointCloudExportPropertyPane propertyPane;
    PointCloudExportOptionsExt* options;

    public ExportForm(PointCloudExportOptionsExt* pOpts)
      {
      InitializeComponent();
      this.Initialize(pOpts);

      base.AbsolutePosition = true;
      base.AllowTransparency = false;
      base.AttachAsTopLevelForm(PointCloudApp.AppObject, true, base.Name);
      this.Closing += new System.ComponentModel.CancelEventHandler(Form1_Closing);
      // Form1_Closing reads selectionMode through this pointer, so it must stay valid for as long
      // as the form can close.
      options = pOpts;
      }

    private void Initialize(PointCloudExportOptionsExt* pOpts)
      {
      propertyPane = new PointCloudExportPropertyPane();
      propertyPane.SetExportOptions(new MExportOptions(pOpts));
      propertyPane.Dock = System.Windows.Forms.DockStyle.Fill;
      this.propertyPanePanel.Controls.Add(propertyPane);
      this.Text = Bentley.PointCloud.Utilities.GetLocalizedString("Export Point Cloud");
      }

    /// <summary>Whether the dialog may close with OK: only when its settings are complete.</summary>
    private bool GetDialogCloseResult()
      {
      return propertyPane.IsComplete;
      }
    }
  }
