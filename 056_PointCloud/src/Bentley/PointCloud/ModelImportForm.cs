/*
 * Sets up the point-cloud import dialog. After building its controls, it opens a log that Dispose
 * later closes. It then places itself near the lower left of the open form named "MsApplication".
 * It loads the default import format before filling the format list, the model list and the tag
 * state. Both tag checkboxes are disabled when the configured NoTagging value is nonzero.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Bentley.Ustn.Element;
using Bentley.Interop.MicroStationDGN;
using Bentley.Ustn.PointCloud;
using System.Diagnostics.CodeAnalysis;
using Application = System.Windows.Forms.Application;

namespace Bentley.PointCloud
    {
    public partial class ModelImportForm : Form
        {
        private IPointCloudImportFormat CurrentFormat;
        private List<PointCloudFormat> Formats1;
        private PointCloudPropertyContainer UpdateCapable1;

        public ModelImportForm(ushort TagSetId)
            {
            InitializeComponent();
            Progress.Visible = false;
            this.Text = PointCloudApp.ImportTitle;
            // Properties shows its items in the same font as Headings.
            Properties.Font = Headings.Font;
            Log.Init("PointCloud-open-dialog.txt");
            Log.WriteLine("BACKTRACE:");
            Log.WriteLine(Log.Backtrace());
            Log.WriteLine("START:");

            Filename.Left = LineNumber.Right + 4;
            // The dialog sits 32 pixels in from the main window's left edge and 32 pixels above
            // its bottom edge.
            this.Left = Application.OpenForms["MsApplication"].Left + 32;
            this.Top = Application.OpenForms["MsApplication"].Bottom - Height - 32;

            CurrentFormat = PointCloudImporter.GetDefaultFormat();
            UpdateFormatList();
            BrowseModels.DialogResult = DialogResult.OK;
            UpdateModelList();
            UpdateStandardTag();
            bool NoTagging = 0 != PointCloudApp.Config.NoTagging;
            this.StandardTag.Enabled = !NoTagging;
            this.DefaultTag.Enabled = !NoTagging;                      
            }        
        }
    }
