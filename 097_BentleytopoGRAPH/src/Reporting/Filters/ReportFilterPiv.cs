/*
 * Narrows a vertical-alignment PIV collection to a from/to range chosen by name. LoadObjects fixes
 * a single choice and binds one list of names to cboFrom2 and cboTo2. Validation checks that both
 * typed names exist and that From does not come after To. Filtering then copies the input and
 * trims the copy to the inclusive range, while a KeyPress handler limits typing in the two name
 * combos to text found in their items.
 */
using SysaNix;
using TortaTix.Roads.VerticalAlignment;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public class ReportFilterPiv : ReportFilterBaseFromTo
    {
        private double Interval;

        private IContainer components;

        public ReportFilterPiv(double interval)
        {
            this.InitializeComponent();
            this.Interval = interval;
        }

        /// <summary>
        /// Builds a new collection on the same vertical alignment and fills it with the input's
        /// PIVs, so the removals below shrink only the copy and the caller's collection keeps its
        /// length.
        /// </summary>
        protected override object Filtering(object o)
        {
            CPPivCollection obj = new CPPivCollection(((CPPivCollection)o).VAlignment);

            foreach (CPPiv p in (CPPivCollection)o)
            {
                obj.Add(p);
            }

            // Choice value 1 would leave the copy whole, but LoadObjects offers only value 2 and
            // makes the combo read-only, so the range is applied.
            if (int.Parse(cboChoice.SelectedValue.ToString()) != 1)
            {
                obj = this.FilteringByStaking(obj);
            }

            return obj;
        }

        public override void LoadObjects(List<CPReportSource> o)
        {
            this.cboChoice.Items.Clear();
            this.cboChoice.Items.Add(ReportFilterBaseStrings.Stake, 2);
            this.cboChoice.SelectedValue = 2;
            this.cboChoice.ReadOnly = true;

            List<string> obj = new List<string>();

            foreach (CPReportDetails reportSource in o)
            {
                if (reportSource != null)
                {
                    // Each non-null source adds one name, taken from row 0, column 1 of its
                    // DataTable; this source order is the range order used by ValidateByStake and
                    // FilteringByStaking.
                    obj.Add(((DataTable)reportSource.DataSource).Rows[0][1].ToString());
                }
            }

            cboFrom2.DataSource = obj;
            cboTo2.DataSource = obj;
        }

        protected override void ChangeFilter()
        {
            int index = int.Parse(this.cboChoice.SelectedValue.ToString());

            if (index == 1)
            {
                this.cboFrom2.Visible = false;
                this.cboTo2.Visible = false;
                this.cboFrom1.Visible = true;
                this.cboTo1.Visible = true;
            }
            else
            {
                this.cboFrom2.Visible = true;
                this.cboTo2.Visible = true;
                this.cboFrom1.Visible = false;
                this.cboTo1.Visible = false;
            }
        }

        protected override bool Validation()
        {
            if (this.cboChoice.SelectedItem == null)
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);

                return false;
            }

            // Choice 1 yields false with no message; any other value passes only if
            // ValidateByStake does.
            return int.Parse(this.cboChoice.SelectedValue.ToString()) != 1 && this.ValidateByStake();
        }

        private void ComboValidationStake_KeyPress(object sender, KeyPressEventArgs e)
        {
            Janus.Windows.EditControls.UIComboBox comboBox = (Janus.Windows.EditControls.UIComboBox)sender;

            if (e.KeyChar.ToString() == "\b")
            {
                e.Handled = false;
                return;
            }

            // A key is kept only if the current text plus that key appears anywhere inside some
            // item, not just at its start. For example, with items 0+020 and 0+040, typing 4 after
            // 0+0 gives 0+04 and is kept, while 9 gives 0+09 and is dropped.
            string strCompleteField = comboBox.Text + e.KeyChar.ToString();
            string dataRow = "";

            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                dataRow = (string)comboBox.Items[i].DataRow;
                if (dataRow.Contains(strCompleteField))
                {
                    e.Handled = false;
                    return;
                }
            }
            e.Handled = true;
        }

        private CPPivCollection FilteringByStaking(CPPivCollection pvis)
        {
            // Drops leading PIVs until the first is named like cboFrom2; names A,B,C,D,E with From
            // B and To D become B,C,D,E.
            while (pvis[0].Name != this.cboFrom2.Text)
            {
                pvis.RemoveAt(0);
            }

            int index = 0;

            while (pvis[index].Name != this.cboTo2.Text)
            {
                index++;
            }

            // Steps past To so it is kept; in the example index goes from 2 to 3 and E is removed,
            // leaving B,C,D.
            index++;

            while (index < pvis.Count)
            {
                pvis.RemoveAt(index);
            }

            return pvis;
        }

        private bool ValidateByStake()
        {
            List<string> lista = ((List<string>)this.cboFrom2.DataSource).ToList<string>();

            if (!lista.Contains(this.cboFrom2.Text))
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.From_option_invalid);

                return false;
            }

            lista = ((List<string>)this.cboTo2.DataSource).ToList<string>();

            if (!lista.Contains(this.cboTo2.Text))
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.To_option_invalid);

                return false;
            }

            // The names are walked in order: meeting From first accepts, and meeting To first
            // rejects because To precedes From. From equal to To is accepted because the From test
            // runs first.
            foreach (string str in lista)
            {
                if (str == this.cboFrom2.Text)
                {
                    return true;
                }

                if (str == this.cboTo2.Text)
                {
                    CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);

                    return false;
                }
            }

            return true;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReportFilterPiv));
            this.SuspendLayout();
            resources.ApplyResources(this.cboTo2, "cboTo2");
            this.cboTo2.KeyPress += new KeyPressEventHandler(this.ComboValidationStake_KeyPress);
            resources.ApplyResources(this.cboFrom2, "cboFrom2");
            this.cboFrom2.KeyPress += new KeyPressEventHandler(this.ComboValidationStake_KeyPress);
            resources.ApplyResources(this.cboFrom1, "cboFrom1");
            resources.ApplyResources(this.cboTo1, "cboTo1");
            resources.ApplyResources(this.cboChoice, "cboChoice");
            resources.ApplyResources(this.btnApply, "btnApply");
            resources.ApplyResources(this.btnCancel, "btnCancel");
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "ReportFilterPiv";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
