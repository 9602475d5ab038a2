/*
 * Narrows one survey station's sighted points to a contiguous range picked in the From and To
 * combo boxes. LoadObjects fills both boxes with the point names of the station given to the
 * constructor, fixes the choice box to the point option and hides the first pair of boxes.
 * Validation checks that both names are in the list and that To does not come before From.
 * Filtering then copies the incoming collection and trims it to that inclusive range. Filtering
 * expects both names to be present, since its loops stop only on a match.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SysaNix;
using TortaTix;
using TortaTix.Surveying;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public class ReportFilterFieldBookStation : ReportFilterBaseFromTo
    {
        private CPSurveyStation surveyStation;
        private System.ComponentModel.IContainer components;
        //********************************************************************
        // Constructor
        //********************************************************************
        public ReportFilterFieldBookStation(object surveystation)
        {
            InitializeComponent();
            surveyStation = (CPSurveyStation)surveystation;
        }
        protected override object Filtering(object o)
        {
            // Items go into a new collection, so the removals below leave the caller's collection
            // unchanged.
            CPSurveySightedPointTSCollection _s = new CPSurveySightedPointTSCollection();
            foreach (CPSurveySightedPointTS _item in (CPSurveySightedPointTSCollection)o)
            {
                _s.Add(_item);
            }

            // Drops leading points until the first one is From. With points A, B, C, D, From B and
            // To C, this removes A.
            while (_s[0].Name.ToString() != cboFrom2.Text)
            {
                _s.RemoveAt(0);
            }

            int i = 0;
            // Finds the index of To; in the example C sits at index 1.
            while (_s[i].Name.ToString() != cboTo2.Text)
            {
                i++;
            }

            // Steps past To so that it is kept. Removing from index 2 to the end leaves B and C.
            i++;
            while (i < _s.Count)
            {
                _s.RemoveAt(i);
            }
            return _s;
        }
        public override void LoadObjects(List<CPReportSource> o)
        {
            // Validando o tipo de formulário do relatório
            cboChoice.Items.Clear();
            cboChoice.Items.Add(ReportFilterBaseStrings.Point, 2);
            cboChoice.SelectedValue = 2;
            cboChoice.ReadOnly = true;
            // Preenchendo os combo boxes
            CPSurveyStation s = this.surveyStation;
            List<string> _pns = new List<string>();
            foreach (CPSurveySightedPointTS item in s.SightedPoints)
	        {
                _pns.Add(item.Name);
	        }
            cboFrom2.DataSource = _pns;
            // Each box gets its own list copy; two boxes bound to one list would share a single
            // current position and move together.
            cboTo2.DataSource = new List<string>(_pns);
            // ocultando combos não utilizados
            cboFrom1.Visible = false;
            cboTo1.Visible = false;
        }
        protected override bool Validation()
        {
            if (!((List<string>)cboFrom2.DataSource).Contains(cboFrom2.Text))
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.From_option_invalid);
                return false;
            }

            if (!((List<string>)cboTo2.DataSource).Contains(cboTo2.Text))
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.To_option_invalid);
                return false;
            }
            
            // Walks the names in order. Reaching From first means To is at or after it, and when
            // the two are equal the From check wins. Reaching To first means the range is
            // reversed.
            foreach (string item in (List<string>)cboTo2.DataSource)
            {
                if (item == cboFrom2.Text)
                {
                    break;
                }

                if (item == cboTo2.Text)
                {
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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Bentley.topoGRAPH.Reporting.Filters.ReportFilterFieldBookStation));
            this.SuspendLayout();
            // 
            // cboTo2
            // 
            resources.ApplyResources(this.cboTo2, "cboTo2");
            // 
            // cboFrom2
            // 
            resources.ApplyResources(this.cboFrom2, "cboFrom2");
            // 
            // cboFrom1
            // 
            resources.ApplyResources(this.cboFrom1, "cboFrom1");
            // 
            // cboTo1
            // 
            resources.ApplyResources(this.cboTo1, "cboTo1");
            // 
            // cboChoice
            // 
            resources.ApplyResources(this.cboChoice, "cboChoice");
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // ReportFilterFieldBookStation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ReportFilterFieldBookStation";
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
    }
}
