// Stand-in for the UI control library: a one-line editor of a value described by a property descriptor. The value
// shows as text (through the descriptor's converter); text typed in is read back when the control validates. A
// value with a UI type editor or with standard values gets a drop-down button: the editor's own UI, or a list of the
// standard values, opens through the control's editor service.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Bentley.UI.Controls.WinForms
{
    public class TypeEditorControl : UserControl, ITypeDescriptorContext
    {
        private readonly TextBox m_textBox = new TextBox ();
        private readonly Button m_dropDownButton = new Button ();
        private EditorService m_editorService;
        private PropertyDescriptor m_propertyDescriptor;
        private object m_value;
        private bool m_readOnly;

        public TypeEditorControl () : this (null)
        {
        }

        public TypeEditorControl (EditorService editorService)
        {
            m_editorService = editorService;
            m_textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            m_textBox.Dock = DockStyle.Fill;
            m_dropDownButton.Dock = DockStyle.Right;
            m_dropDownButton.Width = 16;
            m_dropDownButton.Text = "v";
            m_dropDownButton.TabStop = false;
            m_dropDownButton.Visible = false;
            m_dropDownButton.Click += (s, e) => DropDown ();
            m_textBox.KeyDown += (s, e) =>
            {
                PreKeyDown?.Invoke (this, e);
                if (!e.Handled && !e.SuppressKeyPress)
                    OnKeyDown (e);
            };
            m_textBox.KeyPress += (s, e) => OnKeyPress (e);
            m_textBox.KeyUp += (s, e) => OnKeyUp (e);
            Controls.Add (m_textBox);
            Controls.Add (m_dropDownButton);
            Size = new Size (100, 20);
        }

        /// <summary>Raised for a key pressed in the text box before the control's own KeyDown.</summary>
        public event EventHandler<KeyEventArgs> PreKeyDown;

        public EditorService TypeEditorService
        {
            get { return m_editorService ?? (m_editorService = GetEditorService ()); }
        }

        protected virtual EditorService GetEditorService ()
        {
            return new EditorService (this);
        }

        public void InitializeControl (PropertyDescriptor propertyDescriptor, object defaultValue)
        {
            m_propertyDescriptor = propertyDescriptor;
            TypeConverter converter = Converter;
            m_dropDownButton.Visible = null != Editor || (null != converter && converter.GetStandardValuesSupported (this));
            Value = defaultValue;
        }

        public PropertyDescriptor PropertyDescriptor
        {
            get { return m_propertyDescriptor; }
        }

        public TypeConverter Converter
        {
            get { return m_propertyDescriptor?.Converter; }
        }

        private UITypeEditor m_editor;

        /// <summary>The editor the drop-down opens: the one set, else the property's.</summary>
        public UITypeEditor Editor
        {
            get { return m_editor ?? m_propertyDescriptor?.GetEditor (typeof (UITypeEditor)) as UITypeEditor; }
            set { m_editor = value; }
        }

        public virtual object Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                m_textBox.Text = GetValueAsText (value);
            }
        }

        public virtual string GetValueAsText (object value)
        {
            return null == value ? string.Empty : ConvertToString (value);
        }

        public string ConvertToString (object value)
        {
            TypeConverter converter = Converter;
            if (null != converter && converter.CanConvertTo (this, typeof (string)))
                return converter.ConvertToString (this, CultureInfo.CurrentCulture, value);
            return null == value ? string.Empty : value.ToString ();
        }

        /// <summary>The value the text stands for (null for no text); throws when the converter cannot read it.</summary>
        public object ConvertFromString (string text)
        {
            if (string.IsNullOrEmpty (text))
                return null;
            TypeConverter converter = Converter;
            if (null != converter && converter.CanConvertFrom (this, typeof (string)))
                return converter.ConvertFromString (this, CultureInfo.CurrentCulture, text);
            return text;
        }

        public TextBox TextBox
        {
            get { return m_textBox; }
        }

        public override string Text
        {
            get { return m_textBox.Text; }
            set { m_textBox.Text = value; }
        }

        public bool ReadOnly
        {
            get { return m_readOnly; }
            set
            {
                m_readOnly = value;
                m_textBox.ReadOnly = value;
                m_dropDownButton.Enabled = !value;
            }
        }

        public int SelectionStart
        {
            get { return m_textBox.SelectionStart; }
            set { m_textBox.SelectionStart = value; }
        }

        public int SelectionLength
        {
            get { return m_textBox.SelectionLength; }
            set { m_textBox.SelectionLength = value; }
        }

        /// <summary>Focuses the text box with the caret after the text.</summary>
        public void SelectTextBox ()
        {
            m_textBox.Focus ();
            m_textBox.SelectionStart = m_textBox.TextLength;
        }

        public void SelectAllTextBox ()
        {
            m_textBox.Focus ();
            m_textBox.SelectAll ();
        }

        /// <summary>Reads the typed text back as the value; text the converter cannot read keeps the focus here.</summary>
        protected override void OnValidating (CancelEventArgs e)
        {
            base.OnValidating (e);
            if (e.Cancel || m_readOnly || m_textBox.Text == GetValueAsText (m_value))
                return;
            try
            {
                Value = ConvertFromString (m_textBox.Text);
            }
            catch (Exception exception) when (exception is FormatException || exception is NotSupportedException || exception.InnerException is FormatException)
            {
                e.Cancel = true;
            }
        }

        private void DropDown ()
        {
            UITypeEditor editor = Editor;
            if (null != editor)
            {
                Value = editor.EditValue (this, this, m_value);
                return;
            }
            TypeConverter converter = Converter;
            ListBox list = new ListBox { IntegralHeight = true, BorderStyle = System.Windows.Forms.BorderStyle.None };
            foreach (object standardValue in (ICollection)converter.GetStandardValues (this))
                list.Items.Add (new StandardValue (standardValue, ConvertToString (standardValue)));
            list.Width = Math.Max (Width, 60);
            list.Height = Math.Min (list.Items.Count, 10) * list.ItemHeight + 4;
            list.Click += (s, e) =>
            {
                if (null != list.SelectedItem)
                    Value = ((StandardValue)list.SelectedItem).Value;
                TypeEditorService.CloseDropDown ();
            };
            TypeEditorService.DropDownControl (list);
        }

        private class StandardValue
        {
            public readonly object Value;
            private readonly string m_text;

            public StandardValue (object value, string text)
            {
                Value = value;
                m_text = text;
            }

            public override string ToString ()
            {
                return m_text;
            }
        }

        IContainer ITypeDescriptorContext.Container
        {
            get { return Container; }
        }

        object ITypeDescriptorContext.Instance
        {
            get { return this; }
        }

        bool ITypeDescriptorContext.OnComponentChanging ()
        {
            return !m_readOnly;
        }

        void ITypeDescriptorContext.OnComponentChanged ()
        {
        }

        object IServiceProvider.GetService (Type serviceType)
        {
            return typeof (IWindowsFormsEditorService) == serviceType ? TypeEditorService : GetService (serviceType);
        }

        /// <summary>Shows a type editor's drop-down or dialog for the control.</summary>
        public class EditorService : IWindowsFormsEditorService
        {
            private readonly TypeEditorControl m_parent;
            private ToolStripDropDown m_dropDown;

            public EditorService (TypeEditorControl parent)
            {
                m_parent = parent;
            }

            public TypeEditorControl Parent
            {
                get { return m_parent; }
            }

            /// <summary>Shows the control below the editor and returns once it closes.</summary>
            public virtual void DropDownControl (Control control)
            {
                m_dropDown = new ToolStripDropDown ();
                m_dropDown.Items.Add (new ToolStripControlHost (control) { AutoSize = false, Size = control.Size });
                m_dropDown.Show (m_parent, new Point (0, m_parent.Height));
                while (m_dropDown.Visible)
                    Application.DoEvents ();
            }

            public virtual void CloseDropDown ()
            {
                HideForm ();
            }

            public virtual void HideForm ()
            {
                if (null != m_dropDown && m_dropDown.Visible)
                    m_dropDown.Close ();
            }

            public virtual DialogResult ShowDialog (Form dialog)
            {
                return dialog.ShowDialog (m_parent);
            }
        }
    }
}
