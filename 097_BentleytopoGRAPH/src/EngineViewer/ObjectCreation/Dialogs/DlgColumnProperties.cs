/*
 * Collects display settings for a grid column: title, width, alignment, value kind, decimal places
 * and angle unit. The constructor fills the combo boxes with text/value pairs before choosing
 * defaults, because selecting by value needs the items to exist. Picking a value kind in the type
 * combo shows or hides the precision and unit controls. Callers read the choices through the
 * properties once the dialog closes. Those properties convert between combo indexes and enum
 * values, so they depend on the item order set in FillComboBox.
 */
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using CPGraphic;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.EngineViewer.ObjectCreation.Dialogs
{
    public class DlgColumnProperties : DlgParent
    {
        #region Fields
        private GridEXColumn ActualColumn;
        private DataColumnCollection Columns;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelWidth;
        private System.Windows.Forms.Label labelAlignment;
        private System.Windows.Forms.Label labelType;
        private Janus.Windows.EditControls.UIComboBox uiComboBoxType;
        private System.Windows.Forms.Label labelPrecision;
        private Janus.Windows.EditControls.UIComboBox uiComboBoxUnit;
        private System.Windows.Forms.Label labelUnit;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private Janus.Windows.GridEX.EditControls.EditBox textBoxTitle;
        private Janus.Windows.GridEX.EditControls.NumericEditBox numericEditBoxWidth;
        private Janus.Windows.EditControls.UIComboBox uiComboBoxPrecision;
        private Janus.Windows.EditControls.UIComboBox uiComboBoxAlignment;
        #endregion Fields

        #region Constructor
        public DlgColumnProperties(DataColumnCollection columns, GridEXColumn column)
        {
            // This must run first because it creates the combo boxes that FillComboBox fills and
            // the next lines select in.
            InitializeComponent();
            FillComboBox();
            this.Columns = columns;
            ActualColumn = column;
            uiComboBoxAlignment.SelectedValue = ColumnPropertiesAligment.Left;
            // Selecting the default type goes through uiComboBoxType_SelectedIndexChanged, which
            // decides whether the precision and unit controls are visible at the start.
            uiComboBoxType.SelectedValue = ColumnPropertiesType.Text;
            // Index 0 is the item whose value is 0, so Precision starts at zero decimal places.
            uiComboBoxPrecision.SelectedIndex = 0;
            uiComboBoxUnit.SelectedValue = ColumnAngleUnit.Degrees;
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// Each item pairs a localized caption with an enum or int value, and SelectedValue lookups
        /// match against that value. Alignment is added as Left, Right, Center, and
        /// ColumnAligment's index mapping follows this order rather than the enum's numbers.
        /// </summary>
        private void FillComboBox()
        {
            //Formato
            uiComboBoxAlignment.Items.Add(new UIComboBoxItem(ObjectCreationDialogsStrings.AlignLeft, ColumnPropertiesAligment.Left));
            uiComboBoxAlignment.Items.Add(new UIComboBoxItem(ObjectCreationDialogsStrings.AlignRight, ColumnPropertiesAligment.Right));
            uiComboBoxAlignment.Items.Add(new UIComboBoxItem(ObjectCreationDialogsStrings.AlignCenter, ColumnPropertiesAligment.Center));

            //ColumnPropertiesType
            uiComboBoxType.Items.Add(new UIComboBoxItem(ObjectCreationDialogsStrings.TextType, ColumnPropertiesType.Text));
            uiComboBoxType.Items.Add(new UIComboBoxItem(ObjectCreationDialogsStrings.NumberType, ColumnPropertiesType.Number));
            uiComboBoxType.Items.Add(new UIComboBoxItem(ObjectCreationDialogsStrings.AngleType, ColumnPropertiesType.Angle));

            //Unidades
            uiComboBoxUnit.Items.Add(new UIComboBoxItem(ObjectCreationDialogsStrings.DegreeUnit, ColumnAngleUnit.Degrees));
            uiComboBoxUnit.Items.Add(new UIComboBoxItem(ObjectCreationDialogsStrings.GradianUnit, ColumnAngleUnit.Grades));

            //Precision
            for (int x = 0; x < 7; x++)
            {
                // This adds precision values 0 through 6. Caption, value and index are all equal,
                // so index 3 holds value 3.
                uiComboBoxPrecision.Items.Add(new UIComboBoxItem(x.ToString(), x));
            }
        }
        /// <summary>
        /// The label and its combo are toggled together so a caption never shows without its
        /// control.
        /// </summary>
        private void ShowPrecision(bool show)
        {
            this.labelPrecision.Visible = show;
            this.uiComboBoxPrecision.Visible = show;
        }
        private void ShowUnit(bool show)
        {
            this.labelUnit.Visible = show;
            this.uiComboBoxUnit.Visible = show;
        }
        #endregion Methods

        #region Controls Events
        /// <summary>
        /// Casting to int compares the selected type value with raw numbers: 1 shows only
        /// precision, 2 shows precision and unit, and any other value leaves both hidden.
        /// </summary>
        private void uiComboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When nothing is selected SelectedValue is null, and unboxing it to int would throw,
            // so the visibility is left as it is.
            if (uiComboBoxType.SelectedValue == null)
            {
                return;
            }
            int original = (int)this.uiComboBoxType.SelectedValue;
            // Both are hidden first so that switching from one type to another leaves no control
            // from the previous type visible.
            this.ShowPrecision(false);
            this.ShowUnit(false);
            switch (original)
            {
                case 1:
                    this.ShowPrecision(true);
                    break;
                case 2:
                    this.ShowPrecision(true);
                    this.ShowUnit(true);
                    break;
            }
        }
        private void buttonOk_Click(object sender, EventArgs e)
        { 
        }
        private void uiComboBoxPrecision_SelectedValueChanged(object sender, EventArgs e)
        {
            int precision = (int)this.uiComboBoxPrecision.SelectedValue;
        }
        #endregion Controls Events

        #region Properties
        public string Title
        {
            get
            {
                return this.textBoxTitle.Text;
            }
            set
            {
                this.textBoxTitle.Text = value;
            }
        }
        /// <summary>
        /// The getter parses the box's text with the current culture, so empty or non-numeric text
        /// throws FormatException.
        /// </summary>
        public double ColumnWidth
        {
            get
            {
                return double.Parse(this.numericEditBoxWidth.Text);
            }
            set
            {
                this.numericEditBoxWidth.Value = value;
            }
        }
        public ColumnPropertiesAligment ColumnAligment
        {
            get
            {
                // This maps index to enum using the FillComboBox order: 0 is Left, 1 is Right, 2
                // is Center, and no selection (-1) also gives Left. For example, Right has enum
                // value 3 but sits at index 1.
                switch (uiComboBoxAlignment.SelectedIndex)
                {
                    case 0:
                        return ColumnPropertiesAligment.Left;
                    case 1:
                        return ColumnPropertiesAligment.Right;
                    case 2:
                        return ColumnPropertiesAligment.Center;
                    default:
                        return ColumnPropertiesAligment.Left;
                }
            }
            set
            {
                ColumnPropertiesAligment aligment = value;
                // A value with no case, such as Empty, leaves the current selection unchanged.
                switch (aligment)
                {
                    case ColumnPropertiesAligment.Left:
                        this.uiComboBoxAlignment.SelectedIndex = 0;
                        break;
                    case ColumnPropertiesAligment.Right:
                        this.uiComboBoxAlignment.SelectedIndex = 1;
                        break;
                    case ColumnPropertiesAligment.Center:
                        this.uiComboBoxAlignment.SelectedIndex = 2;
                        break;
                }
            }
        }
        public ColumnPropertiesType ColumnType
        {
            get
            {
                switch (uiComboBoxType.SelectedIndex)
                {
                    case 2:
                        return ColumnPropertiesType.Angle;
                    case 1:
                        return ColumnPropertiesType.Number;
                    case 0:
                        return ColumnPropertiesType.Text;
                    default:
                        return ColumnPropertiesType.Text;
                }
            }
            set
            {
                // The enum's numeric value is used directly as the index, so this relies on that
                // enum's values matching the item order Text, Number, Angle.
                this.uiComboBoxType.SelectedIndex = (int)value;
            }
        }
        public int Precision
        {
            get
            {
                // The getter unboxes the selected item's value, and with no selection it fails.
                // The setter selects by value, so only 0 through 6 match an item.
                return (int)this.uiComboBoxPrecision.SelectedValue;
            }
            set
            {
                this.uiComboBoxPrecision.SelectedValue = value;
            }
        }
        public ColumnAngleUnit AngularUnit
        {
            get
            {
                // Index 0 maps to Degrees and index 1 to Grades, following FillComboBox; no
                // selection falls back to Degrees. The setter below uses the enum's number as the
                // index in the same way.
                switch (uiComboBoxUnit.SelectedIndex)
                {
                    case 0:
                        return ColumnAngleUnit.Degrees;
                    case 1:
                        return ColumnAngleUnit.Grades;
                    default:
                        return ColumnAngleUnit.Degrees;
                }
            }
            set
            {
                this.uiComboBoxUnit.SelectedIndex = (int)value;
            }
        }
        public GridEXColumn Column { get; set; }
        /// <summary>
        /// Empty has no combo item, so the ColumnAligment getter never returns it.
        /// </summary>
        public enum ColumnPropertiesAligment
        {
            Empty = 0,
            Left = 1,
            Center = 2,
            Right = 3
        };
        #endregion Properties

        #region Designer
        /// <summary>
        /// Releases the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This creates the controls and applies localized layout from resources. It wires the type
        /// and precision handlers. It also gives OK and Cancel their DialogResult values and sets
        /// them as the form's accept and cancel buttons, so either one closes the dialog with its
        /// result.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgColumnProperties));
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelWidth = new System.Windows.Forms.Label();
            this.labelAlignment = new System.Windows.Forms.Label();
            this.labelType = new System.Windows.Forms.Label();
            this.uiComboBoxType = new Janus.Windows.EditControls.UIComboBox();
            this.labelPrecision = new System.Windows.Forms.Label();
            this.uiComboBoxUnit = new Janus.Windows.EditControls.UIComboBox();
            this.labelUnit = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.textBoxTitle = new Janus.Windows.GridEX.EditControls.EditBox();
            this.numericEditBoxWidth = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.uiComboBoxPrecision = new Janus.Windows.EditControls.UIComboBox();
            this.uiComboBoxAlignment = new Janus.Windows.EditControls.UIComboBox();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            // 
            // labelWidth
            // 
            resources.ApplyResources(this.labelWidth, "labelWidth");
            this.labelWidth.Name = "labelWidth";
            // 
            // labelAlignment
            // 
            resources.ApplyResources(this.labelAlignment, "labelAlignment");
            this.labelAlignment.Name = "labelAlignment";
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            // 
            // uiComboBoxType
            // 
            this.uiComboBoxType.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            resources.ApplyResources(this.uiComboBoxType, "uiComboBoxType");
            this.uiComboBoxType.Name = "uiComboBoxType";
            this.uiComboBoxType.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiComboBoxType.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.uiComboBoxType.SelectedIndexChanged += new System.EventHandler(this.uiComboBoxType_SelectedIndexChanged);
            // 
            // labelPrecision
            // 
            resources.ApplyResources(this.labelPrecision, "labelPrecision");
            this.labelPrecision.Name = "labelPrecision";
            // 
            // uiComboBoxUnit
            // 
            this.uiComboBoxUnit.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            resources.ApplyResources(this.uiComboBoxUnit, "uiComboBoxUnit");
            this.uiComboBoxUnit.Name = "uiComboBoxUnit";
            this.uiComboBoxUnit.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiComboBoxUnit.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelUnit
            // 
            resources.ApplyResources(this.labelUnit, "labelUnit");
            this.labelUnit.Name = "labelUnit";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            resources.ApplyResources(this.textBoxTitle, "textBoxTitle");
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.textBoxTitle.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // numericEditBoxWidth
            // 
            this.numericEditBoxWidth.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            resources.ApplyResources(this.numericEditBoxWidth, "numericEditBoxWidth");
            this.numericEditBoxWidth.Name = "numericEditBoxWidth";
            this.numericEditBoxWidth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.numericEditBoxWidth.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericEditBoxWidth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // uiComboBoxPrecision
            // 
            this.uiComboBoxPrecision.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            resources.ApplyResources(this.uiComboBoxPrecision, "uiComboBoxPrecision");
            this.uiComboBoxPrecision.Name = "uiComboBoxPrecision";
            this.uiComboBoxPrecision.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiComboBoxPrecision.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.uiComboBoxPrecision.SelectedValueChanged += new System.EventHandler(this.uiComboBoxPrecision_SelectedValueChanged);
            // 
            // uiComboBoxAlignment
            // 
            this.uiComboBoxAlignment.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            resources.ApplyResources(this.uiComboBoxAlignment, "uiComboBoxAlignment");
            this.uiComboBoxAlignment.Name = "uiComboBoxAlignment";
            this.uiComboBoxAlignment.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiComboBoxAlignment.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // DlgColumnProperties
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.textBoxTitle);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelUnit);
            this.Controls.Add(this.uiComboBoxUnit);
            this.Controls.Add(this.uiComboBoxPrecision);
            this.Controls.Add(this.labelPrecision);
            this.Controls.Add(this.uiComboBoxType);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.labelAlignment);
            this.Controls.Add(this.uiComboBoxAlignment);
            this.Controls.Add(this.numericEditBoxWidth);
            this.Controls.Add(this.labelWidth);
            this.Controls.Add(this.labelTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgColumnProperties";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Designer
    }
}
