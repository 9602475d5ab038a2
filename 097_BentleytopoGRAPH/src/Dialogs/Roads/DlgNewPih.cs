/*
 * Collects the name, X and Y coordinates and insertion position for a new PIH. The constructor
 * stores suggested values. The Load handler copies them into the controls and narrows the
 * insertion choices from the row counts. The OK handler validates the inputs and writes them back
 * to the public properties, which the caller reads once DialogResult is OK.
 */
using System;
using System.Windows.Forms;
using SysaNix;
using Bentley.topoGRAPH.Dialogs.DlgBasic;


namespace Bentley.topoGRAPH.Dialogs.Roads
{
    public partial class DlgNewPih : DlgParent
    {
        public double X { get; private set; }
        public double Y { get; private set; }
        public int InsertAt { get; private set; }
        public string PIHName { get; private set; }

        /// <summary>
        /// Both are read only in DlgNewPih_Load, where they decide which insertion positions the
        /// combo offers; currentRow -1 narrows the choices the same way as a single row.
        /// </summary>
        private int currentRow;
        private int rowCounter;

        #region Builders

        /// <summary>
        /// Builder for instances of this class
        /// </summary>
        protected DlgNewPih()
        {
            InitializeComponent();

            X = 0;
            Y = 0;
            currentRow = -1;
            rowCounter = 0;
            PIHName = "";
        }

        public DlgNewPih(double x, double y, int currentRow, int rowCounter, string suggestedName)
        {
            InitializeComponent();

            X = x;
            Y = y;
            InsertAt = 3;//Przy inicjalizacji insert at ustawiony jest na dodawanie PIH na końcu
            this.currentRow = currentRow;
            this.rowCounter = rowCounter;
            PIHName = suggestedName;
        }
        #endregion
        private void DlgNewPih_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;

            editEY.Value = Y;
            editNX.Value = X;


            // Each entry's value is the code later returned in InsertAt: 0 Begin, 1 Before, 2
            // After, 3 End. Removal runs from the highest index down so the lower indices stay
            // valid. With rowCounter 0 only End remains, with rowCounter 1 or currentRow -1 Begin
            // and End remain, and otherwise all four stay.
            comboInsert.Items.Add(DlgNewPihStrings.Begin, 0);
            comboInsert.Items.Add(DlgNewPihStrings.Before, 1);
            comboInsert.Items.Add(DlgNewPihStrings.After, 2);
            comboInsert.Items.Add(DlgNewPihStrings.End, 3);
            if(rowCounter==0)
            {//gdy pierwszy punkt jest dodawany to insert jest tylko na końcu i jest początkowym stanem równań
                comboInsert.Items.RemoveAt(2);
                comboInsert.Items.RemoveAt(1);
                comboInsert.Items.RemoveAt(0);
            }
            else if(rowCounter ==1 || currentRow==-1)
            {//gdy mamy tylko jeden punkt to można wstawić inserta albo przed albo po., Na końcu powinien pozostać insert na samym końcu
                comboInsert.Items.RemoveAt(2);
                comboInsert.Items.RemoveAt(1);
            }
            comboInsert.SelectedValue = InsertAt;
            editName.Text = PIHName;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The checks run in the order name, X, Y. The first failure shows its message and
            // returns without setting DialogResult, so the dialog stays open and the properties
            // keep their earlier values.
            if (editName.Text == "")
            {
                CPUserMessage.ShowError(DlgNewStrings.NameMustBeInformed, "", null, MessageBoxButtons.OK);
                return;
            }
            if (editNX.Value == null)
            {
                CPUserMessage.ShowError(DlgNewStrings.XMustBeInformed, "", null, MessageBoxButtons.OK);
                return;
            }
            if (editEY.Value == null)
            {
                CPUserMessage.ShowError(DlgNewStrings.YMustBeInformed, "", null, MessageBoxButtons.OK);
                return;
            }
            X = Convert.ToDouble(editNX.Value);
            Y = Convert.ToDouble(editEY.Value);
            InsertAt = Convert.ToInt32(comboInsert.SelectedValue);
            PIHName = editName.Text;

            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

    }
}
