/*
 * Restricts a report's stake collection to the stakes between a From and a To stake that the user
 * picks from two combos. LoadObjects fills both combos from the Stake column of the first report
 * source and locks the choice combo to its single Stake option. The KeyPress handler limits typing
 * to text found in the list. ValidateByStake checks that both picks exist and that From does not
 * come after To. Filtering then parses both texts into progressives and cuts the collection to the
 * stakes nearest them.
 */
using Bentley.MicroStation;
using Bentley.Windowing;
using SysaNix;
using CPControls;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Surveying;
using Janus.Windows.EditControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public partial class ReportFilterStakingGrade : ReportFilterBaseFromTo
    {
        /// <summary>
        /// Passed with Km3 notation to CPStakeFormatter.Parse whenever combo text is turned into a
        /// progressive.
        /// </summary>
        private double Interval;

        public ReportFilterStakingGrade(double interval)
        {
            InitializeComponent();
            Interval = interval;
        }

        #region Herdado

        /// <summary>
        /// Trims the given collection in place and returns the same instance.
        /// </summary>
        protected override object Filtering(object o)
        {
            CPStakeCollection o1 = (CPStakeCollection)o;
            o1 = this.FilteringByStaking(o1);
            return o1;
        }

        /// <summary>
        /// Carrega os combos que dependem do filtro escolhido.
        /// </summary>
        /// <param name="o">Lista de fontes do relatório; a primeira contém
        /// a tabela com as estacas.</param>
        public override void LoadObjects(List<CPReportSource> o)
        {
            // With only Stake offered and the combo locked, ChangeFilter keeps cboFrom2/cboTo2
            // visible and Validation goes to ValidateByStake.
            cboChoice.Items.Clear();
            cboChoice.Items.Add(ReportFilterBaseStrings.Stake, (int)ReportFilterStakingGradeTypes.Stake);
            cboChoice.SelectedValue = (int)ReportFilterStakingGradeTypes.Stake;
            cboChoice.ReadOnly = true;

            DataTable Dados = (DataTable)((CPReportDetails)o[0]).DataSource;

            DataRowCollection Linhas = Dados.Rows;
            List<string> Estacas = new List<string>();
            foreach (DataRow r in Linhas)
            {
                Estacas.Add(r["Stake"].ToString());
            }
            // Both combos are bound to one list instance in row order; ValidateByStake depends on
            // that order.
            cboFrom2.DataSource = Estacas;
            cboTo2.DataSource = Estacas;
        }



        /// <summary>
        /// The ID choice shows cboFrom1/cboTo1; any other value shows cboFrom2/cboTo2.
        /// </summary>
        protected override void ChangeFilter()
        {
            bool Choice = (int.Parse(this.cboChoice.SelectedValue.ToString())
                == (int)ReportFilterStakingGradeTypes.ID);
            this.cboFrom2.Visible = !Choice;
            this.cboTo2.Visible = !Choice;
            this.cboFrom1.Visible = Choice;
            this.cboTo1.Visible = Choice;
        }

        /// <summary>
        /// A null selection warns Invalid_range and fails, any non-ID choice defers to
        /// ValidateByStake, and the ID choice returns false without a message.
        /// </summary>
        protected override bool Validation()
        {
            if (cboChoice.SelectedItem == null)
            {
                SysaNix.CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }

            if (int.Parse(this.cboChoice.SelectedValue.ToString()) != (int)ReportFilterStakingGradeTypes.ID)
            {
                //Validar Estacas
                return this.ValidateByStake();

            }

            return false;
        }

        #endregion

        /// <summary>
        /// Backspace always passes. Any other key is accepted only if the text with that key
        /// appended appears anywhere inside some list item, not only at its start. Typing "2" after
        /// "0+0" is accepted when "0+020" is listed.
        /// </summary>
        private void ComboValidationStake_KeyPress(object sender, KeyPressEventArgs e)
        {
            UIComboBox combo = (UIComboBox)sender;

            if (e.KeyChar.ToString() == "\b")
            {
                e.Handled = false;
                return;
            };

            string word = combo.Text + e.KeyChar.ToString();
            string item = "";

            for (int i = 0; i < combo.Items.Count; i++)
            {
                item = (string)combo.Items[i].DataRow;
                if (item.Contains(word))
                {
                    e.Handled = false;
                    return;
                }
            }
            e.Handled = true;
        }

        private CPStakeCollection FilteringByStaking(CPStakeCollection stakes)
        {
            double from = (CPStakeFormatter.Parse(cboFrom2.Text, StakingNotation.Km3, this.Interval));
            double to = (CPStakeFormatter.Parse(cboTo2.Text, StakingNotation.Km3, this.Interval));

            // Drops leading stakes until the first one is the stake closest to From. With progressives 0,20,40,60
            // and From=20, this leaves 20,40,60.
            int first = IndexOfNearest(stakes, from);
            while (first > 0)
            {
                stakes.RemoveAt(0);
                first--;
            }

            // The To stake is looked up in the already trimmed list. Continuing the example with
            // To=40, i is 1, so everything from index 2 goes, leaving 20,40.
            int i = IndexOfNearest(stakes, to);

            i++;
            // Removing repeatedly at i drops every stake after the one nearest To. On an empty
            // collection i becomes 1 and nothing is removed.
            while (i < stakes.Count)
            {
                stakes.RemoveAt(i);
            }

            return stakes;
        }

        /// <summary>
        /// The index of the first stake whose progressive is closest to the one given.
        /// </summary>
        private static int IndexOfNearest(CPStakeCollection stakes, double progressive)
        {
            // The strict comparison keeps the earliest stake on ties: for 0,20,40 and target 10,
            // index 0 wins. An empty or one-item collection gives 0.
            int nearest = 0;
            for (int k = 1; k < stakes.Count; k++)
            {
                if (Math.Abs(stakes[k].Progressive.Value - progressive) < Math.Abs(stakes[nearest].Progressive.Value - progressive)) nearest = k;
            }
            return nearest;
        }

        private bool ValidateByStake()
        {
            // An exact text match against the bound list is required, so partially typed text
            // fails here.
            if (!((List<string>)cboFrom2.DataSource).ToList().Contains(cboFrom2.Text))
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.From_option_invalid);
                return false;
            }

            if (!((List<string>)cboTo2.DataSource).ToList().Contains(cboTo2.Text))
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.To_option_invalid);
                return false;
            }

            // Scans the stakes in order. Meeting From first, including when From equals To,
            // passes; meeting To first fails. With 0+000,0+020,0+040, From 0+040 and To 0+020, the
            // scan reaches 0+020 first and warns Invalid_range.
            foreach (string i in (List<string>)cboTo2.DataSource)
            {
                if (i == cboFrom2.Text) return true;
                if (i == cboTo2.Text)
                {
                    CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                    return false;
                }
            }
            return true;

        }
    }


}
