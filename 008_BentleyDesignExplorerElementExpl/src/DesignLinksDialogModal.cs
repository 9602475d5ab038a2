/*
 * Hosts the design-links picker in a modal MicroStation dialog. The constructor loads a localized
 * caption. CreateTopLevelForm supplies a 500×200 modal adapter as the host form. AddCustomControls
 * adds a bottom panel holding an OK button. ShowDialog calls the base ShowDialog and, only if it
 * returns 0, shows the adapter modally and then tears it down. TargetPickerState is a plain holder
 * of picker settings, with selectedNodesOut for results.
 */
namespace Bentley.DesignExplorer.ElementExplorer {
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	using System.Resources;
	using Bentley.DesignLinks;
	using Bentley.UI.Controls.WinForms;
	
	#region DesignLinksDialog
	public class DesignLinksDialogModal : DesignLinksDialog {
		public DesignLinksDialogModal(Bentley.DesignLinks.ILinkTree fileLinks, DialogType type, string basePath)
			: base(fileLinks, type, basePath) {
			m_OK = null;

			try {
				// Set Form caption.
				m_formName = ElementExplorer.Get ().GetLocalizedString ("FORM_NAME_LinkSetPicker");
			} catch {
				// If the caption lookup throws, the partly built dialog is disposed before the
				// exception is rethrown, so the caller never receives an object it must clean up.
				this.Dispose (true);
				throw;
			}
		}

		public override Form CreateTopLevelForm (GuiForm rootControl) {
			Bentley.MicroStation.WinForms.Adapter adapter = new Bentley.MicroStation.WinForms.Adapter();
			adapter.Size = new System.Drawing.Size (500, 200);
			adapter.Modal = true;
			return adapter;
		}

		// Override to create a modal form.
		public override int ShowDialog() {
			int status = base.ShowDialog();
			// A nonzero status from the base is returned as is, and the form is neither shown nor
			// torn down here.
			if (0 != status)
				return status;

			Bentley.MicroStation.WinForms.Adapter adapter = m_form.WinformsControl;
			adapter.Modal = true;
			adapter.AttachAsTopLevelForm (Bentley.MicroStation.SystemAddIn.Instance, true);
			adapter.ShowDialog();

			// make sure we tear down the toplevel form
			DestroyTopLevelForm();

			return 0;
		}

		protected override int AddCustomControls() {
			base.AddCustomControls();

			Bentley.MicroStation.WinForms.Adapter adapter = m_form.WinformsControl;

			// Construct OK control.
			m_OK = new System.Windows.Forms.Button();

			m_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			m_OK.Name = "OKButton";
			m_OK.TabIndex = 1;
			m_OK.Text = ElementExplorer.Get().GetLocalizedString("BUTTON_NAME_OK");
			m_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;

			System.Windows.Forms.Panel panel = new System.Windows.Forms.Panel();
			// The panel spans the client width and is 5 pixels taller than the button. The list
			// control loses that same height so the two stack within the client area.
			panel.Size = new Size (adapter.ClientSize.Width, m_OK.Height+5);

			m_projectIndexControl.WinformsControl.Size = new Size (m_projectIndexControl.WinformsControl.Width, adapter.ClientSize.Height - panel.Height);
			panel.Dock = System.Windows.Forms.DockStyle.Bottom;
			panel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;

			// position at bottom right corner of the dialog
			int OKButtonWidth = m_OK.Width;
			int OKButtonHeight = m_OK.Height;
			int panelWidth = panel.Width;
			int panelHeight = panel.Height;
			// The button is placed 10 pixels in from the panel's right and bottom edges, using the
			// panel size at this point.
			System.Drawing.Point OKLocation = new System.Drawing.Point (panelWidth - OKButtonWidth - 10, panelHeight - OKButtonHeight - 10);
			m_OK.Location = OKLocation;
			panel.Controls.Add (m_OK);
			panel.AutoSize = false;
			// With the button's DialogResult set to OK, pressing Enter or clicking it closes the
			// modal form with an OK result.
			adapter.AcceptButton = m_OK;
	
			m_form.AddControl(panel);
	
			return 0;
		}

		System.Windows.Forms.Button m_OK; // "OK" button.
	}
	#endregion // Class DesignLinksDialog

    /// <summary>
    /// Has no logic of its own: callers fill in the file-dialog settings and multi-select flag, and
    /// read chosen nodes back from selectedNodesOut.
    /// </summary>
    public class TargetPickerState
    {
        internal ILinkTree fileLinks;
        public ArrayList selectedNodesOut;
        public bool allowMultiSelect;
        public string fileOpenDialogTitle;
        public string fileOpenDefaultDir;
        public string fileOpenBasePath;
    }

}
