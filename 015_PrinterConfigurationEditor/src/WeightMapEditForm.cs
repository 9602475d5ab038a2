/*
 * Edits the print width and units of the weight maps selected in the main form's list view,
 * reading them from and writing them back to the document's EC instance. The constructor scans the
 * selection and seeds m_selectedWidth and m_selectedUnits. If every scanned map agrees, the fields
 * start enabled; otherwise the check box starts indeterminate and the fields stay disabled until
 * it is checked. The unit combo and the text box keep the shared value current, and OK writes it
 * to the selected maps and refreshes their rows.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.MicroStation;
using Bentley.MicroStation.WinForms;
using Bentley.MicroStation.Print;
using Units = Bentley.Print.Units;
using Bentley.Internal.MicroStation.Interop;
using Bentley.ECObjects.Instance;

namespace PrinterConfigurationEditor
{
	internal class WeightMapEditForm : Bentley.MicroStation.WinForms.Adapter
	{
		/// <summary>
		/// Counts maps scanned before the first mismatch; it is only compared with 1 to drop the
		/// indeterminate state for a single selection.
		/// </summary>
		int						m_numSelections;
		double					m_selectedWidth;
		Units					m_selectedUnits;
		System.Windows.Forms.CheckBox		checkBoxDefinePrintWidth;
		System.Windows.Forms.Label			labelPrintWidth;
		System.Windows.Forms.Label			labelPrintWidthUnits;
		System.Windows.Forms.TextBox		textBoxPrintWidth;
		System.Windows.Forms.ComboBox		comboBoxPrintWidthUnits;
		System.Windows.Forms.Button			buttonOK;
		System.Windows.Forms.Button			buttonCancel;
		System.ComponentModel.Container		components;

        internal WeightMapEditForm()
		{
		
			InitializeComponent();

			SetHelpInfo( MdlConfigVar.GetExpandedConfigVar( "_USTN_HELPNAMESPACE" ), MdlConfigVar.GetExpandedConfigVar( "_USTN_HELPTAG_PRNCFGEDIT_WEIGHTMAPEDIT" ) );

			IECInstance ecInstance = MyApp.Doc.Instance;

			bool dataIsFresh = true;
			bool validPrintWidth = true;
			m_selectedWidth = 0.0;

			IEnumerator selectedIndexEnumerator = MyApp.Form.listViewWeightMaps.SelectedIndices.GetEnumerator();

			while ( selectedIndexEnumerator.MoveNext() )
			{
				int index = (int) selectedIndexEnumerator.Current;

				double width = ecInstance[ string.Format( "WeightMaps[{0}].Width", index ) ].DoubleValue;
				Units units = (Units) ecInstance[ string.Format( "WeightMaps[{0}].Units", index ) ].IntValue;

				// The first selected map seeds the shared value, and any later map that differs
				// stops the scan. For example, 0.5 in and 0.5 in stay valid, while 0.5 in and 12
				// mm make the check box indeterminate.
				if ( dataIsFresh )
				{
					m_selectedWidth = width;
					m_selectedUnits = units;
					dataIsFresh = false;
				}
				else if ( m_selectedWidth != width || m_selectedUnits != units )
				{
					validPrintWidth = false;
					break;
				}

				m_numSelections ++;
			}

			if ( 1 == m_numSelections )
			{
				this.checkBoxDefinePrintWidth.ThreeState = false;
			}

			if ( validPrintWidth )
			{
				this.checkBoxDefinePrintWidth.CheckState = CheckState.Checked;
				this.checkBoxDefinePrintWidth.Enabled = false;
				SetEnabledStates ( true );
			}
			else
			{
				this.checkBoxDefinePrintWidth.CheckState = CheckState.Indeterminate;
				this.checkBoxDefinePrintWidth.Enabled = true;
				SetEnabledStates ( false );
			}

			this.textBoxPrintWidth.Text = m_selectedWidth.ToString ( "G6" );
			// The units are already stored here, so for Inch, Millimeter or Device the change
			// handler finds them equal and returns without converting.
			this.comboBoxPrintWidthUnits.SelectedIndex = GetComboBoxIndexFromUnits ( m_selectedUnits );
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
				if ( this.components != null )
					this.components.Dispose();

			base.Dispose( disposing );
		}

		internal void buttonOK_Click ( object sender, System.EventArgs e )
		{
			// A still-indeterminate box writes nothing, so each map in a mixed selection keeps its
			// own width.
			if ( CheckState.Checked != this.checkBoxDefinePrintWidth.CheckState )
				return;

            IECInstance ecInstance = MyApp.Doc.Instance;

            IEnumerator selectedIndexEnumerator = MyApp.Form.listViewWeightMaps.SelectedIndices.GetEnumerator();

			while ( selectedIndexEnumerator.MoveNext() )
			{
				int index = (int) selectedIndexEnumerator.Current;

				double width;

				try
				{
					width = double.Parse ( this.textBoxPrintWidth.Text );
				}
				catch
				{
					continue;
				}

				// Device widths are rounded to the nearest whole number, so 3.6 becomes 4.
				if ( Units.Device == m_selectedUnits )
					width = (int) ( width + .5 );

				ecInstance[ string.Format( "WeightMaps[{0}].Width", index ) ].DoubleValue = width;
				ecInstance[ string.Format( "WeightMaps[{0}].Units", index ) ].IntValue = (int) m_selectedUnits;

				// Rewrites the row's index column and its width label so the list matches the
				// instance.
				MyApp.Form.listViewWeightMaps.Items[ index ].SubItems[ 0 ].Text = index.ToString();
				MyApp.Form.listViewWeightMaps.Items[ index ].SubItems[ 1 ].Text = string.Format( "{0:G6} {1}", width, MainForm.GetUnitsLabel ( m_selectedUnits ) );
			}
		}

		/// <summary>
		/// The order must match the combo's item order; any unit other than Inch or Millimeter
		/// shows as index 2, which maps back to Device.
		/// </summary>
		static int GetComboBoxIndexFromUnits ( Units units )
		{
			switch ( units )
			{
				case Units.Inch:
					return 0;
				case Units.Millimeter:
					return 1;
				default:
					return 2;
			}
		}

		static Units GetUnitsFromComboBoxIndex ( int index )
		{
			switch ( index )
			{
				case 0:
					return Units.Inch;
				case 1:
					return Units.Millimeter;
				default:
					return Units.Device;
			}
		}

		void SetEnabledStates ( bool isEnabled )
		{
			this.labelPrintWidth.Enabled = isEnabled;
			this.labelPrintWidthUnits.Enabled = isEnabled;
			this.textBoxPrintWidth.Enabled = isEnabled;
			this.comboBoxPrintWidthUnits.Enabled = isEnabled;
		}

		private void comboBoxPrintWidthUnits_SelectedIndexChanged ( object sender, System.EventArgs e )
		{
			Units newUnits = GetUnitsFromComboBoxIndex ( this.comboBoxPrintWidthUnits.SelectedIndex );

			if ( m_selectedUnits == newUnits )
				return;

			// Converts the held width so that switching units keeps the same physical size;
			// negative results are clamped to 0.
			m_selectedWidth = MyApp.Doc.ConvertUnits ( m_selectedWidth, m_selectedUnits, newUnits );

			if ( m_selectedWidth < 0 )
				m_selectedWidth = 0;

			m_selectedUnits = newUnits;

			this.textBoxPrintWidth.Text = m_selectedWidth.ToString ( "G6" );
		}

		private void textBoxPrintWidth_Leave ( object sender, System.EventArgs e )
		{
			try
			{
				// Unparsable text becomes 0 and negative values become 0. The text is reformatted
				// with G6, so "1.23456789" shows as "1.23457".
				m_selectedWidth = double.Parse ( this.textBoxPrintWidth.Text );

				if ( m_selectedWidth < 0 )
					m_selectedWidth = 0;
			}
			catch
			{
				m_selectedWidth = 0;
			}

			this.textBoxPrintWidth.Text = m_selectedWidth.ToString ( "G6" );
		}

		private void checkBoxDefinePrintWidth_CheckStateChanged ( object sender, System.EventArgs e )
		{
			// Unchecking is refused. Clicking from indeterminate lands on Unchecked, which is
			// forced to Checked, and the box is then disabled so the choice to overwrite stays
			// committed.
			if ( CheckState.Unchecked == this.checkBoxDefinePrintWidth.CheckState )
				this.checkBoxDefinePrintWidth.CheckState = CheckState.Checked;

			if ( CheckState.Checked == this.checkBoxDefinePrintWidth.CheckState )
			{
				this.checkBoxDefinePrintWidth.Enabled = false;
				SetEnabledStates ( true );
			}
		}

        #region Windows Form Designer generated code

        /// <summary>
        /// Layout and text come from resources. The check box is created three-state, and the
        /// constructor narrows it for single selections.
        /// </summary>
        private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WeightMapEditForm));
			this.labelPrintWidth = new System.Windows.Forms.Label();
			this.labelPrintWidthUnits = new System.Windows.Forms.Label();
			this.textBoxPrintWidth = new System.Windows.Forms.TextBox();
			this.comboBoxPrintWidthUnits = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.checkBoxDefinePrintWidth = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// labelPrintWidth
			// 
			this.labelPrintWidth.AccessibleDescription = resources.GetString("labelPrintWidth.AccessibleDescription");
			this.labelPrintWidth.AccessibleName = resources.GetString("labelPrintWidth.AccessibleName");
			this.labelPrintWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPrintWidth.Anchor")));
			this.labelPrintWidth.AutoSize = ((bool)(resources.GetObject("labelPrintWidth.AutoSize")));
			this.labelPrintWidth.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPrintWidth.Dock")));
			this.labelPrintWidth.Enabled = ((bool)(resources.GetObject("labelPrintWidth.Enabled")));
			this.labelPrintWidth.Font = ((System.Drawing.Font)(resources.GetObject("labelPrintWidth.Font")));
			this.labelPrintWidth.Image = ((System.Drawing.Image)(resources.GetObject("labelPrintWidth.Image")));
			this.labelPrintWidth.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrintWidth.ImageAlign")));
			this.labelPrintWidth.ImageIndex = ((int)(resources.GetObject("labelPrintWidth.ImageIndex")));
			this.labelPrintWidth.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPrintWidth.ImeMode")));
			this.labelPrintWidth.Location = ((System.Drawing.Point)(resources.GetObject("labelPrintWidth.Location")));
			this.labelPrintWidth.Name = "labelPrintWidth";
			this.labelPrintWidth.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPrintWidth.RightToLeft")));
			this.labelPrintWidth.Size = ((System.Drawing.Size)(resources.GetObject("labelPrintWidth.Size")));
			this.labelPrintWidth.TabIndex = ((int)(resources.GetObject("labelPrintWidth.TabIndex")));
			this.labelPrintWidth.Text = resources.GetString("labelPrintWidth.Text");
			this.labelPrintWidth.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrintWidth.TextAlign")));
			this.labelPrintWidth.Visible = ((bool)(resources.GetObject("labelPrintWidth.Visible")));
			// 
			// labelPrintWidthUnits
			// 
			this.labelPrintWidthUnits.AccessibleDescription = resources.GetString("labelPrintWidthUnits.AccessibleDescription");
			this.labelPrintWidthUnits.AccessibleName = resources.GetString("labelPrintWidthUnits.AccessibleName");
			this.labelPrintWidthUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPrintWidthUnits.Anchor")));
			this.labelPrintWidthUnits.AutoSize = ((bool)(resources.GetObject("labelPrintWidthUnits.AutoSize")));
			this.labelPrintWidthUnits.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPrintWidthUnits.Dock")));
			this.labelPrintWidthUnits.Enabled = ((bool)(resources.GetObject("labelPrintWidthUnits.Enabled")));
			this.labelPrintWidthUnits.Font = ((System.Drawing.Font)(resources.GetObject("labelPrintWidthUnits.Font")));
			this.labelPrintWidthUnits.Image = ((System.Drawing.Image)(resources.GetObject("labelPrintWidthUnits.Image")));
			this.labelPrintWidthUnits.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrintWidthUnits.ImageAlign")));
			this.labelPrintWidthUnits.ImageIndex = ((int)(resources.GetObject("labelPrintWidthUnits.ImageIndex")));
			this.labelPrintWidthUnits.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPrintWidthUnits.ImeMode")));
			this.labelPrintWidthUnits.Location = ((System.Drawing.Point)(resources.GetObject("labelPrintWidthUnits.Location")));
			this.labelPrintWidthUnits.Name = "labelPrintWidthUnits";
			this.labelPrintWidthUnits.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPrintWidthUnits.RightToLeft")));
			this.labelPrintWidthUnits.Size = ((System.Drawing.Size)(resources.GetObject("labelPrintWidthUnits.Size")));
			this.labelPrintWidthUnits.TabIndex = ((int)(resources.GetObject("labelPrintWidthUnits.TabIndex")));
			this.labelPrintWidthUnits.Text = resources.GetString("labelPrintWidthUnits.Text");
			this.labelPrintWidthUnits.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrintWidthUnits.TextAlign")));
			this.labelPrintWidthUnits.Visible = ((bool)(resources.GetObject("labelPrintWidthUnits.Visible")));
			// 
			// textBoxPrintWidth
			// 
			this.textBoxPrintWidth.AccessibleDescription = resources.GetString("textBoxPrintWidth.AccessibleDescription");
			this.textBoxPrintWidth.AccessibleName = resources.GetString("textBoxPrintWidth.AccessibleName");
			this.textBoxPrintWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxPrintWidth.Anchor")));
			this.textBoxPrintWidth.AutoSize = ((bool)(resources.GetObject("textBoxPrintWidth.AutoSize")));
			this.textBoxPrintWidth.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxPrintWidth.BackgroundImage")));
			this.textBoxPrintWidth.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxPrintWidth.Dock")));
			this.textBoxPrintWidth.Enabled = ((bool)(resources.GetObject("textBoxPrintWidth.Enabled")));
			this.textBoxPrintWidth.Font = ((System.Drawing.Font)(resources.GetObject("textBoxPrintWidth.Font")));
			this.textBoxPrintWidth.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxPrintWidth.ImeMode")));
			this.textBoxPrintWidth.Location = ((System.Drawing.Point)(resources.GetObject("textBoxPrintWidth.Location")));
			this.textBoxPrintWidth.MaxLength = ((int)(resources.GetObject("textBoxPrintWidth.MaxLength")));
			this.textBoxPrintWidth.Multiline = ((bool)(resources.GetObject("textBoxPrintWidth.Multiline")));
			this.textBoxPrintWidth.Name = "textBoxPrintWidth";
			this.textBoxPrintWidth.PasswordChar = ((char)(resources.GetObject("textBoxPrintWidth.PasswordChar")));
			this.textBoxPrintWidth.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxPrintWidth.RightToLeft")));
			this.textBoxPrintWidth.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxPrintWidth.ScrollBars")));
			this.textBoxPrintWidth.Size = ((System.Drawing.Size)(resources.GetObject("textBoxPrintWidth.Size")));
			this.textBoxPrintWidth.TabIndex = ((int)(resources.GetObject("textBoxPrintWidth.TabIndex")));
			this.textBoxPrintWidth.Text = resources.GetString("textBoxPrintWidth.Text");
			this.textBoxPrintWidth.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxPrintWidth.TextAlign")));
			this.textBoxPrintWidth.Visible = ((bool)(resources.GetObject("textBoxPrintWidth.Visible")));
			this.textBoxPrintWidth.WordWrap = ((bool)(resources.GetObject("textBoxPrintWidth.WordWrap")));
			this.textBoxPrintWidth.Leave += new System.EventHandler(this.textBoxPrintWidth_Leave);
			// 
			// comboBoxPrintWidthUnits
			// 
			this.comboBoxPrintWidthUnits.AccessibleDescription = resources.GetString("comboBoxPrintWidthUnits.AccessibleDescription");
			this.comboBoxPrintWidthUnits.AccessibleName = resources.GetString("comboBoxPrintWidthUnits.AccessibleName");
			this.comboBoxPrintWidthUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxPrintWidthUnits.Anchor")));
			this.comboBoxPrintWidthUnits.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxPrintWidthUnits.BackgroundImage")));
			this.comboBoxPrintWidthUnits.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxPrintWidthUnits.Dock")));
			this.comboBoxPrintWidthUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPrintWidthUnits.Enabled = ((bool)(resources.GetObject("comboBoxPrintWidthUnits.Enabled")));
			this.comboBoxPrintWidthUnits.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxPrintWidthUnits.Font")));
			this.comboBoxPrintWidthUnits.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxPrintWidthUnits.ImeMode")));
			this.comboBoxPrintWidthUnits.IntegralHeight = ((bool)(resources.GetObject("comboBoxPrintWidthUnits.IntegralHeight")));
			this.comboBoxPrintWidthUnits.ItemHeight = ((int)(resources.GetObject("comboBoxPrintWidthUnits.ItemHeight")));
			this.comboBoxPrintWidthUnits.Items.AddRange(new object[] {
																		 resources.GetString("comboBoxPrintWidthUnits.Items"),
																		 resources.GetString("comboBoxPrintWidthUnits.Items1"),
																		 resources.GetString("comboBoxPrintWidthUnits.Items2")});
			this.comboBoxPrintWidthUnits.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxPrintWidthUnits.Location")));
			this.comboBoxPrintWidthUnits.MaxDropDownItems = ((int)(resources.GetObject("comboBoxPrintWidthUnits.MaxDropDownItems")));
			this.comboBoxPrintWidthUnits.MaxLength = ((int)(resources.GetObject("comboBoxPrintWidthUnits.MaxLength")));
			this.comboBoxPrintWidthUnits.Name = "comboBoxPrintWidthUnits";
			this.comboBoxPrintWidthUnits.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxPrintWidthUnits.RightToLeft")));
			this.comboBoxPrintWidthUnits.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxPrintWidthUnits.Size")));
			this.comboBoxPrintWidthUnits.TabIndex = ((int)(resources.GetObject("comboBoxPrintWidthUnits.TabIndex")));
			this.comboBoxPrintWidthUnits.Text = resources.GetString("comboBoxPrintWidthUnits.Text");
			this.comboBoxPrintWidthUnits.Visible = ((bool)(resources.GetObject("comboBoxPrintWidthUnits.Visible")));
			this.comboBoxPrintWidthUnits.SelectedIndexChanged += new System.EventHandler(this.comboBoxPrintWidthUnits_SelectedIndexChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.AccessibleDescription = resources.GetString("buttonOK.AccessibleDescription");
			this.buttonOK.AccessibleName = resources.GetString("buttonOK.AccessibleName");
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOK.Anchor")));
			this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOK.Dock")));
			this.buttonOK.Enabled = ((bool)(resources.GetObject("buttonOK.Enabled")));
			this.buttonOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOK.FlatStyle")));
			this.buttonOK.Font = ((System.Drawing.Font)(resources.GetObject("buttonOK.Font")));
			this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
			this.buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.ImageAlign")));
			this.buttonOK.ImageIndex = ((int)(resources.GetObject("buttonOK.ImageIndex")));
			this.buttonOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOK.ImeMode")));
			this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOK.RightToLeft")));
			this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
			this.buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
			this.buttonOK.Text = resources.GetString("buttonOK.Text");
			this.buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.TextAlign")));
			this.buttonOK.Visible = ((bool)(resources.GetObject("buttonOK.Visible")));
			this.buttonOK.Click += new EventHandler(buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
			this.buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonCancel.Anchor")));
			this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
			this.buttonCancel.CausesValidation = false;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonCancel.Dock")));
			this.buttonCancel.Enabled = ((bool)(resources.GetObject("buttonCancel.Enabled")));
			this.buttonCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonCancel.FlatStyle")));
			this.buttonCancel.Font = ((System.Drawing.Font)(resources.GetObject("buttonCancel.Font")));
			this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
			this.buttonCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.ImageAlign")));
			this.buttonCancel.ImageIndex = ((int)(resources.GetObject("buttonCancel.ImageIndex")));
			this.buttonCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonCancel.ImeMode")));
			this.buttonCancel.Location = ((System.Drawing.Point)(resources.GetObject("buttonCancel.Location")));
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonCancel.RightToLeft")));
			this.buttonCancel.Size = ((System.Drawing.Size)(resources.GetObject("buttonCancel.Size")));
			this.buttonCancel.TabIndex = ((int)(resources.GetObject("buttonCancel.TabIndex")));
			this.buttonCancel.Text = resources.GetString("buttonCancel.Text");
			this.buttonCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.TextAlign")));
			this.buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
			// 
			// checkBoxDefinePrintWidth
			// 
			this.checkBoxDefinePrintWidth.AccessibleDescription = resources.GetString("checkBoxDefinePrintWidth.AccessibleDescription");
			this.checkBoxDefinePrintWidth.AccessibleName = resources.GetString("checkBoxDefinePrintWidth.AccessibleName");
			this.checkBoxDefinePrintWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxDefinePrintWidth.Anchor")));
			this.checkBoxDefinePrintWidth.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxDefinePrintWidth.Appearance")));
			this.checkBoxDefinePrintWidth.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxDefinePrintWidth.BackgroundImage")));
			this.checkBoxDefinePrintWidth.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintWidth.CheckAlign")));
			this.checkBoxDefinePrintWidth.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxDefinePrintWidth.Dock")));
			this.checkBoxDefinePrintWidth.Enabled = ((bool)(resources.GetObject("checkBoxDefinePrintWidth.Enabled")));
			this.checkBoxDefinePrintWidth.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxDefinePrintWidth.FlatStyle")));
			this.checkBoxDefinePrintWidth.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxDefinePrintWidth.Font")));
			this.checkBoxDefinePrintWidth.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxDefinePrintWidth.Image")));
			this.checkBoxDefinePrintWidth.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintWidth.ImageAlign")));
			this.checkBoxDefinePrintWidth.ImageIndex = ((int)(resources.GetObject("checkBoxDefinePrintWidth.ImageIndex")));
			this.checkBoxDefinePrintWidth.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxDefinePrintWidth.ImeMode")));
			this.checkBoxDefinePrintWidth.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxDefinePrintWidth.Location")));
			this.checkBoxDefinePrintWidth.Name = "checkBoxDefinePrintWidth";
			this.checkBoxDefinePrintWidth.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxDefinePrintWidth.RightToLeft")));
			this.checkBoxDefinePrintWidth.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxDefinePrintWidth.Size")));
			this.checkBoxDefinePrintWidth.TabIndex = ((int)(resources.GetObject("checkBoxDefinePrintWidth.TabIndex")));
			this.checkBoxDefinePrintWidth.Text = resources.GetString("checkBoxDefinePrintWidth.Text");
			this.checkBoxDefinePrintWidth.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintWidth.TextAlign")));
			this.checkBoxDefinePrintWidth.ThreeState = true;
			this.checkBoxDefinePrintWidth.Visible = ((bool)(resources.GetObject("checkBoxDefinePrintWidth.Visible")));
			this.checkBoxDefinePrintWidth.CheckStateChanged += new System.EventHandler(this.checkBoxDefinePrintWidth_CheckStateChanged);
			// 
			// WeightMapEditForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.buttonCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.checkBoxDefinePrintWidth);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.comboBoxPrintWidthUnits);
			this.Controls.Add(this.textBoxPrintWidth);
			this.Controls.Add(this.labelPrintWidthUnits);
			this.Controls.Add(this.labelPrintWidth);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "WeightMapEditForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);
		}
        #endregion
	}
}
