/*
 * Dialog that loads user-defined service notes from the path given to its constructor, lists them,
 * and exposes the chosen note through UserDefinedServNote; the Select button, wired as OK in the
 * designer, stays disabled until an entry is picked.
 */
using System;
using System.Windows.Forms;
using CPGraphic.Document.Settings.ServicingNotes;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Reporting
{
	public partial class DlgSelectUserDefinedSN : DlgParent
	{
		/// <summary>
		/// Null until a list entry is selected; afterwards it keeps the last pick.
		/// </summary>
		public CPUserDefServiceNote UserDefinedServNote { get; set; }

		#region [Private members]

		private string filePath = "";
		CPUserDefServiceNoteCollection userDefSNCollection = new CPUserDefServiceNoteCollection();

		#endregion

		public DlgSelectUserDefinedSN(string serviceNotePath)
			: base()
		{
			InitializeComponent();
			this.filePath = serviceNotePath; 
		}

		private void DlgSelectUserDefinedSN_Load(object sender, EventArgs e)
		{
			userDefSNCollection = CPUserDefServiceNoteCollection.Load(filePath);

			this.FillUserDefSNListControl();

			buttonSelect.Enabled = false;
		}

		private void FillUserDefSNListControl()
		{
			listBoxUserDefSN.Items.Clear();

			foreach (CPUserDefServiceNote sn in userDefSNCollection)
			{
				listBoxUserDefSN.Items.Add(sn);
			}
		}

		private void listBoxUserDefSN_SelectedValueChanged(object sender, EventArgs e)
		{
			// Index -1 means nothing selected, so the button state and stored note stay unchanged.
			if (listBoxUserDefSN.SelectedIndex > -1)
			{
				buttonSelect.Enabled = true;
				this.UserDefinedServNote = listBoxUserDefSN.SelectedItem as CPUserDefServiceNote;
			}
		}
	}
}
