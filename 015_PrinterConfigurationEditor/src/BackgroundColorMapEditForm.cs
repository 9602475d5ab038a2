/*
 * Lets the user edit the background entry, index 255, of the document's color map, choosing
 * between the design's background color and an explicit print color. The constructor reads the
 * UseDesignBackgroundColor and PrintColor properties from MyApp.Doc.Instance into the two
 * checkboxes and m_selectedColor. It then sets m_isFormInitialized so the CheckedChanged and click
 * handlers start reacting. Each handler recalculates the opaque display color when needed and
 * calls SetEnabledStates, which keeps the checkboxes, label and color button consistent. Only
 * buttonOK_Click writes back: it sets or clears both properties and refreshes row 255 of the main
 * form's color map list view.
 */
namespace PrinterConfigurationEditor
{
using System;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Bentley.MicroStation.WinForms;
using Bentley.MicroStation.Print;
using Bentley.Internal.MicroStation.Interop;
using Bentley.ECObjects.Instance;

	internal class BackgroundColorMapEditForm : Adapter
	{
	    /// <summary>
	    /// Stays false while the constructor sets the checkbox states, so the handlers ignore the
	    /// CheckedChanged events raised during setup.
	    /// </summary>
	    private bool m_isFormInitialized;
		private System.Windows.Forms.CheckBox checkBoxUseDesignBackground;
		private System.Windows.Forms.CheckBox checkBoxDefinePrintColor;
		private System.Windows.Forms.Label labelPrintColor;
		private System.Windows.Forms.Button buttonPrintColor;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components;
        /// <summary>
        /// The RGB chosen by the user or read from PrintColor; it stays white (255,255,255) when
        /// the color map defines no print color.
        /// </summary>
        private Color m_selectedColor;
        /// <summary>
        /// Restored whenever the print color button is disabled, so the button does not keep
        /// showing a stale swatch.
        /// </summary>
        private Color m_originalButtonColor;
        /// <summary>
        /// Opaque copy of m_selectedColor shown as the color button's background; only
        /// CalculateEffectiveSelectiveColor refreshes it.
        /// </summary>
        private Color m_effectiveSelectedColor;

		internal BackgroundColorMapEditForm()
		{
			InitializeComponent();
            SetHelpInfo(MdlConfigVar.GetExpandedConfigVar("_USTN_HELPNAMESPACE"), MdlConfigVar.GetExpandedConfigVar("_USTN_HELPTAG_PRNCFGEDIT_BGCOLORMAPEDIT"));

            // save the original background color of the button
            m_originalButtonColor = this.buttonPrintColor.BackColor;

            // read the current values from the color map for the background and initialize the UI.
            // IMPORTANT: these may or may not be actually defined in the color map.
            IECInstance docInstance = MyApp.Doc.Instance;
            m_selectedColor = Color.FromArgb(255,255,255);

            // Read the color map UseDesignBackgroundColor value, and use it to initialize the
            // controls.  If that value is not defined, read the PrintColor value, and use it
            // if it is defined.
            IECPropertyValue val = docInstance.GetPropertyValue("ColorMaps[255].UseDesignBackgroundColor");
            // Only an integer value of 1 selects the design background; a missing value, a null
            // value or any other number falls through to reading PrintColor.
            if(null != val && !val.IsNull && 1 == val.IntValue)
            {
                // The color map says to use the current design background color
                this.checkBoxUseDesignBackground.Checked = true;
                this.checkBoxDefinePrintColor.Checked = false;
            }
            else
            {
                // The color map specifies a non-default background color.
                this.checkBoxUseDesignBackground.Checked = false;
                // Read the values from the color map if the PrintColor property is defined.
                val = docInstance.GetPropertyValue("ColorMaps[255].PrintColor");
                if(null != val && !val.IsNull)
                {
                    // the color map defines a value for the background color.  Initialize the
                    // form with that color value.
                    m_selectedColor = PrinterConfigurationUtil.GetColorFromString(val.StringValue);
                    this.checkBoxDefinePrintColor.Checked = true;
                }
                else
                {
                    this.checkBoxDefinePrintColor.Checked = false;
                }
            }

            // The Enabled state here is the one loaded from the designer resources; when it is
            // false, the effective color is not computed until a handler does it.
            if(this.checkBoxDefinePrintColor.Enabled)
                CalculateEffectiveSelectiveColor();

            // Set before the final SetEnabledStates, so any checkbox change that method makes is
            // handled like a user change.
            m_isFormInitialized = true;

            SetEnabledStates();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            // Owned components are disposed only on an explicit Dispose, not when called from a
            // finalizer.
            if(disposing)
            {
                if(null != components)
                {
			        components.Dispose();
                }
            }
			base.Dispose(disposing);
		}

        #region Set enable states
        /// <summary>
        /// Keeps the two checkboxes exclusive. With the design background checked, the print color
        /// controls are disabled and unchecked. With a defined print color checked, the design
        /// checkbox is disabled and unchecked, so the user must clear the print color checkbox
        /// before choosing the design background again.
        /// </summary>
        private void SetEnabledStates()
        {
            if(this.checkBoxUseDesignBackground.Checked)
            {
                this.checkBoxDefinePrintColor.Enabled = false;
                this.labelPrintColor.Enabled = false;
                this.buttonPrintColor.Enabled = false;
                // If the box was checked, this raises checkBoxDefinePrintColor_CheckedChanged,
                // which calls this method again; the nested call takes this same branch.
                this.checkBoxDefinePrintColor.Checked = false;

                this.buttonPrintColor.BackColor = m_originalButtonColor;
            }
            else
            {
                this.checkBoxDefinePrintColor.Enabled = true;
                if(this.checkBoxDefinePrintColor.Checked)
                {
                    this.checkBoxUseDesignBackground.Enabled = false;
                    this.checkBoxUseDesignBackground.Checked = false;
                    this.labelPrintColor.Enabled = true;
                    this.buttonPrintColor.Enabled = true;
                    // The button doubles as the swatch for the chosen print color.
                    this.buttonPrintColor.BackColor = m_effectiveSelectedColor;
                }
                else
                {
                    // at least one these checkboxes must be checked
                    this.checkBoxUseDesignBackground.Enabled = true;
                    this.labelPrintColor.Enabled = false;
                    this.buttonPrintColor.Enabled = false;
                    this.buttonPrintColor.BackColor = m_originalButtonColor;
                }
            }
        }
        #endregion

        #region Calculate "Effective" color
        /// <summary>
        /// Copies R, G and B of m_selectedColor and forces alpha to 255. For example, a selected
        /// (10, 20, 30) becomes ARGB (255, 10, 20, 30) on the button.
        /// </summary>
        private void CalculateEffectiveSelectiveColor()
        {
            int alpha = 255; // start with full opacity.
            int red = m_selectedColor.R;
            int green = m_selectedColor.G;
            int blue = m_selectedColor.B;
            m_effectiveSelectedColor = System.Drawing.Color.FromArgb(alpha, red, green, blue);
        }
        #endregion

        #region Event handling

        /// <summary>
	    /// Event handler for the checkbox for using the design background color.
	    /// </summary>
	    private void checkBoxUseDesignBackground_CheckedChanged(object sender, System.EventArgs e)
	    {
	        // Ignores the events raised while the constructor is still setting the checkboxes.
	        if (!m_isFormInitialized)
	            return;

            // Recalculates only when a print color is in use; otherwise SetEnabledStates shows the
            // original button color.
            if (checkBoxDefinePrintColor.CheckState == CheckState.Checked)
            {
                CalculateEffectiveSelectiveColor();
            }
	        SetEnabledStates();

	    }

	    /// <summary>
	    /// Event handler for the checkbox for using using a defined print color.
	    /// </summary>
	    private void checkBoxDefinePrintColor_CheckedChanged(object sender, System.EventArgs e)
	    {
	        if (!m_isFormInitialized)
	            return;

            if (checkBoxDefinePrintColor.CheckState == CheckState.Checked)
            {
                CalculateEffectiveSelectiveColor();
            }
	        SetEnabledStates();
	    }

	    /// <summary>
	    /// Event handler for the button with the background color.
	    /// </summary>
	    private void buttonPrintColor_Click(object sender, System.EventArgs e)
	    {
	        if (!m_isFormInitialized)
	            return;

	        ColorDialog dlg = new ColorDialog();
	        dlg.AllowFullOpen = true;
	        dlg.AnyColor = true;
	        dlg.FullOpen = true;
	        dlg.SolidColorOnly = true;

	        // Seeded with the current choice; a cancelled dialog leaves m_selectedColor and the
	        // controls unchanged.
	        dlg.Color = m_selectedColor;

            // use the this pointer here, to make the dialog modal with respect
            // to the dialog window
            // Make this modal on top of the background color maps edit window.
	        if (DialogResult.OK == dlg.ShowDialog(this))
	        {
	            m_selectedColor = dlg.Color;
                if (checkBoxDefinePrintColor.CheckState == CheckState.Checked)
                {
                    CalculateEffectiveSelectiveColor();
                }
	            SetEnabledStates();
	        }

	        dlg.Dispose();
        }

	    /// <summary>
	    /// Event handler for the OK button.  Update the color map from the UI.
	    /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
	    {
            // Update the list view for color maps
            ListViewItem listViewItem = MyApp.Form.listViewColorMaps.Items[255];

            IECInstance instance = MyApp.Doc.Instance;
            IECPropertyValue val;
            // if the use current background color is selected ...
            if (this.checkBoxUseDesignBackground.CheckState == CheckState.Checked)
            {
                // ... set the color map flag ...
                val = instance["ColorMaps[255].UseDesignBackgroundColor"];
                // Only the flag is set here; any PrintColor value already stored is left as it is.
                val.NativeValue = true;
                // Update the list view columns data
                listViewItem.SubItems[1].Text = MyApp.GetLocalizedString("FromDesign");
            }
	        else
	        {
	            // otherwise clear the selector bit
    	        val = instance.GetPropertyValue("ColorMaps[255].UseDesignBackgroundColor");
		        // Read with GetPropertyValue and null-checked, so clearing touches only a value
		        // that exists.
		        if(null != val && !val.IsNull)
		        {
                    val.SetToNull();
		        }
                // now see if the specified print color flag is set:
	            if (this.checkBoxDefinePrintColor.CheckState == CheckState.Checked)
	            {
	                // In that case, set the print color value:
	                val = instance["ColorMaps[255].PrintColor"];
                    int r = m_selectedColor.R;
                    int g = m_selectedColor.G;
                    int b = m_selectedColor.B;
                    int a = 0;
                    // The stored color gets alpha 0, not the 255 used for display. For example,
                    // (10, 20, 30) is stored from ARGB (0, 10, 20, 30), and the list cell shows
                    // "10, 20, 30".
                    Color printColor = System.Drawing.Color.FromArgb(a, r, g, b);
	                val.StringValue = PrinterConfigurationUtil.GetStringFromColor(printColor);
                    // Update the list view columns data
                    listViewItem.SubItems[1].Text = string.Format("{0}, {1}, {2}", r,g,b);
	            }
	            else
	            {
	                // The print color value should be cleared.
	                val = instance.GetPropertyValue("ColorMaps[255].PrintColor");
		            if(null != val && !val.IsNull)
		            {
		                // With neither box checked, both properties end up null and the list cell
		                // is emptied.
		                val.SetToNull();
		            }

                    // Update the list view columns data
                    listViewItem.SubItems[1].Text = string.Empty;
	            }
	        }
	    }
        #endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ResourceManager resources = new ResourceManager(typeof(BackgroundColorMapEditForm));
            this.buttonPrintColor = new System.Windows.Forms.Button();
            this.labelPrintColor = new System.Windows.Forms.Label();
            this.checkBoxDefinePrintColor = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.checkBoxUseDesignBackground = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // buttonPrintColor
            // 
            this.buttonPrintColor.AccessibleDescription = resources.GetString("buttonPrintColor.AccessibleDescription");
            this.buttonPrintColor.AccessibleName = resources.GetString("buttonPrintColor.AccessibleName");
            this.buttonPrintColor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonPrintColor.Anchor")));
            this.buttonPrintColor.BackColor = System.Drawing.SystemColors.Control;
            this.buttonPrintColor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonPrintColor.BackgroundImage")));
            this.buttonPrintColor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonPrintColor.Dock")));
            this.buttonPrintColor.Enabled = ((bool)(resources.GetObject("buttonPrintColor.Enabled")));
            this.buttonPrintColor.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonPrintColor.FlatStyle")));
            this.buttonPrintColor.Font = ((System.Drawing.Font)(resources.GetObject("buttonPrintColor.Font")));
            this.buttonPrintColor.Image = ((System.Drawing.Image)(resources.GetObject("buttonPrintColor.Image")));
            this.buttonPrintColor.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonPrintColor.ImageAlign")));
            this.buttonPrintColor.ImageIndex = ((int)(resources.GetObject("buttonPrintColor.ImageIndex")));
            this.buttonPrintColor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonPrintColor.ImeMode")));
            this.buttonPrintColor.Location = ((System.Drawing.Point)(resources.GetObject("buttonPrintColor.Location")));
            this.buttonPrintColor.Name = "buttonPrintColor";
            this.buttonPrintColor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonPrintColor.RightToLeft")));
            this.buttonPrintColor.Size = ((System.Drawing.Size)(resources.GetObject("buttonPrintColor.Size")));
            this.buttonPrintColor.TabIndex = ((int)(resources.GetObject("buttonPrintColor.TabIndex")));
            this.buttonPrintColor.Text = resources.GetString("buttonPrintColor.Text");
            this.buttonPrintColor.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonPrintColor.TextAlign")));
            this.buttonPrintColor.Visible = ((bool)(resources.GetObject("buttonPrintColor.Visible")));
            this.buttonPrintColor.Click += new System.EventHandler(this.buttonPrintColor_Click);
            // 
            // labelPrintColor
            // 
            this.labelPrintColor.AccessibleDescription = resources.GetString("labelPrintColor.AccessibleDescription");
            this.labelPrintColor.AccessibleName = resources.GetString("labelPrintColor.AccessibleName");
            this.labelPrintColor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPrintColor.Anchor")));
            this.labelPrintColor.AutoSize = ((bool)(resources.GetObject("labelPrintColor.AutoSize")));
            this.labelPrintColor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPrintColor.Dock")));
            this.labelPrintColor.Enabled = ((bool)(resources.GetObject("labelPrintColor.Enabled")));
            this.labelPrintColor.Font = ((System.Drawing.Font)(resources.GetObject("labelPrintColor.Font")));
            this.labelPrintColor.Image = ((System.Drawing.Image)(resources.GetObject("labelPrintColor.Image")));
            this.labelPrintColor.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrintColor.ImageAlign")));
            this.labelPrintColor.ImageIndex = ((int)(resources.GetObject("labelPrintColor.ImageIndex")));
            this.labelPrintColor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPrintColor.ImeMode")));
            this.labelPrintColor.Location = ((System.Drawing.Point)(resources.GetObject("labelPrintColor.Location")));
            this.labelPrintColor.Name = "labelPrintColor";
            this.labelPrintColor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPrintColor.RightToLeft")));
            this.labelPrintColor.Size = ((System.Drawing.Size)(resources.GetObject("labelPrintColor.Size")));
            this.labelPrintColor.TabIndex = ((int)(resources.GetObject("labelPrintColor.TabIndex")));
            this.labelPrintColor.Text = resources.GetString("labelPrintColor.Text");
            this.labelPrintColor.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrintColor.TextAlign")));
            this.labelPrintColor.Visible = ((bool)(resources.GetObject("labelPrintColor.Visible")));
            // 
            // checkBoxDefinePrintColor
            // 
            this.checkBoxDefinePrintColor.AccessibleDescription = resources.GetString("checkBoxDefinePrintColor.AccessibleDescription");
            this.checkBoxDefinePrintColor.AccessibleName = resources.GetString("checkBoxDefinePrintColor.AccessibleName");
            this.checkBoxDefinePrintColor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxDefinePrintColor.Anchor")));
            this.checkBoxDefinePrintColor.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxDefinePrintColor.Appearance")));
            this.checkBoxDefinePrintColor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxDefinePrintColor.BackgroundImage")));
            this.checkBoxDefinePrintColor.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintColor.CheckAlign")));
            this.checkBoxDefinePrintColor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxDefinePrintColor.Dock")));
            this.checkBoxDefinePrintColor.Enabled = ((bool)(resources.GetObject("checkBoxDefinePrintColor.Enabled")));
            this.checkBoxDefinePrintColor.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxDefinePrintColor.FlatStyle")));
            this.checkBoxDefinePrintColor.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxDefinePrintColor.Font")));
            this.checkBoxDefinePrintColor.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxDefinePrintColor.Image")));
            this.checkBoxDefinePrintColor.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintColor.ImageAlign")));
            this.checkBoxDefinePrintColor.ImageIndex = ((int)(resources.GetObject("checkBoxDefinePrintColor.ImageIndex")));
            this.checkBoxDefinePrintColor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxDefinePrintColor.ImeMode")));
            this.checkBoxDefinePrintColor.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxDefinePrintColor.Location")));
            this.checkBoxDefinePrintColor.Name = "checkBoxDefinePrintColor";
            this.checkBoxDefinePrintColor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxDefinePrintColor.RightToLeft")));
            this.checkBoxDefinePrintColor.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxDefinePrintColor.Size")));
            this.checkBoxDefinePrintColor.TabIndex = ((int)(resources.GetObject("checkBoxDefinePrintColor.TabIndex")));
            this.checkBoxDefinePrintColor.Text = resources.GetString("checkBoxDefinePrintColor.Text");
            this.checkBoxDefinePrintColor.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintColor.TextAlign")));
            this.checkBoxDefinePrintColor.Visible = ((bool)(resources.GetObject("checkBoxDefinePrintColor.Visible")));
            this.checkBoxDefinePrintColor.CheckedChanged += new System.EventHandler(this.checkBoxDefinePrintColor_CheckedChanged);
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
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // checkBoxUseDesignBackground
            // 
            this.checkBoxUseDesignBackground.AccessibleDescription = resources.GetString("checkBoxUseDesignBackground.AccessibleDescription");
            this.checkBoxUseDesignBackground.AccessibleName = resources.GetString("checkBoxUseDesignBackground.AccessibleName");
            this.checkBoxUseDesignBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxUseDesignBackground.Anchor")));
            this.checkBoxUseDesignBackground.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxUseDesignBackground.Appearance")));
            this.checkBoxUseDesignBackground.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxUseDesignBackground.BackgroundImage")));
            this.checkBoxUseDesignBackground.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxUseDesignBackground.CheckAlign")));
            this.checkBoxUseDesignBackground.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxUseDesignBackground.Dock")));
            this.checkBoxUseDesignBackground.Enabled = ((bool)(resources.GetObject("checkBoxUseDesignBackground.Enabled")));
            this.checkBoxUseDesignBackground.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxUseDesignBackground.FlatStyle")));
            this.checkBoxUseDesignBackground.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxUseDesignBackground.Font")));
            this.checkBoxUseDesignBackground.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxUseDesignBackground.Image")));
            this.checkBoxUseDesignBackground.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxUseDesignBackground.ImageAlign")));
            this.checkBoxUseDesignBackground.ImageIndex = ((int)(resources.GetObject("checkBoxUseDesignBackground.ImageIndex")));
            this.checkBoxUseDesignBackground.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxUseDesignBackground.ImeMode")));
            this.checkBoxUseDesignBackground.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxUseDesignBackground.Location")));
            this.checkBoxUseDesignBackground.Name = "checkBoxUseDesignBackground";
            this.checkBoxUseDesignBackground.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxUseDesignBackground.RightToLeft")));
            this.checkBoxUseDesignBackground.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxUseDesignBackground.Size")));
            this.checkBoxUseDesignBackground.TabIndex = ((int)(resources.GetObject("checkBoxUseDesignBackground.TabIndex")));
            this.checkBoxUseDesignBackground.Text = resources.GetString("checkBoxUseDesignBackground.Text");
            this.checkBoxUseDesignBackground.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxUseDesignBackground.TextAlign")));
            this.checkBoxUseDesignBackground.Visible = ((bool)(resources.GetObject("checkBoxUseDesignBackground.Visible")));
            this.checkBoxUseDesignBackground.CheckedChanged += new System.EventHandler(this.checkBoxUseDesignBackground_CheckedChanged);
            // 
            // BackgroundColorMapEditForm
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
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                           this.checkBoxUseDesignBackground,
                                                                           this.buttonPrintColor,
                                                                           this.labelPrintColor,
                                                                           this.checkBoxDefinePrintColor,
                                                                           this.buttonCancel,
                                                                           this.buttonOK});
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
            this.Name = "BackgroundColorMapEditForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);

        }
		#endregion
	}
}
