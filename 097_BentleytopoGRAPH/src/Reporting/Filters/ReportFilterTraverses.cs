/*
 * Restricts a traverse report to the rows between two chosen point names. LoadObjects reads the
 * DataTable of the fifth report source and lists the PointName of every other row in one list
 * bound to both From and To combos. It also hides the second combo pair. Validation requires both
 * names to be in that list, distinct, and in From-then-To order. Filtering then removes rows from
 * that same DataTable in place and returns the original source list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.EditControls;
using CPControls;
using TortaTix;
using CPGraphic;

using Bentley.topoGRAPH.Dialogs.Roads;

using SysaNix;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public class ReportFilterTraverses : ReportFilterBaseFromTo
    {
        private System.ComponentModel.IContainer components;

        public ReportFilterTraverses() : base() {
			InitializeComponent();
		}

		protected override object Filtering(object o) {
            // Index 4 is the report source LoadObjects reads. Rows are removed from the live
            // table, so the report source itself changes rather than a copy.
            DataRowCollection auxList = ((DataTable)((CPReportDetails)((List<CPReportSource>)o)[4]).DataSource).Rows;

            // Rows before the first PointName equal to the From text are removed, then everything
            // after the first match of the To text at or after it. With rows A,B,C,D,E, From C and
            // To E: A and B go, index stops at 2 (E) and becomes 3, so nothing more is removed and
            // C,D,E remain. D stays even though the combo list omits it.
            while (auxList[0]["PointName"].ToString() != cboFrom1.Text)
                auxList.RemoveAt(0);

            int index = 0;
            while (auxList[index]["PointName"].ToString() != cboTo1.Text) index++;
            index++;

            while (index < auxList.Count)
                auxList.RemoveAt(index);

		    return o;
	    }

        public override void LoadObjects(List<CPReportSource> o) {
            cboChoice.Items.Clear();
            cboChoice.Items.Add(ReportFilterBaseStrings.Station, 1);
            cboChoice.SelectedValue = 1;
            // Only one mode exists, so the selector is locked at station.
            cboChoice.ReadOnly = true;

            var table = (DataTable)((CPReportDetails)o[4]).DataSource;
            // firstRecord flips on each row, so only rows 0, 2, 4 and so on are listed: rows
            // A,B,C,D,E give A,C,E.
            bool firstRecord = false;
            List<string> comboSource = new List<string>();
            foreach (DataRow item in table.Rows) {
                if (firstRecord) {
                    firstRecord = false;
                    continue;
                }
                
                comboSource.Add(item["PointName"].ToString());
                firstRecord = true;
            }

            // Both combos share one list, whose order Validation walks.
            cboFrom1.DataSource = comboSource;
            cboTo1.DataSource = comboSource;

            cboFrom2.Visible = false;
            cboTo2.Visible = false;
        }

        protected override Boolean Validation()
        {
            if (!((List<string>)cboFrom1.DataSource).Contains(cboFrom1.Text)) {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.From_option_invalid);
                return false;
            }

            if (!((List<string>)cboTo1.DataSource).Contains(cboTo1.Text)) {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.To_option_invalid);
                return false;
            }

            // Equal names are rejected here, so the loop below only has to show that To appears
            // after From.
            if (cboFrom1.Text == cboTo1.Text) {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }

            // genhareFrom turns on once the From name is reached, and To counts only when seen
            // from then on. With list A,C,E, From E and To A, A is passed before E, so
            // verifyToExisting stays false and the range is rejected.
            bool genhareFrom = false;
            bool verifyToExisting = false;
            foreach (string item in (List<string>)cboTo1.DataSource) {
                if (item == cboFrom1.Text)
                    genhareFrom = true;

                if (genhareFrom && item == cboTo1.Text)
                    verifyToExisting = true;
            }

            if (!verifyToExisting) {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Backspace passes. Any other key is dropped unless the text plus that character is
        /// contained in at least one listed point name. All four combos use this handler.
        /// </summary>
        private void ComboValidationProgressive_KeyPress(object sender, KeyPressEventArgs e) {
            UIComboBox combo = (UIComboBox)sender;

            char getChar = e.KeyChar;
            if (getChar.ToString() == "\b") {
                e.Handled = false;
                return;
            }

            string textInput = combo.Text + e.KeyChar;
            string getString = "";
            for (int cont = 0; cont < combo.Items.Count; cont++) {
                getString = (string)combo.Items[cont].DataRow;

                if (getString.Contains(textInput)) {
                    e.Handled = false;
                    return;
                }
            }

            e.Handled = true;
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // cboTo2
            // 
            this.cboTo2.Location = new System.Drawing.Point(142, 77);
            this.cboTo2.Size = new System.Drawing.Size(120, 23);
            this.cboTo2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationProgressive_KeyPress);
            // 
            // cboFrom2
            // 
            this.cboFrom2.Location = new System.Drawing.Point(142, 50);
            this.cboFrom2.Size = new System.Drawing.Size(120, 23);
            this.cboFrom2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationProgressive_KeyPress);
            // 
            // cboFrom1
            // 
            this.cboFrom1.Location = new System.Drawing.Point(142, 50);
            this.cboFrom1.Size = new System.Drawing.Size(120, 23);
            this.cboFrom1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationProgressive_KeyPress);
            // 
            // cboTo1
            // 
            this.cboTo1.Location = new System.Drawing.Point(142, 77);
            this.cboTo1.Size = new System.Drawing.Size(120, 23);
            this.cboTo1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationProgressive_KeyPress);
            // 
            // cboChoice
            // 
            this.cboChoice.Location = new System.Drawing.Point(142, 21);
            this.cboChoice.Size = new System.Drawing.Size(120, 23);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(19, 117);
            this.btnApply.Size = new System.Drawing.Size(112, 27);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(142, 117);
            this.btnCancel.Size = new System.Drawing.Size(120, 27);
            // 
            // ReportFilterTraverses
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(287, 158);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "ReportFilterTraverses";
            this.Text = "ReportFilterTraverses";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
