/*
 * Lets the user create a subdivision of a stakeout, or rename and redescribe an existing one. Load
 * fills the fields from a given subdivision and locks its numeric values. The OK handler validates
 * the input, then either updates the existing subdivision's text or builds a new one and has the
 * stakeout subdivide it. Callers read Subdivision after the dialog closes.
 */
using System;
using System.Windows.Forms;
using SysaNix;
using TortaTix.General;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.Document;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    public partial class DlgSubdivision : DlgParent
    {
        /// <summary>
        /// Null in create mode until OK succeeds; reset to null if subdividing fails.
        /// </summary>
        public CPSubdivision Subdivision { get; private set; }
        private CPStakeout stakeout;

        /// <summary>
        /// A null subdivision opens the dialog in create mode.
        /// </summary>
        public DlgSubdivision(CPStakeout stakeout, CPSubdivision subdivision = null)
        {
            InitializeComponent();

            Subdivision = subdivision;
            this.stakeout = stakeout;
        }

        private void CPSubdivision_Load(object sender, EventArgs e)
        {
            editInitialProgressive.DecimalDigits = 3;
            editEndProgressive.DecimalDigits = 3;
            editInterval.DecimalDigits = 3;

            if (Subdivision != null)
            {
                editName.Text = Subdivision.Name;
                editDescription.Text = Subdivision.Description;
                editInterval.RealValue = Subdivision.Interval;
                editInitialProgressive.RealValue = Subdivision.InitialProgressive;
                editEndProgressive.RealValue = Subdivision.EndProgressive;

                // Range and interval of an existing subdivision are fixed; OK saves only its name
                // and description.
                editInterval.ReadOnly = true;
                editInitialProgressive.ReadOnly = true;
                editEndProgressive.ReadOnly = true;
                Text = DlgSubdivisionStrings.String1 + " " + stakeout.Name;
            }
            else
            {
                Text = DlgSubdivisionStrings.String2 + " " + stakeout.Name;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            string name = editName.Text;

            // The first failed check shows its message and keeps the dialog open. For example,
            // start 0, end 100 and interval 20 pass all four checks.
            if (name.Length < 1)
            {
                CPUserMessage.ShowError(DlgSubdivisionStrings.String3);
                return;
            }

            double initialProgressive = editInitialProgressive.RealValue;
            if (initialProgressive < 0)
            {
                CPUserMessage.ShowError(DlgSubdivisionStrings.String4);
                return;
            }

            double endProgressive = editEndProgressive.RealValue;
            if (endProgressive <= 0)
            {
                CPUserMessage.ShowError(DlgSubdivisionStrings.String5);
                return;
            }

            double interval = editInterval.RealValue;
            if (interval <= 0)
            {
                CPUserMessage.ShowError(DlgSubdivisionStrings.String6);
                return;
            }

            if (Subdivision != null)
            {
                Subdivision.Name = editName.Text;
                Subdivision.Description = editDescription.Text;
            }
            else
            {
                Subdivision = new CPSubdivision(name, editDescription.Text, initialProgressive, endProgressive, interval);
                // The subdivision is added before Subdivide runs, so a failure removes it again
                // and leaves the stakeout's list unchanged.
                stakeout.SubDivisions.Add(Subdivision);

                string error = "";
                if (!stakeout.Subdivide(Subdivision, ref error))
                {
                    CPUserMessage.Show(error);
                    stakeout.SubDivisions.Remove(Subdivision);
                    Subdivision = null;
                    return;
                }
            }

            ((CPGraphDoc)stakeout.HAlignment.Parent).Changed = true;

            // Reached only on success, after the owning document is flagged as changed.
            DialogResult = DialogResult.OK;
        }
    }
}
