/*
 * Builds a two-tab preview from the control's resource file: the first tab hosts an
 * ECBrowserControl and the second a FilterOrRenameSchemaControl created with four null arguments.
 * Once the schema control fires its Load event, the handler calls its EdiatableConrolsVisibility
 * with false.
 */
using System;
using System.Windows.Forms;
using Bentley.ECObjects.Schema;
using Bentley.EC.Controls.ECBrowser;
using Bentley.EC.Controls.EditItem;
using Bentley.EC.Persistence.Query;
using Bentley.ECSystem.Repository;
using Bentley.EC.SchemaEvolution;
using Bentley.MicroStation.PublishDgn.Common;

namespace Bentley.MicroStation.PublishDgn.TransformationControls
{
    /// <summary>
    /// This UserControl will be a part of Preview Tab. It has two Tabs, one for iModel and the other for Schemas.
    /// </summary>
    public class PreviewControl : UserControl
    {
        private System.Windows.Forms.TabControl tabControlPreview;
        private System.Windows.Forms.TabPage tabPageIModel;
        private System.Windows.Forms.TabPage tabPageSchemas;
        private FilterOrRenameSchemaControl filterOrRenameSchemaControl1;
        private Bentley.EC.Controls.ECBrowserControl ecBrowserControl1;
        /// <summary>
        /// Nothing here assigns components, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public PreviewControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on the tab control, both pages and this control while children are
        /// added and resources applied, then resumed without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewControl));
            this.tabControlPreview = new System.Windows.Forms.TabControl();
            this.tabPageIModel = new System.Windows.Forms.TabPage();
            this.ecBrowserControl1 = new Bentley.EC.Controls.ECBrowserControl();
            this.tabPageSchemas = new System.Windows.Forms.TabPage();
            this.filterOrRenameSchemaControl1 = new FilterOrRenameSchemaControl(null, null, null, null);
            this.tabControlPreview.SuspendLayout();
            this.tabPageIModel.SuspendLayout();
            this.tabPageSchemas.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlPreview
            // 
            this.tabControlPreview.Controls.Add(this.tabPageIModel);
            this.tabControlPreview.Controls.Add(this.tabPageSchemas);
            resources.ApplyResources(this.tabControlPreview, "tabControlPreview");
            this.tabControlPreview.Name = "tabControlPreview";
            this.tabControlPreview.SelectedIndex = 0;
            // 
            // tabPageIModel
            // 
            this.tabPageIModel.Controls.Add(this.ecBrowserControl1);
            resources.ApplyResources(this.tabPageIModel, "tabPageIModel");
            this.tabPageIModel.Name = "tabPageIModel";
            this.tabPageIModel.UseVisualStyleBackColor = true;
            // 
            // ecBrowserControl1
            // 
            this.ecBrowserControl1.ActivateFirstTreeOnLoad = true;
            this.ecBrowserControl1.AllowDrop = true;
            resources.ApplyResources(this.ecBrowserControl1, "ecBrowserControl1");
            this.ecBrowserControl1.IsNewTreeCreationEnabled = true;
            this.ecBrowserControl1.IsRepositoryOptionsChangingEnabled = true;
            this.ecBrowserControl1.IsTreeDeletionEnabled = true;
            this.ecBrowserControl1.IsTreeSavingEnabled = true;
            this.ecBrowserControl1.Name = "ecBrowserControl1";
            // 
            // tabPageSchemas
            // 
            this.tabPageSchemas.Controls.Add(this.filterOrRenameSchemaControl1);
            resources.ApplyResources(this.tabPageSchemas, "tabPageSchemas");
            this.tabPageSchemas.Name = "tabPageSchemas";
            this.tabPageSchemas.UseVisualStyleBackColor = true;
            // 
            // filterOrRenameSchemaControl1
            // 
            resources.ApplyResources(this.filterOrRenameSchemaControl1, "filterOrRenameSchemaControl1");
            this.filterOrRenameSchemaControl1.Name = "filterOrRenameSchemaControl1";
            this.filterOrRenameSchemaControl1.Load += new System.EventHandler(this.filterOrRenameSchemaControl1_Load);
            // 
            // PreviewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlPreview);
            this.Name = "PreviewControl";
            this.tabControlPreview.ResumeLayout(false);
            this.tabPageIModel.ResumeLayout(false);
            this.tabPageSchemas.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Triggered when FilterOrRenameSchemaControl is loaded and used to enable or disable controls.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void filterOrRenameSchemaControl1_Load(object sender, EventArgs e)
        {
            // This runs when the child's Load event fires, not while InitializeComponent is
            // building it.
            this.filterOrRenameSchemaControl1.EdiatableConrolsVisibility(false);
        }
    }
}
