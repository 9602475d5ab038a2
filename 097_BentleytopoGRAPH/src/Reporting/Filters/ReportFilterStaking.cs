/*
 * Trims a staking report grid to a contiguous run of TagStake entries, chosen by progressive value
 * or by stake name. LoadObjects fills the mode selector with 1 (progressive) and 2 (stake), and
 * binds one TagStake list from the first report source to both From/To combo pairs. ChangeFilter
 * shows only the pair for the current mode. Validation checks that both typed values exist in that
 * list and that From does not come after To, which the trimming loops in Filtering depend on.
 * Filtering trims a copy of the grid's list and returns it in a new grid.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;

using Bentley.topoGRAPH.Dialogs.Roads;
using CPControls;
using SysaNix;
using Janus.Windows.EditControls;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public class ReportFilterStaking : ReportFilterBaseFromTo
    {
        /// <summary>
        /// Not assigned in InitializeComponent, so it stays null and Dispose only runs the base
        /// disposal.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public ReportFilterStaking() : base() {
			InitializeComponent();
		}

        /// <summary>
        /// The incoming list is copied entry by entry, so the trimming below removes entries only
        /// from the copy while the TagStake objects themselves are shared. The returned grid reuses
        /// the original RootTable, so its columns are unchanged.
        /// </summary>
        protected override object Filtering(object o) {
		    CPGridEX grid = (CPGridEX)o;
		    CPGridEX gridEx = new CPGridEX();
			
            gridEx.RootTable = grid.RootTable;

		    BindingList<TagStake> newList = new BindingList<TagStake>();
            foreach (TagStake list in (BindingList<TagStake>)grid.DataSource) {
                newList.Add(list);
            }
            // Mode 1 trims by progressive value through cboFrom1/cboTo1; any other value trims by
            // stake name through cboFrom2/cboTo2.
            if (int.Parse(cboChoice.SelectedValue.ToString()) == 1)
                newList = FilteringByProgressive(newList);
            else
                newList = FilteringByStaking(newList);

		    gridEx.DataSource = newList;
		    return gridEx;
	    }

	    public override void LoadObjects(List<CPReportSource> o) {
            cboChoice.Items.Clear();
            cboChoice.Items.Add(ReportFilterBaseStrings.Progressive, 1);
            cboChoice.Items.Add(ReportFilterBaseStrings.Stake, 2);
            // Selecting value 1 makes progressive the starting mode.
            cboChoice.SelectedValue = 1;

            // All four range combos bind to this one list, so their item order is the list order
            // that both validators and both filtering loops walk.
            BindingList<TagStake> comboSource = (BindingList<TagStake>)((CPReportDetails)o[0]).DataSource;
            cboFrom2.DataSource = comboSource;
            cboTo2.DataSource = comboSource;

            cboFrom1.DataSource = comboSource;
            cboTo1.DataSource = comboSource;

            // Set 1 shows and matches the Progressive property and set 2 the Name property; the
            // two KeyPress handlers read the same properties.
            cboFrom1.DisplayMember = cboTo1.DisplayMember = "Progressive";
            cboFrom1.ValueMember = cboTo1.ValueMember = "Progressive";

            cboFrom2.DisplayMember = cboTo2.DisplayMember = "Name";
            cboFrom2.ValueMember = cboTo2.ValueMember = "Name";
        }

        /// <summary>
        /// Both pairs sit at the same positions on the form, so switching visibility swaps which
        /// pair occupies the From and To rows.
        /// </summary>
        protected override void ChangeFilter()
        {
            var flag = int.Parse(cboChoice.SelectedValue.ToString()) == 1;
            
            cboFrom2.Visible = !flag;
            cboTo2.Visible = !flag;
            cboFrom1.Visible = flag;
            cboTo1.Visible = flag;
        }

        protected override Boolean Validation() {
            // Having no mode chosen is reported as an invalid range.
            if (cboChoice.SelectedItem == null) {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }

            if (int.Parse(cboChoice.SelectedValue.ToString()) == 1)
                return ValidateByProgressive();
            else
                return ValidateByStake();
        }

        /// <summary>
        /// Backspace always passes. Any other key is dropped unless the current text plus that
        /// character appears within at least one stake name. With names "ST10" and "ST12", typing
        /// "1" after "ST" gives "ST1", which matches; typing "9" gives "ST9", which is blocked.
        /// </summary>
        private void ComboValidationStake_KeyPress(object sender, KeyPressEventArgs e) {
            UIComboBox combo = (UIComboBox)sender;
            
            char getChar = e.KeyChar;
            if (getChar.ToString() == "\b") {
                e.Handled = false;
                return;
            }

            string textInput = combo.Text + e.KeyChar;
            string getString = "";
            for (int cont = 0; cont < combo.Items.Count; cont++) {
                getString = ((TagStake)combo.Items[cont].DataRow).Name.ToString();
                
                if (getString.Contains(textInput)) {
                    e.Handled = false;
                    return;
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Same rule as the stake handler, applied to each entry's Progressive text. With values 10
        /// and 105, text "10" plus "5" gives "105" and is allowed, while "3" gives "103" and is
        /// blocked.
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
                getString = ((TagStake)combo.Items[cont].DataRow).Progressive.ToString();

                if (getString.Contains(textInput)) {
                    e.Handled = false;
                    return;
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Drops entries from the front until one is named like cboFrom2's text. It then finds the
        /// first name equal to cboTo2's text at or after that entry and removes everything past it.
        /// With names A,B,C,D, From B and To C: A is removed, index stops at 1 (C), becomes 2, and
        /// D is removed, leaving B,C. The loops expect both names to be present with From not after
        /// To, which ValidateByStake checks.
        /// </summary>
        private BindingList<TagStake> FilteringByStaking(BindingList<TagStake> newList) {
            while (newList[0].Name != cboFrom2.Text)
                newList.RemoveAt(0);
            int index = 0;
            while (newList[index].Name != cboTo2.Text) index++; index++;
            while (index < newList.Count)
                newList.RemoveAt(index);

            return newList;
        }

        /// <summary>
        /// Same trimming as FilteringByStaking, matching the string form of each Progressive value
        /// against the From and To combo texts.
        /// </summary>
        private BindingList<TagStake> FilteringByProgressive(BindingList<TagStake> newList) {
            while (newList[0].Progressive.Value.ToString() != cboFrom1.Text)
                newList.RemoveAt(0);
            int index = 0;
            while (newList[index].Progressive.Value.ToString() != cboTo1.Text) index++; index++;
            while (index < newList.Count)
                newList.RemoveAt(index);

            return newList;
        }

        private Boolean ValidateByStake() {
            // The typed text must equal a stake name exactly, not just contain part of one as the
            // key-press filter allows.
            if (!((BindingList<TagStake>)cboFrom2.DataSource).ToList().Select(e => e.Name).Contains(cboFrom2.Text)) {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.From_option_invalid);
                return false;
            }
            
            if (!((BindingList<TagStake>)cboTo2.DataSource).ToList().Select(e => e.Name).Contains(cboTo2.Text)) {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.To_option_invalid);
                return false;
            }

            // cboTo1 is bound to the same list as cboTo2 in LoadObjects. Whichever selected item
            // is met first decides the result. From first, or From and To being the same entry,
            // passes. To first means a reversed range and is rejected.
            foreach (TagStake item in (BindingList<TagStake>)cboTo1.DataSource) {
                if (item == (TagStake)cboFrom2.SelectedItem.DataRow) {
                    return true;
                }
                else if (item == (TagStake)cboTo2.SelectedItem.DataRow) {
                    CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each text must parse as a double and equal some entry's Progressive value numerically;
        /// the range order is then checked as in ValidateByStake.
        /// </summary>
        private Boolean ValidateByProgressive() {
            double teste = 0;
            if (!double.TryParse(cboFrom1.Text, out teste) || 
                !((BindingList<TagStake>)cboFrom1.DataSource).ToList().Select(e => e.Progressive.Value).Contains(double.Parse(cboFrom1.Text))) {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.From_option_invalid);
                return false;
            }

            if (!double.TryParse(cboTo1.Text, out teste) || 
                !((BindingList<TagStake>)cboTo1.DataSource).ToList().Select(e => e.Progressive.Value).Contains(double.Parse(cboTo1.Text))) {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.To_option_invalid);
                return false;
            }

            foreach (TagStake item in (BindingList<TagStake>)cboTo1.DataSource) {
                if (item == (TagStake)cboFrom1.SelectedItem.DataRow) {
                    return true;
                }
                else if (item == (TagStake)cboTo1.SelectedItem.DataRow) {
                    CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                    return false;
                }
            }

            return true;
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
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
            this.cboTo2.Size = new System.Drawing.Size(120, 21);
            this.cboTo2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationStake_KeyPress);
            // 
            // cboFrom2
            // 
            this.cboFrom2.Location = new System.Drawing.Point(142, 50);
            this.cboFrom2.Size = new System.Drawing.Size(120, 21);
            this.cboFrom2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationStake_KeyPress);
            // 
            // cboFrom1
            // 
            this.cboFrom1.Location = new System.Drawing.Point(142, 50);
            this.cboFrom1.Size = new System.Drawing.Size(120, 21);
            this.cboFrom1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationProgressive_KeyPress);
            // 
            // cboTo1
            // 
            this.cboTo1.Location = new System.Drawing.Point(142, 77);
            this.cboTo1.Size = new System.Drawing.Size(120, 21);
            this.cboTo1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationProgressive_KeyPress);
            // 
            // cboChoice
            // 
            this.cboChoice.Location = new System.Drawing.Point(142, 21);
            this.cboChoice.Size = new System.Drawing.Size(120, 21);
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
            // ReportFilterStaking
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(287, 158);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "ReportFilterStaking";
            this.Text = "ReportFilterStaking";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion        
    }
}
