/*
 * Builds WinForms property-pane forms around a single EC instance. EditTextForm wraps the instance
 * in a one-list instance set and gives every writable string property an extended type whose
 * drop-down UI editor is MultilineTextEditor. It then forwards typing in any TextBox inside its
 * pane as InternalEditorTextChanging events. MultilineTextForm is a borderless child form driven
 * by an IWindowsFormsEditorService: it raises the static TextChanging event as text loads and
 * changes, raises it with null on Escape, and keeps the text on plain Return or on close.
 * MarkDetailForm is an abstract base that shows one instance in a pane filling a panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.MicroStation;
using Bentley.MicroStation.WinForms;
namespace Bentley.PrintPreparation
{
    /// <summary>
    /// This form allows a user to edit a text object.  The property grid will edit 
    /// all text properties and has a custom control to edit multi-line text.
    /// </summary>
    public class EditTextForm : MicroStation.WinForms.Adapter
        {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer m_splitContainer;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Sits in Panel2 beside label1 and is handed to callers through TextPreview; this form
        /// only lays it out and never draws into it.
        /// </summary>
        private PreviewControl m_previewControl;
        /// <summary>
        /// Built in the public constructor rather than InitializeComponent, and placed in Panel1 of
        /// the split container.
        /// </summary>
        private ECPropertyPane m_pane;

        ///<summary>
        /// InternalEditorTextChanging event
        ///</summary>    
        public event EventHandler<TextChangingEventArgs> InternalEditorTextChanging;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
            {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
            }

        private void InitializeComponent ()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditTextForm));
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.label1 = new System.Windows.Forms.Label();
            this.m_previewControl = new PreviewControl();
            // Layout is suspended on Panel2, the split container and the form so that the
            // assignments below do not each trigger a layout pass; it resumes in the reverse order
            // at the end.
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // ApplyResources reads size, dock and similar settings from the form's resources by
            // name; any assignment made after it overrides the resource value.
            resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
            this.m_splitContainer.Name = "m_splitContainer";
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.m_previewControl);
            this.m_splitContainer.Panel2.Controls.Add(this.label1);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_previewControl
            // 
            resources.ApplyResources(this.m_previewControl, "m_previewControl");
            // Moving focus to a control with CausesValidation false does not raise Validating on
            // the control losing focus, so clicking the preview leaves a grid editor unvalidated.
            this.m_previewControl.CausesValidation = false;
            this.m_previewControl.ChildSize = new System.Drawing.Size(0, 0);
            this.m_previewControl.Name = "m_previewControl";
            // 
            // EditTextForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_splitContainer);
            // Double buffering paints off screen first, which keeps the preview and pane from
            // flickering on repaint.
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditTextForm";
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.Panel2.PerformLayout();
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            }

        /// <summary>
        /// Only builds the designer layout; the public constructor chains here so m_splitContainer
        /// exists before the pane is added to it.
        /// </summary>
        private EditTextForm()
            {
            InitializeComponent();
            }

        /// <summary>
        /// Creates the form that edits the given instance.
        /// </summary>
        public EditTextForm(AddIn addin, ECInstance instance) : this()
            {
            // Dock.Fill makes the pane fill Panel1, so the Location and Size set below are
            // overridden as soon as layout runs.
            m_pane = new ECPropertyPane(null, null, null, "Bentley.PrintPreparation.EditTextForm", false, false, false, "statefilename", int.MaxValue);
            m_pane.SuspendLayout();
            m_pane.Name = "PrintPrepTextPropertyPane";
            m_pane.Location = new System.Drawing.Point(5, 5);
            m_pane.Size = new System.Drawing.Size(30, 25);
            m_pane.Dock = DockStyle.Fill;
            m_pane.TabIndex = 0;
            m_pane.SplitterSizingOption = Bentley.ECObjects.UI.MultiPropertyGrid.SplitterSizingType.ExcludeImageColumn;
            m_splitContainer.Panel1.Controls.Add(m_pane);
            m_pane.ResumeLayout(false);

            // One extended type instance is created and shared by all matching properties, so each
            // of them gets MultilineTextEditor as its drop-down editor.
            IECInstance extendedTypeInstance = ECPropertyPane.CreateExtendedType("Bentley.PrintPreparation.TextExtendedType");
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedTypeInstance, typeof(MultilineTextEditor));

            // Hook up the winforms editor to each of the string properties
            foreach (ECPropertyValue property in instance)
                {
                // A property is skipped if it is read-only or not a string; e.g. a writable string
                // and a read-only string get the editor on the first only.
                if (!property.Property.IsReadOnly && ECObjects.ECObjects.StringType == property.Type)
                    ECPropertyPane.SetExtendedType(property.Property, extendedTypeInstance);
                }

            // The pane takes a set of lists; here there is one list holding the single instance.
            ECInstanceListSet instanceSet = new ECInstanceListSet();
            ECInstanceList instanceList = new ECInstanceList();
            instanceList.Add(instance);
            instanceSet.Add(instanceList);
            m_pane.SetInstanceListSet(instanceSet);

            // The walk sees only the TextBoxes present in the pane once SetInstanceListSet has
            // run; TextBoxes the grid creates later are not hooked.
            AddTextChangedEventToTextBoxes(m_pane.Controls);

            // Attach as top level form
            AttachAsTopLevelForm(addin, true, Text);
            }

        /// <summary>
        /// Depth-first walk of the control tree; each call adds the handler again, so walking the
        /// same controls twice would raise the event twice per change.
        /// </summary>
        private void AddTextChangedEventToTextBoxes (Control.ControlCollection controlsCollection)
            {
            foreach (object obj in controlsCollection)
                {
                // Guards the cast, since the collection is enumerated as plain objects.
                if (obj is Control)
                    {
                    Control control = (Control)obj;

                    if (control is TextBox)
                        control.TextChanged += new EventHandler(PropertyGridTextBox_TextChanged);

                    // Recurses into every control, TextBoxes included, so nested TextBoxes at any
                    // depth are reached.
                    AddTextChangedEventToTextBoxes(control.Controls);
                    }
                }
            }

        private void PropertyGridTextBox_TextChanged (object sender, EventArgs e)
            {
            // No handler means nothing to raise; the sender check keeps the cast safe if the
            // method is hooked to another control.
            if (null != this.InternalEditorTextChanging && sender is TextBox)
                this.InternalEditorTextChanging.Invoke(this, new TextChangingEventArgs(((TextBox)sender).Text));
            }

        /// <summary>
        /// The preview control
        /// </summary>
        public PreviewControl TextPreview
            {
            get { return m_previewControl; }
            }

        /// <summary>
        /// The property pane
        /// </summary>
        public ECPropertyPane PropertyPane
            {
            get { return m_pane; }
            }
        }

    /// <summary>
    /// A simple form that will present a multiline editing experience to the user.
    /// </summary>
    public class MultilineTextForm : Form
        {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox m_textbox;

        /// <summary>
        /// TextChanging event
        /// </summary>
        public static event EventHandler<TextChangingEventArgs> TextChanging;

        /// <summary>
        /// The value callers read back; it is updated on plain Return and on close, not on each
        /// keystroke.
        /// </summary>
        private string m_multilineText;
        /// <summary>
        /// Used here only to close the drop-down when plain Return is pressed.
        /// </summary>
        private IWindowsFormsEditorService m_service;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
            {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
            }

        private void InitializeComponent ()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultilineTextForm));
            this.m_textbox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_textbox
            // 
            resources.ApplyResources(this.m_textbox, "m_textbox");
            this.m_textbox.Name = "m_textbox";
            this.m_textbox.TextChanged += new System.EventHandler(this.TextboxTextChanged);
            // PreviewKeyDown is where Return and Escape are handled below.
            this.m_textbox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Textbox_PreviewKeyDown);
            // 
            // MultilineTextForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_textbox);
            // No border, icon or taskbar entry, so the form shows only its text box when hosted
            // inside another control.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultilineTextForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.MultilineTextForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MultilineTextForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
            }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="initialText">Text to initialize.</param>
        /// <param name="editorService">The service that handles drop down lists.</param>
        public MultilineTextForm (string initialText, IWindowsFormsEditorService editorService)
            {
            InitializeComponent();

            // A form with TopLevel true cannot be added to another control; turning it off lets
            // the editor service host this form in its drop-down.
            this.TopLevel = false;

            m_service = editorService;
            m_multilineText = initialText;
            }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string MultilineText
            {
            get { return m_multilineText; }

            set { m_multilineText = value; }
            }

        private void MultilineTextForm_Load (object sender, EventArgs e)
            {
            // Setting Text fires TextboxTextChanged when the value differs, e.g. initial "A"
            // raises TextChanging once there and once again below; with null or empty text nothing
            // changes, so the call below is the only notification.
            m_textbox.Text = this.MultilineText;

            // This invocation gets the initial state of the text box
            if (null != TextChanging)
                TextChanging.Invoke(this, new TextChangingEventArgs(m_textbox.Text));
            }

        private void MultilineTextForm_FormClosed(object sender, FormClosedEventArgs e)
            {
            // Whatever closes the form, MultilineText ends up holding the textbox text at that
            // moment.
            this.MultilineText = m_textbox.Text;
            }

        private void Textbox_PreviewKeyDown (object sender, PreviewKeyDownEventArgs e)
            {
            // Only Return with no Shift, Ctrl or Alt commits and closes; modified Return falls
            // through and closes nothing.
            if (Keys.Return == e.KeyCode && false == e.Shift && false == e.Control && false == e.Alt)
                {
                m_multilineText = m_textbox.Text;
                m_service.CloseDropDown();
                }
            else if (Keys.Escape == e.KeyCode && null != TextChanging)
                {
                // Null text is a signal distinct from any typed text, including an empty string;
                // this branch only notifies and does not close the form.
                TextChanging.Invoke(this, new TextChangingEventArgs(null));
                }
            }

        private void TextboxTextChanged (object sender, EventArgs e)
            {
            // Update the editor with the current text
            if (null != TextChanging)
                TextChanging.Invoke(this, new TextChangingEventArgs(m_textbox.Text));
            }
        }

    /// <summary>
    /// General form for mark detail classes that will hold the property grid
    /// for the underlying element.
    /// </summary>
    public abstract class MarkDetailForm : MicroStation.WinForms.Adapter
        {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel m_panel;

        /// <summary>
        /// The property pane
        /// </summary>
        protected ECPropertyPane m_pane;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
            {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
            }

        private void InitializeComponent ()
            {
            // Resources are looked up under this abstract base type, not the derived class.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkDetailForm));
            this.m_panel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // m_panel
            // 
            resources.ApplyResources(this.m_panel, "m_panel");
            this.m_panel.Name = "m_panel";
            // 
            // MarkDetailForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MarkDetailForm";
            this.ResumeLayout(false);
            }

        /// <summary>
        /// Only builds the panel layout; the public constructor chains here so m_panel exists
        /// before the pane is added.
        /// </summary>
        private MarkDetailForm ()
            {
            InitializeComponent();
            }

        /// <summary>
        /// Creates the form showing the given instance.
        /// </summary>
        public MarkDetailForm (ECInstance instance) : this()
            {
            // Unlike EditTextForm, this constructor sets no extended types, hooks no text boxes
            // and does not attach the form as top level.
            m_pane = new Bentley.ECObjects.UI.ECPropertyPane(null, null, null, "Bentley.PrintPreparation.MarkDetailsForm", false, false, false, "statefilename", int.MaxValue);
            m_pane.SuspendLayout();
            m_pane.Name = "PrintPrepDetailsPropertyPane";
            m_pane.Location = new System.Drawing.Point(5, 5);
            m_pane.Size = new System.Drawing.Size(30, 25);
            m_pane.Dock = DockStyle.Fill;
            m_pane.TabIndex = 0;
            m_panel.Controls.Add(m_pane);
            m_pane.ResumeLayout(false);

            // Wraps the single instance in a one-list set, the shape SetInstanceListSet takes.
            ECInstanceListSet instanceSet = new ECInstanceListSet();
            ECInstanceList instanceList = new ECInstanceList();
            instanceList.Add(instance);
            instanceSet.Add(instanceList);
            m_pane.SetInstanceListSet(instanceSet);
            }
        }
    }
