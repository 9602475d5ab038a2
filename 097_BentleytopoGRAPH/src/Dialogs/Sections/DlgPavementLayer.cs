/*
 * Runs a modal dialog that creates or edits a CPPavementLayer: its name, type, start, end, height,
 * cut and fill slopes, step and follow-shoulder rule. The constructor stores the layer, and Load
 * fills the type list and then either copies the layer into the controls through SetValues or
 * seeds defaults for a new one. Changing the type enables or disables fields. Apply validates the
 * boxes in a fixed order, creates the layer if needed, writes the boxes back through GetValues and
 * closes with OK. Empty numeric boxes and layer values of PositiveInfinity are exchanged through
 * the SetEditValue and GetEditValue pair.
 */
using Bentley.MicroStation;
using SysaNix;
using TortaTix;
using TortaTix.Roads.Sections.Template;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    /// <summary>
    /// Form whose outcome is the DialogResult plus the Layer property. OK means Layer holds the
    /// applied values; Cancel leaves Layer as it was passed in.
    /// </summary>
    public class DlgPavementLayer : DlgBasic.DlgParent
    {
        private List<System.Drawing.Color> objectColor = new List<System.Drawing.Color>();
        
        /// <summary>
        /// Read by Load and by apply, and written by apply when it starts null. An existing layer
        /// is changed in place, so the caller's reference sees the edits after OK.
        /// </summary>
        public CPPavementLayer Layer { get; set; }

        /// <summary>
        /// Pass an existing layer to edit it in place, or null to create a new one on apply. The
        /// caller reads the result from Layer.
        /// </summary>
        public DlgPavementLayer(CPPavementLayer layer = null)
        {
            // The wait cursor stays set until the end of DlgPavementLayer_Load, covering control
            // creation and the first fill of the form.
            Cursor.Current = Cursors.WaitCursor;
            this.InitializeComponent();

            // Assigned after InitializeComponent. Nothing reads it until Load, so setting the
            // property before showing the form has the same effect.
            this.Layer = layer;
        }

        private void DlgPavementLayer_Load(object sender, EventArgs e)
        {
            // Each item pairs a localized caption with its enum value. The casts of SelectedValue
            // in apply and in the type handler depend on every item carrying a PavementLayerType.
            comboType.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(DlgPavementLayerStrings.Surface, PavementLayerType.Surface));
            comboType.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(DlgPavementLayerStrings.Shoulder, PavementLayerType.Shoulder));
            comboType.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(DlgPavementLayerStrings.Base, PavementLayerType.Base));
            comboType.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(DlgPavementLayerStrings.SubBase, PavementLayerType.SubBase));
            comboType.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(DlgPavementLayerStrings.SubGrade, PavementLayerType.SubGrade)); 

            // Load takes one of two paths: copy an existing layer into the controls, or seed
            // defaults and leave the type unselected for a new one.
            if (Layer != null)
            {
                // An existing layer cannot change type. Type decides which fields GetValues
                // writes, so switching it here would leave stale fields on the layer.
                this.comboType.ReadOnly = true;
                // Setting SelectedValue raises comboType_SelectedIndexChanged. That handler zeroes
                // and disables start and end for surface and shoulder, so SetValues must run after
                // it to show the layer's own values.
                this.comboType.SelectedValue = Layer.Type;

                // For surface and shoulder layers this writes the stored start and end into boxes
                // that the type handler has already disabled, so they show but cannot be edited.
                SetValues();

                // Only an existing shoulder layer reaches the code that turns on the step label
                // and box.
                if (Layer.Type == PavementLayerType.Shoulder)
                {
                    labelStep.Visible = true;
                    editStep.Visible = true;
                    // Shoulder and surface layers hide the follow-shoulder group, which matches
                    // GetValues never writing FollowShoulder for them.
                    groupSlope.Visible = false;
                }
                else if (Layer.Type == PavementLayerType.Surface)
                {
                    groupSlope.Visible = false;
                }
            }
            else
            {
                // A new layer starts with vertical slopes on every side, dx 0 and dy 1. Every
                // slope box must hold a value, because buttonApply rejects an empty one.
                SetEditValue(editLeftCutDx, 0);
                SetEditValue(editLeftCutDy, 1);
                SetEditValue(editRightCutDx, 0);
                SetEditValue(editRightCutDy, 1);

                SetEditValue(editLeftFillDx, 0);
                SetEditValue(editLeftFillDy, 1);
                SetEditValue(editRightFillDx, 0);
                SetEditValue(editRightFillDy, 1);

                // Higher is the default follow rule for a new layer.
                radioHigher.Checked = true;
            }

            // Restores the cursor set in the constructor, on both the edit path and the new-layer
            // path.
            Cursor.Current = Cursors.Arrow;
        }

        /// <summary>
        /// Copies the layer into the controls and is the reverse of GetValues. Its precondition is
        /// a non-null Layer, which Load checks before calling it.
        /// </summary>
        private void SetValues()
        {
            // The name is copied as stored, with no trimming.
            editName.Text = Layer.Name;

            // Each numeric field passes through SetEditValue, so a stored PositiveInfinity shows
            // as an empty box instead of a number.
            SetEditValue(editStart, Layer.Start);
            SetEditValue(editEnd, Layer.End);
            SetEditValue(editHeight, Layer.Height);
            SetEditValue(editLeftCutDx, Layer.LeftCutDx);
            SetEditValue(editLeftCutDy, Layer.LeftCutDy);
            SetEditValue(editRightCutDx, Layer.RightCutDx);
            SetEditValue(editRightCutDy, Layer.RightCutDy);
            SetEditValue(editLeftFillDx, Layer.LeftFillDx);
            SetEditValue(editLeftFillDy, Layer.LeftFillDy);
            SetEditValue(editRightFillDx, Layer.RightFillDx);
            SetEditValue(editRightFillDy, Layer.RightFillDy);

            // Step is shown only for shoulder layers. For other types editStep keeps the null it
            // gets in InitializeComponent.
            if (Layer.Type == PavementLayerType.Shoulder)
            {
                SetEditValue(editStep, Layer.Step);
            }

            // Only base, sub-base and subgrade layers load their follow-shoulder rule into the
            // radios.
            if (Layer.Type != PavementLayerType.Shoulder && Layer.Type != PavementLayerType.Surface)
            {
                // Anything other than ALWAYS or HIGHER selects Never, so an unexpected enum value
                // still leaves one radio checked.
                if (Layer.FollowShoulder == FollowShoulder.Always)
                {
                    radioAlways.Checked = true;
                }
                else if (Layer.FollowShoulder == FollowShoulder.Higher)
                {
                    radioHigher.Checked = true;
                }
                else
                {
                    radioNever.Checked = true;
                }
            }
        }

        /// <summary>
        /// Writes one numeric box. For example, 2.5 shows as 2.5, and PositiveInfinity clears the
        /// box.
        /// </summary>
        private void SetEditValue(Janus.Windows.GridEX.EditControls.NumericEditBox edit, double value)
        {
            // A layer value of PositiveInfinity shows as an empty box. GetEditValue maps empty
            // back to infinity.
            if (value == double.PositiveInfinity)
            {
                edit.Value = null;
            }
            else
            {
                edit.Value = value;
            }
        }

        /// <summary>
        /// Writes the controls back into Layer. apply calls it only after every check has passed
        /// and Layer exists. Fields shared by all types are always written, while Step and
        /// FollowShoulder depend on Layer.Type.
        /// </summary>
        private void GetValues()
        {
            Layer.Name = this.editName.Text;

            // Example: an empty start box gives PositiveInfinity here and is stored as 0, while a
            // typed 12.5 is stored as 12.5.
            double d = GetEditValue(editStart);
            // An empty start or end is stored as 0 rather than infinity. For surface and shoulder
            // layers these boxes are not checked on apply, so 0 is their usual value.
            Layer.Start = d == double.PositiveInfinity ? 0 : d;
            d = GetEditValue(editEnd);
            Layer.End = d == double.PositiveInfinity ? 0 : d;

            // Height and the slope values are stored as read, with no infinity fallback. The
            // checks in buttonApply reject nulls before this runs, so infinity cannot reach them
            // from here.
            Layer.Height = GetEditValue(editHeight);
            Layer.LeftCutDx = GetEditValue(editLeftCutDx);
            Layer.LeftCutDy = GetEditValue(editLeftCutDy);
            Layer.RightCutDx = GetEditValue(editRightCutDx);
            Layer.RightCutDy = GetEditValue(editRightCutDy);

            Layer.LeftFillDx = GetEditValue(editLeftFillDx);
            Layer.LeftFillDy = GetEditValue(editLeftFillDy);
            Layer.RightFillDx = GetEditValue(editRightFillDx);
            Layer.RightFillDy = GetEditValue(editRightFillDy);

            if (Layer.Type == PavementLayerType.Shoulder)
            {
                // Step is not checked on apply, so an empty box is stored as 0.
                d = GetEditValue(editStep);
                Layer.Step = d == double.PositiveInfinity ? 0 : d;
            }

            // Follow-shoulder is written only for base, sub-base and subgrade layers. Surface and
            // shoulder layers keep whatever value they already hold.
            if (Layer.Type != PavementLayerType.Shoulder && Layer.Type != PavementLayerType.Surface)
            {
                if (radioAlways.Checked == true)
                {
                    Layer.FollowShoulder = FollowShoulder.Always;
                }
                else if (radioHigher.Checked == true)
                {
                    Layer.FollowShoulder = FollowShoulder.Higher;
                }
                else
                {
                    // Any state other than Always or Higher, including no radio checked, is stored
                    // as NEVER.
                    Layer.FollowShoulder = FollowShoulder.Never;
                }
            }
        }

        /// <summary>
        /// Reads one numeric box and is the reverse of SetEditValue.
        /// </summary>
        private double GetEditValue(Janus.Windows.GridEX.EditControls.NumericEditBox edit)
        {
            if (edit.Value == null)
            {
                // PositiveInfinity marks an empty box. SetEditValue turns it back into null, so a
                // stored infinity round-trips to an empty field.
                return double.PositiveInfinity;
            }
            else
            {
                // Example: a box holding -2.5 gives 2.5. Apply rejects negatives in the checked
                // boxes first, so the magnitude matters mainly for the unchecked step box.
                double d = Convert.ToDouble(edit.Value);
                // Negative entries come back as their magnitude, so -2 and 2 store the same value.
                // Only null maps to PositiveInfinity; a typed value never does.
                return Math.Abs(d);
            }
        }

        /// <summary>
        /// Validates the form, then commits it to Layer. Any failed check shows one warning and
        /// returns before Layer is created or changed.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Type is required before the cast below. With no selection, SelectedValue cannot be
            // cast to PavementLayerType.
            if (this.comboType.SelectedIndex == -1)
            {
                CPUserMessage.ShowWarning(DlgPavementLayerStrings.String1, "", null, MessageBoxButtons.OK);
                return;
            }

            PavementLayerType type = (PavementLayerType)this.comboType.SelectedValue;

            // Only an empty name is rejected. A name made only of spaces has a length of at least
            // 1 and passes.
            if (this.editName.Text.Length < 1)
            {
                CPUserMessage.ShowWarning(DlgPavementLayerStrings.String2, "", null, MessageBoxButtons.OK);
                return;
            }

            // Each check stops at the first failure and shows one warning, so the user fixes one
            // field at a time in this order.
            if (editLeftCutDx.Value == null || Convert.ToDouble(editLeftCutDx.Value) < 0)
            {
                CPUserMessage.ShowWarning(DlgPavementLayerStrings.String3, "", null, MessageBoxButtons.OK);
                return;
            }
            if (editLeftCutDy.Value == null || Convert.ToDouble(editLeftCutDy.Value) < 0)
            {
                CPUserMessage.ShowWarning(DlgPavementLayerStrings.String4, "", null, MessageBoxButtons.OK);
                return;
            }

            if (editRightCutDx.Value == null || Convert.ToDouble(editRightCutDx.Value) < 0)
            {
                CPUserMessage.ShowWarning(DlgPavementLayerStrings.String5, "", null, MessageBoxButtons.OK);
                return;
            }
            if (editRightCutDy.Value == null || Convert.ToDouble(editRightCutDy.Value) < 0)
            {
                CPUserMessage.ShowWarning(DlgPavementLayerStrings.String6, "", null, MessageBoxButtons.OK);
                return;
            } 

            if (editLeftFillDx.Value == null || Convert.ToDouble(editLeftFillDx.Value) < 0)
            {
                CPUserMessage.ShowWarning(DlgPavementLayerStrings.String7, "", null, MessageBoxButtons.OK);
                return;
            }
            if (editLeftFillDy.Value == null || Convert.ToDouble(editLeftFillDy.Value) < 0)
            {
                CPUserMessage.ShowWarning(DlgPavementLayerStrings.String8, "", null, MessageBoxButtons.OK);
                return;
            } 

            if (editRightFillDx.Value == null || Convert.ToDouble(editRightFillDx.Value) < 0)
            {
                CPUserMessage.ShowWarning(DlgPavementLayerStrings.String9, "", null, MessageBoxButtons.OK);
                return;
            } 
            if (editRightFillDy.Value == null || Convert.ToDouble(editRightFillDy.Value) < 0)
            {
                CPUserMessage.ShowWarning(DlgPavementLayerStrings.String10, "", null, MessageBoxButtons.OK);
                return;
            }

            // The same surface and shoulder test appears in GetValues, SetValues and the type
            // handler, so the types that skip start and end validation match the types whose start
            // and end are forced to 0.
            if (type != PavementLayerType.Shoulder && type != PavementLayerType.Surface)
            {
                // Start and end are required only for base, sub-base and subgrade. For the other
                // types they are disabled and set to 0 when the type is chosen.
                if (editStart.Value == null || Convert.ToDouble(editStart.Value) < 0)
                {
                    CPUserMessage.ShowWarning(DlgPavementLayerStrings.String11, "", null, MessageBoxButtons.OK);
                    return;
                }
                if (editEnd.Value == null || Convert.ToDouble(editEnd.Value) < 0)
                {
                    CPUserMessage.ShowWarning(DlgPavementLayerStrings.String12, "", null, MessageBoxButtons.OK);
                    return;
                }
            }
            // Height is checked for every type. A height of 0 passes because only negative values
            // fail.
            if (editHeight.Value == null || Convert.ToDouble(editHeight.Value) < 0)
            {
                CPUserMessage.ShowWarning(DlgPavementLayerStrings.String13, "", null, MessageBoxButtons.OK);
                return;
            }
            // A new layer is created only after every check passes. Cancelling or failing a check
            // leaves Layer null for the caller.
            if (Layer == null)
            {
                // The new layer is built from the selected type, which becomes the Layer.Type that
                // GetValues tests.
                Layer = new CPPavementLayer(type);
            }

            // GetValues reads Layer.Type, so Layer must exist first.
            GetValues();

            // Setting DialogResult closes the modal dialog and reports success. A failed check
            // returns earlier and keeps the dialog open.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Copies the cut slopes onto the fill slopes on both sides, empty boxes included.
        /// </summary>
        private void buttonMakeThemSame_Click(object sender, EventArgs e)
        {
            // Copies the boxes' raw values, so a null cut box makes the matching fill box null,
            // and apply then rejects it at the fill checks.
            editLeftFillDx.Value = editLeftCutDx.Value;
            editLeftFillDy.Value = editLeftCutDy.Value;

            editRightFillDx.Value = editRightCutDx.Value;
            editRightFillDy.Value = editRightCutDy.Value;
        }

        /// <summary>
        /// Runs whenever the selection changes, including when Load sets SelectedValue for an
        /// existing layer. A new layer starts with no selection, so this first runs on the user's
        /// choice.
        /// </summary>
        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast requires a current selection. Every selection shown comes from the five
            // items added in Load.
            PavementLayerType type = (PavementLayerType)this.comboType.SelectedValue;

            // Surface and shoulder lock start and end at 0 and hide the follow-shoulder group.
            if (type == PavementLayerType.Surface || type == PavementLayerType.Shoulder)
            {
                this.editStart.Enabled = false;
                // Start and end are cleared to 0 so that a value entered for another type does not
                // carry over.
                this.editStart.Value = 0d;
                this.editEnd.Enabled = false;
                this.editEnd.Value = 0d;
                this.groupSlope.Visible = false;
            }
            else
            {
                // Switching back to base, sub-base or subgrade re-enables start and end but keeps
                // the 0 written on the earlier switch.
                this.editStart.Enabled = true;
                this.editEnd.Enabled = true;
                this.groupSlope.Visible = true;
            }
        }

        /// <summary>
        /// Designer dispose pattern: on an explicit dispose it releases the components container if
        /// one exists, then lets the base form release the controls.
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
        /// Builds the controls, applies localized layout and text from the form's resources, and
        /// wires the type, apply, copy-slopes and Load events. Every numeric box allows null and
        /// starts empty. Start, end, height and step show three decimals, and the slopes show two.
        /// buttonApply is the accept button, so Enter runs the apply checks. buttonCancel carries
        /// DialogResult.Cancel and is the cancel button, so a click or Escape closes the dialog
        /// without a handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPavementLayer));
            this.label2 = new System.Windows.Forms.Label();
            this.comboType = new Janus.Windows.EditControls.UIComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.editHeight = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label8 = new System.Windows.Forms.Label();
            this.editEnd = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editStart = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.uiGroupBox5 = new Janus.Windows.EditControls.UIGroupBox();
            this.buttonMakeThemSame = new Janus.Windows.EditControls.UIButton();
            this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.editRightCutDy = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editLeftCutDy = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editRightCutDx = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editLeftCutDx = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.uiGroupBox4 = new Janus.Windows.EditControls.UIGroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.editRightFillDy = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editLeftFillDy = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editRightFillDx = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editLeftFillDx = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.buttonApply = new Janus.Windows.EditControls.UIButton();
            this.editName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.editStep = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.labelStep = new System.Windows.Forms.Label();
            this.groupSlope = new Janus.Windows.EditControls.UIGroupBox();
            this.radioNever = new Janus.Windows.EditControls.UIRadioButton();
            this.radioHigher = new Janus.Windows.EditControls.UIRadioButton();
            this.radioAlways = new Janus.Windows.EditControls.UIRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).BeginInit();
            this.uiGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
            this.uiGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).BeginInit();
            this.uiGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupSlope)).BeginInit();
            this.groupSlope.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboType
            // 
            resources.ApplyResources(this.comboType, "comboType");
            this.comboType.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboType.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboType.Name = "comboType";
            this.comboType.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboType.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // editHeight
            // 
            resources.ApplyResources(this.editHeight, "editHeight");
            this.editHeight.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editHeight.DecimalDigits = 3;
            this.editHeight.Name = "editHeight";
            this.editHeight.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editHeight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editHeight.Value = null;
            this.editHeight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // editEnd
            // 
            resources.ApplyResources(this.editEnd, "editEnd");
            this.editEnd.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editEnd.DecimalDigits = 3;
            this.editEnd.Name = "editEnd";
            this.editEnd.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editEnd.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editEnd.Value = null;
            this.editEnd.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editStart
            // 
            resources.ApplyResources(this.editStart, "editStart");
            this.editStart.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editStart.DecimalDigits = 3;
            this.editStart.Name = "editStart";
            this.editStart.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editStart.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editStart.Value = null;
            this.editStart.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // uiGroupBox5
            // 
            resources.ApplyResources(this.uiGroupBox5, "uiGroupBox5");
            this.uiGroupBox5.Controls.Add(this.buttonMakeThemSame);
            this.uiGroupBox5.Controls.Add(this.uiGroupBox3);
            this.uiGroupBox5.Controls.Add(this.uiGroupBox4);
            this.uiGroupBox5.Name = "uiGroupBox5";
            this.uiGroupBox5.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox5.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // buttonMakeThemSame
            // 
            resources.ApplyResources(this.buttonMakeThemSame, "buttonMakeThemSame");
            this.buttonMakeThemSame.Name = "buttonMakeThemSame";
            this.buttonMakeThemSame.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonMakeThemSame.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonMakeThemSame.Click += new System.EventHandler(this.buttonMakeThemSame_Click);
            // 
            // uiGroupBox3
            // 
            resources.ApplyResources(this.uiGroupBox3, "uiGroupBox3");
            this.uiGroupBox3.Controls.Add(this.label3);
            this.uiGroupBox3.Controls.Add(this.label9);
            this.uiGroupBox3.Controls.Add(this.label4);
            this.uiGroupBox3.Controls.Add(this.label7);
            this.uiGroupBox3.Controls.Add(this.editRightCutDy);
            this.uiGroupBox3.Controls.Add(this.editLeftCutDy);
            this.uiGroupBox3.Controls.Add(this.editRightCutDx);
            this.uiGroupBox3.Controls.Add(this.editLeftCutDx);
            this.uiGroupBox3.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // editRightCutDy
            // 
            resources.ApplyResources(this.editRightCutDy, "editRightCutDy");
            this.editRightCutDy.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightCutDy.DecimalDigits = 2;
            this.editRightCutDy.Name = "editRightCutDy";
            this.editRightCutDy.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editRightCutDy.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRightCutDy.Value = null;
            this.editRightCutDy.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editLeftCutDy
            // 
            resources.ApplyResources(this.editLeftCutDy, "editLeftCutDy");
            this.editLeftCutDy.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftCutDy.DecimalDigits = 2;
            this.editLeftCutDy.Name = "editLeftCutDy";
            this.editLeftCutDy.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editLeftCutDy.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLeftCutDy.Value = null;
            this.editLeftCutDy.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editRightCutDx
            // 
            resources.ApplyResources(this.editRightCutDx, "editRightCutDx");
            this.editRightCutDx.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightCutDx.DecimalDigits = 2;
            this.editRightCutDx.Name = "editRightCutDx";
            this.editRightCutDx.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editRightCutDx.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRightCutDx.Value = null;
            this.editRightCutDx.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editLeftCutDx
            // 
            resources.ApplyResources(this.editLeftCutDx, "editLeftCutDx");
            this.editLeftCutDx.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftCutDx.DecimalDigits = 2;
            this.editLeftCutDx.Name = "editLeftCutDx";
            this.editLeftCutDx.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editLeftCutDx.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLeftCutDx.Value = null;
            this.editLeftCutDx.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // uiGroupBox4
            // 
            resources.ApplyResources(this.uiGroupBox4, "uiGroupBox4");
            this.uiGroupBox4.Controls.Add(this.label12);
            this.uiGroupBox4.Controls.Add(this.label10);
            this.uiGroupBox4.Controls.Add(this.label11);
            this.uiGroupBox4.Controls.Add(this.label13);
            this.uiGroupBox4.Controls.Add(this.editRightFillDy);
            this.uiGroupBox4.Controls.Add(this.editLeftFillDy);
            this.uiGroupBox4.Controls.Add(this.editRightFillDx);
            this.uiGroupBox4.Controls.Add(this.editLeftFillDx);
            this.uiGroupBox4.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox4.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // editRightFillDy
            // 
            resources.ApplyResources(this.editRightFillDy, "editRightFillDy");
            this.editRightFillDy.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightFillDy.DecimalDigits = 2;
            this.editRightFillDy.Name = "editRightFillDy";
            this.editRightFillDy.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editRightFillDy.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRightFillDy.Value = null;
            this.editRightFillDy.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editLeftFillDy
            // 
            resources.ApplyResources(this.editLeftFillDy, "editLeftFillDy");
            this.editLeftFillDy.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftFillDy.DecimalDigits = 2;
            this.editLeftFillDy.Name = "editLeftFillDy";
            this.editLeftFillDy.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editLeftFillDy.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLeftFillDy.Value = null;
            this.editLeftFillDy.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editRightFillDx
            // 
            resources.ApplyResources(this.editRightFillDx, "editRightFillDx");
            this.editRightFillDx.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightFillDx.DecimalDigits = 2;
            this.editRightFillDx.Name = "editRightFillDx";
            this.editRightFillDx.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editRightFillDx.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRightFillDx.Value = null;
            this.editRightFillDx.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editLeftFillDx
            // 
            resources.ApplyResources(this.editLeftFillDx, "editLeftFillDx");
            this.editLeftFillDx.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftFillDx.DecimalDigits = 2;
            this.editLeftFillDx.Name = "editLeftFillDx";
            this.editLeftFillDx.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editLeftFillDx.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLeftFillDx.Value = null;
            this.editLeftFillDx.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonApply.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // editName
            // 
            resources.ApplyResources(this.editName, "editName");
            this.editName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editName.Name = "editName";
            this.editName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // editStep
            // 
            resources.ApplyResources(this.editStep, "editStep");
            this.editStep.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editStep.DecimalDigits = 3;
            this.editStep.Name = "editStep";
            this.editStep.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editStep.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editStep.Value = null;
            this.editStep.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelStep
            // 
            resources.ApplyResources(this.labelStep, "labelStep");
            this.labelStep.Name = "labelStep";
            // 
            // groupSlope
            // 
            resources.ApplyResources(this.groupSlope, "groupSlope");
            this.groupSlope.Controls.Add(this.radioNever);
            this.groupSlope.Controls.Add(this.radioHigher);
            this.groupSlope.Controls.Add(this.radioAlways);
            this.groupSlope.Name = "groupSlope";
            this.groupSlope.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.groupSlope.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // radioNever
            // 
            resources.ApplyResources(this.radioNever, "radioNever");
            this.radioNever.Name = "radioNever";
            this.radioNever.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.radioNever.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // radioHigher
            // 
            resources.ApplyResources(this.radioHigher, "radioHigher");
            this.radioHigher.Name = "radioHigher";
            this.radioHigher.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.radioHigher.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // radioAlways
            // 
            resources.ApplyResources(this.radioAlways, "radioAlways");
            this.radioAlways.Name = "radioAlways";
            this.radioAlways.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.radioAlways.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // DlgPavementLayer
            // 
            this.AcceptButton = this.buttonApply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupSlope);
            this.Controls.Add(this.editStep);
            this.Controls.Add(this.labelStep);
            this.Controls.Add(this.editName);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.uiGroupBox5);
            this.Controls.Add(this.editHeight);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.editEnd);
            this.Controls.Add(this.editStart);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboType);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgPavementLayer";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgPavementLayer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).EndInit();
            this.uiGroupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
            this.uiGroupBox3.ResumeLayout(false);
            this.uiGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).EndInit();
            this.uiGroupBox4.ResumeLayout(false);
            this.uiGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupSlope)).EndInit();
            this.groupSlope.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Stays null in the code shown, so Dispose skips it and relies on the base form to dispose
        /// the controls.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Type selector whose items carry PavementLayerType values. Load makes it read-only for an
        /// existing layer.
        /// </summary>
        private Janus.Windows.EditControls.UIComboBox comboType;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editHeight;
        private System.Windows.Forms.Label label8;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editEnd;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editStart;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox3;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label4;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightCutDy;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftCutDy;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightCutDx;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftCutDx;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox4;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightFillDy;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftFillDy;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightFillDx;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftFillDx;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private Janus.Windows.EditControls.UIButton buttonApply;
        private Janus.Windows.EditControls.UIButton buttonMakeThemSame;
        /// <summary>
        /// Layer name. Apply requires at least one character.
        /// </summary>
        private Janus.Windows.GridEX.EditControls.EditBox editName;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        /// <summary>
        /// Step value, read and written only for shoulder layers. An empty box is stored as 0.
        /// </summary>
        private Janus.Windows.GridEX.EditControls.NumericEditBox editStep;
        private System.Windows.Forms.Label labelStep;
        /// <summary>
        /// Holds the Always, Higher and Never radios. It is hidden for surface and shoulder layers,
        /// whose follow-shoulder rule the dialog never writes.
        /// </summary>
        private Janus.Windows.EditControls.UIGroupBox groupSlope;
        private Janus.Windows.EditControls.UIRadioButton radioNever;
        private Janus.Windows.EditControls.UIRadioButton radioHigher;
        private Janus.Windows.EditControls.UIRadioButton radioAlways;
    }
}
