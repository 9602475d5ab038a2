/*
 * Collects a section name and a load flag in a modal dialog; the OK handler rejects an empty name
 * with a warning, otherwise stores the name and checkbox state and closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using TortaTix;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    public partial class DlgSectionInfo : Dialogs.DlgBasic.DlgParent
    {
        private TortaTix.Roads.HorizontalAlignment.CPStakeout
            stakeOut;

        private bool LoadDlg { get; set; }
       
        private string SectionName { get; set; }

        public DlgSectionInfo(
            TortaTix.Roads.HorizontalAlignment.CPStakeout stakeOutDoc)
        {
            // Must run first so the controls exist; it also wires the Load and OK click handlers.
            InitializeComponent();
            stakeOut = stakeOutDoc;
        }

        private void DlgSectionInfo_Load(object sender, System.EventArgs e)
        {
           
        }



        //validación y traslado de información
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            // validación que no se quede el nombre en blanco
            if (editName.Text.Length < 1)
            {

                // Returning without setting DialogResult keeps the dialog open so the name can be
                // entered.
                SysaNix.CPUserMessage.Show(DlgSectionInfoStrings.String1,
                                           SysaNix.MessageType.Warning);

                return;
            }


            // Only Checked counts as true; Unchecked or Indeterminate give false.
            if (checkLoad.CheckState == CheckState.Checked)
            {
                LoadDlg = true;
            }
            else 
            {
                LoadDlg = false;
            }

            SectionName = editName.Text;
            // Lets the ShowDialog caller tell acceptance from the Cancel button, whose
            // DialogResult is Cancel.
            this.DialogResult = DialogResult.OK;           
            Close();
        }


        
    }
}
