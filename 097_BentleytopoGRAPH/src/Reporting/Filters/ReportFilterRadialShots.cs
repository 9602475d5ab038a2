/*
 * Lets the user choose radial-shot stations in a checkbox tree and keeps only the checked ones in
 * the report data. LoadObjects builds one node per station of the document's first radial-shot set
 * and does not use its argument. Validation requires at least one checked node. Filtering copies
 * the input stations and removes those whose node, matched by position, is unchecked; two buttons
 * check or clear every node.
 */
using SysaNix;
using TortaTix.Surveying;
using CPGraphic;
using CPGraphic.Document;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public class ReportFilterRadialShots : ReportFilterBase
    {
        private IContainer components;

        private Janus.Windows.EditControls.UIButton btnCheckAll;

        private Janus.Windows.EditControls.UIButton btnCheckClear;

        private TreeView treeSessions;

        private CPGraphDoc GraphDoc { get; set; }

        public ReportFilterRadialShots(CPGraphDoc graphDoc)
        {
            this.InitializeComponent();
            this.GraphDoc = graphDoc;
        }

        protected override object Filtering(object o)
        {
            CPRadialShotStationCollection obj = new CPRadialShotStationCollection();

            foreach (CPRadialShotStation stati in (CPRadialShotStationCollection)o)
            {
                obj.Add(stati);
            }

            // num counts the removals so far, so i - num maps tree position i to its shifted place
            // in the shrinking copy. For example, with four stations and nodes 1 and 2 unchecked,
            // i=1 removes index 1 and i=2 removes index 1 again, leaving stations 0 and 3.
            int num = 0;

            for (int i = 0; i < this.treeSessions.Nodes.Count; i++)
            {
                if (!this.treeSessions.Nodes[i].Checked)
                {
                    obj.RemoveAt(i - num);
                    num++;
                }
            }

            return obj;
        }

        public override void LoadObjects(List<CPReportSource> o)
        {
            // The document is cast to a survey field book, and only the stations of its first
            // radial-shot set are listed, in their collection order.
            CPGraphDocSurveyFieldBook cPGraphDocSurveyFieldBook = this.GraphDoc as CPGraphDocSurveyFieldBook;

            CPRadialShotStationCollection stations = cPGraphDocSurveyFieldBook.RadialShots[0].Stations;

            this.treeSessions.Nodes.Clear();

            foreach (CPRadialShotStation item in stations)
            {
                TreeNode treeNode = new TreeNode
                {
                    Name = item.Name,
                    Text = item.Name
                };

                this.treeSessions.Nodes.Add(treeNode);
            }

            this.treeSessions.Refresh();
        }

        protected override bool Validation()
        {
            // One checked node is enough to pass.
            foreach (TreeNode noco in treeSessions.Nodes)
            {
                if (noco.Checked)
                {
                    return true;
                }
            }

            CPUserMessage.ShowWarning(ReportFilterBaseStrings.No_station_selected);

            return false;
        }

        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode noco in this.treeSessions.Nodes)
            {
                noco.Checked = true;
            }
        }

        private void btnCheckClear_Click(object sender, EventArgs e)
        {
            foreach (TreeNode noco in this.treeSessions.Nodes)
            {
                noco.Checked = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReportFilterRadialShots));
            this.btnCheckAll = new Janus.Windows.EditControls.UIButton();
            this.btnCheckClear = new Janus.Windows.EditControls.UIButton();
            this.treeSessions = new TreeView();
            this.SuspendLayout();
            resources.ApplyResources(this.btnApply, "btnApply");
            resources.ApplyResources(this.btnCancel, "btnCancel");
            resources.ApplyResources(this.btnCheckAll, "btnCheckAll");
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.btnCheckAll.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnCheckAll.Click += new EventHandler(this.btnCheckAll_Click);
            resources.ApplyResources(this.btnCheckClear, "btnCheckClear");
            this.btnCheckClear.Name = "btnCheckClear";
            this.btnCheckClear.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.btnCheckClear.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnCheckClear.Click += new EventHandler(this.btnCheckClear_Click);
            resources.ApplyResources(this.treeSessions, "treeSessions");
            this.treeSessions.CheckBoxes = true;
            this.treeSessions.Name = "treeSessions";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.treeSessions);
            this.Controls.Add(this.btnCheckClear);
            this.Controls.Add(this.btnCheckAll);
            this.Name = "ReportFilterRadialShots";
            this.Controls.SetChildIndex(this.btnApply, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnCheckAll, 0);
            this.Controls.SetChildIndex(this.btnCheckClear, 0);
            this.Controls.SetChildIndex(this.treeSessions, 0);
            this.ResumeLayout(false);
        }
    }
}
