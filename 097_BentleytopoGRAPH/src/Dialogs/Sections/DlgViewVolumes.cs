using TortaTix.Roads.Sections.Volumes;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.Windowing;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
	/// <summary>
	/// Description of DlgViewVolumes.
	/// </summary>
	public partial class DlgViewVolumes : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
	{
		public DlgViewVolumes(CPVolumes volumes)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			// Volumes must be assigned after InitializeComponent, which creates the editor and
			// sets its Volumes to null; assigning earlier would hit a null field or be
			// overwritten.
			editVolumesControl.Volumes = volumes;
		}

		#region Control event handlers.
		
		void DlgViewVolumes_Load(object sender, EventArgs e)
		{
			// The designer also raises Load, so runtime-only setup belongs after this check.
			if (DesignMode)
				return;
		}
		#endregion

		#region Misc methods.
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// The base dialog's cleanup runs on both paths, including finalizer calls where
			// disposing is false.
			base.Dispose(disposing);
		}
		
		#endregion
	}
}
