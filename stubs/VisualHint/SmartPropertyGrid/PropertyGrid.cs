// Stand-in for the VisualHint smart property grid: the grid control. Rows (categories and properties bound to an
// object's members or holding their own value) are shown in a tree; a property's value is edited by editing its
// row's label, which is checked (validator, PropertyChanging) before it is written and reported (PropertyChanged).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VisualHint.SmartPropertyGrid
{
    public class PropertyGrid : UserControl, ISupportInitialize
    {
        // The designer brackets its settings with these; the grid applies each setting as it is made.
        public void BeginInit() { }

        public void EndInit() { }

        public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);
        public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
        public delegate void PropertyButtonClickedEventHandler(object sender, PropertyButtonClickedEventArgs e);
        public delegate void DisplayedValuesNeededEventHandler(object sender, DisplayedValuesNeededEventArgs e);

        public enum DisplayModes
        {
            Flat,
            FlatSorted,
            Categorized,
            CategorizedSorted
        }

        public enum DrawManagers
        {
            DefaultDrawManager,
            DotnetDrawManager,
            LightColorDrawManager,
            Office2003,
            Office2007
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyButtonClickedEventHandler PropertyButtonClicked;
        public event DisplayedValuesNeededEventHandler DisplayedValuesNeeded;

        private readonly TreeView tree;
        private readonly List<PropertyEnumerator> roots = new List<PropertyEnumerator>();
        private readonly Dictionary<int, PropertyEnumerator> byId = new Dictionary<int, PropertyEnumerator>();
        private int updateLevel;
        private int childId;

        public PropertyGrid()
        {
            tree = new TreeView();
            tree.Dock = DockStyle.Fill;
            tree.LabelEdit = true;
            tree.HideSelection = false;
            tree.BeforeLabelEdit += new NodeLabelEditEventHandler(tree_BeforeLabelEdit);
            tree.AfterLabelEdit += new NodeLabelEditEventHandler(tree_AfterLabelEdit);
            tree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(tree_NodeMouseDoubleClick);
            Controls.Add(tree);
            DisplayMode = DisplayModes.Categorized;
        }

        #region Appearance

        public DisplayModes DisplayMode { get; set; }
        public DrawManagers DrawingManager { get; set; }
        public bool ToolbarVisibility { get; set; }
        public bool CommentsVisibility { get; set; }
        public bool ShowAdditionalIndentation { get; set; }
        public Color ReadOnlyForeColor { get; set; }
        public Color PropertyLabelBackColor { get; set; }
        public Color PropertyValueBackColor { get; set; }
        public Color SelectedNotFocusedBackColor { get; set; }

        #endregion

        #region Building

        public PropertyEnumerator AppendRootCategory(int id, string name)
        {
            return Add(null, new Property(id, name, null));
        }

        public PropertyEnumerator AppendSubCategory(PropertyEnumerator underCategory, int id, string name)
        {
            return Add(underCategory, new Property(id, name, null));
        }

        /// <summary>A row bound to the public property memberName of container.</summary>
        public PropertyEnumerator AppendProperty(PropertyEnumerator underCategory, int id, string propName, object container, string memberName, string comment, params Attribute[] attributes)
        {
            PropertyEnumerator pe = Add(underCategory, new Property(id, memberName, new PropertyValue(container, memberName)));
            pe.Property.DisplayName = propName;
            pe.Property.Comment = comment;
            ApplyAttributes(pe, attributes);
            AppendChildren(pe);
            return pe;
        }

        /// <summary>
        /// A value whose converter is expandable (a point) gets a child row for each of its browsable properties;
        /// the children work on whatever object the row holds at the time.
        /// </summary>
        private void AppendChildren(PropertyEnumerator pe)
        {
            PropertyValue value = pe.Property.Value;
            object current = value.GetValue();
            TypeConverter converter = value.GetConverter();
            if (current == null || converter == null || !converter.GetPropertiesSupported())
                return;
            foreach (PropertyDescriptor descriptor in converter.GetProperties(current))
            {
                if (!descriptor.IsBrowsable)
                    continue;
                PropertyEnumerator child = Add(pe, new Property(--childId, descriptor.Name, new PropertyValue(value, descriptor)));
                child.Property.DisplayName = descriptor.DisplayName;
                child.Property.Comment = descriptor.Description;
            }
        }

        /// <summary>A row that holds its own value of the given type.</summary>
        public PropertyEnumerator AppendManagedProperty(PropertyEnumerator underCategory, int id, string propName, Type valueType, object defaultValue, string comment, params Attribute[] attributes)
        {
            PropertyEnumerator pe = Add(underCategory, new Property(id, propName, new PropertyValue(valueType, defaultValue)));
            pe.Property.Comment = comment;
            ApplyAttributes(pe, attributes);
            return pe;
        }

        public void Clear()
        {
            roots.Clear();
            byId.Clear();
            Refill();
        }

        public PropertyEnumerator FindProperty(int id)
        {
            PropertyEnumerator pe;
            return byId.TryGetValue(id, out pe) ? pe : null;
        }

        public void ExpandProperty(PropertyEnumerator propEnum, bool expand)
        {
            propEnum.Property.Expanded = expand;
            Refill();
        }

        public void ExpandAllProperties(bool expand)
        {
            foreach (PropertyEnumerator pe in byId.Values)
                pe.Property.Expanded = expand;
            Refill();
        }

        public void ShowProperty(PropertyEnumerator propEnum, bool show)
        {
            propEnum.Property.Visible = show;
            Refill();
        }

        public void SetManuallyDisabled(PropertyEnumerator propEnum, bool disabled)
        {
            propEnum.Property.Enabled = !disabled;
            Refill();
        }

        /// <summary>Selects the row of propEnum (its node) and gives the grid the focus; with edit, starts editing it.</summary>
        public void SelectAndFocusProperty(PropertyEnumerator propEnum, bool edit)
        {
            TreeNode node = FindNode(tree.Nodes, propEnum);
            if (node == null)
                return;
            tree.SelectedNode = node;
            node.EnsureVisible();
            tree.Focus();
            if (edit && Editable(propEnum))
                node.BeginEdit();
        }

        private static TreeNode FindNode(TreeNodeCollection nodes, PropertyEnumerator propEnum)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == propEnum)
                    return node;
                TreeNode found = FindNode(node.Nodes, propEnum);
                if (found != null)
                    return found;
            }
            return null;
        }

        public void BeginUpdate()
        {
            updateLevel++;
        }

        public void EndUpdate()
        {
            if (updateLevel > 0)
                updateLevel--;
            Refill();
        }

        private PropertyEnumerator Add(PropertyEnumerator parent, Property property)
        {
            PropertyEnumerator pe = new PropertyEnumerator(property, parent);
            if (parent == null)
                roots.Add(pe);
            byId[property.Id] = pe;
            Refill();
            return pe;
        }

        private static void ApplyAttributes(PropertyEnumerator pe, Attribute[] attributes)
        {
            if (attributes == null)
                return;
            foreach (Attribute a in attributes)
            {
                ReadOnlyAttribute ro = a as ReadOnlyAttribute;
                if (ro != null)
                    pe.Property.Value.ReadOnly = ro.IsReadOnly;
                DisplayNameAttribute dn = a as DisplayNameAttribute;
                if (dn != null)
                    pe.Property.DisplayName = dn.DisplayName;
                DescriptionAttribute de = a as DescriptionAttribute;
                if (de != null)
                    pe.Property.Comment = de.Description;
            }
        }

        #endregion

        #region Display

        /// <summary>The text a row shows for its value: the displayed value paired with it, else its converted text.</summary>
        public string GetDisplayedText(PropertyEnumerator propEnum)
        {
            PropertyValue value = propEnum.Property.Value;
            if (value == null)
                return string.Empty;
            object[] pairs = GetDisplayedValuePairs(propEnum);
            if (pairs != null)
            {
                object current = value.GetValue();
                for (int i = 0; i + 1 < pairs.Length; i += 2)
                    if (Equals(pairs[i], current))
                        return Convert.ToString(pairs[i + 1]);
            }
            return value.DisplayString;
        }

        private object[] GetDisplayedValuePairs(PropertyEnumerator propEnum)
        {
            DisplayedValuesNeededEventArgs e = new DisplayedValuesNeededEventArgs(propEnum);
            OnDisplayedValuesNeeded(e);
            return e.DisplayedValuePairs;
        }

        private void Refill()
        {
            if (updateLevel > 0)
                return;
            tree.BeginUpdate();
            tree.Nodes.Clear();
            foreach (PropertyEnumerator pe in roots)
                Fill(tree.Nodes, pe);
            tree.EndUpdate();
        }

        private void Fill(TreeNodeCollection nodes, PropertyEnumerator pe)
        {
            if (!pe.Property.Visible)
                return;
            TreeNode node = new TreeNode(RowText(pe));
            node.Tag = pe;
            node.ToolTipText = pe.Property.Comment;
            if (pe.Property.Font != null)
                node.NodeFont = pe.Property.Font;
            if (!pe.Property.Enabled || (pe.Property.Value != null && pe.Property.Value.ReadOnly))
                node.ForeColor = ReadOnlyForeColor.IsEmpty ? SystemColors.GrayText : ReadOnlyForeColor;
            nodes.Add(node);
            foreach (PropertyEnumerator child in pe.Children)
                Fill(node.Nodes, child);
            if (pe.Property.Expanded)
                node.Expand();
        }

        private string RowText(PropertyEnumerator pe)
        {
            if (pe.Property.Value == null)
                return pe.Property.DisplayName;
            return pe.Property.DisplayName + ": " + GetDisplayedText(pe);
        }

        #endregion

        #region Editing

        private static bool Editable(PropertyEnumerator pe)
        {
            return pe != null && pe.Property.Value != null && pe.Property.Enabled && !pe.Property.Value.ReadOnly;
        }

        private void tree_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (!Editable(e.Node.Tag as PropertyEnumerator))
                e.CancelEdit = true;
        }

        private void tree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The row is redrawn from the value, so the typed label itself is never kept.
            e.CancelEdit = true;
            if (e.Label == null)
                return;
            PropertyEnumerator pe = (PropertyEnumerator)e.Node.Tag;
            string prefix = pe.Property.DisplayName + ":";
            string text = e.Label.StartsWith(prefix) ? e.Label.Substring(prefix.Length).Trim() : e.Label.Trim();
            BeginInvoke(new MethodInvoker(delegate { CommitText(pe, text); }));
        }

        private void tree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            PropertyEnumerator pe = e.Node.Tag as PropertyEnumerator;
            if (Editable(pe))
            {
                PropertyButtonClickedEventArgs args = new PropertyButtonClickedEventArgs(pe);
                OnPropertyButtonClicked(args);
                if (args.PropertyChanged)
                {
                    OnPropertyChanged(new PropertyChangedEventArgs(pe));
                    Refill();
                }
            }
        }

        /// <summary>
        /// Writes text typed for a row: a displayed text maps back to its value, other text is converted to the
        /// row's type; the validator and PropertyChanging may refuse it. True when the value was written.
        /// </summary>
        private bool CommitText(PropertyEnumerator pe, string text)
        {
            PropertyValue value = pe.Property.Value;
            object newValue = null;
            bool found = false;
            object[] pairs = GetDisplayedValuePairs(pe);
            if (pairs != null)
            {
                for (int i = 0; i + 1 < pairs.Length && !found; i += 2)
                {
                    if (string.Equals(Convert.ToString(pairs[i + 1]), text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        newValue = pairs[i];
                        found = true;
                    }
                }
            }
            try
            {
                if (!found)
                    newValue = value.ConvertFromString(text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text);
                return false;
            }
            if (value.Validator != null)
            {
                value.Validator.Enumerator = pe;
                if (!value.Validator.Check(newValue, true))
                {
                    if (!string.IsNullOrEmpty(PropertyValidatorBase.Message))
                        MessageBox.Show(this, PropertyValidatorBase.Message, Text);
                    return false;
                }
            }
            PropertyChangingEventArgs changing = new PropertyChangingEventArgs(pe, newValue);
            OnPropertyChanging(changing);
            if (changing.Cancel)
            {
                Refill();
                return false;
            }
            value.SetValue(newValue);
            OnPropertyChanged(new PropertyChangedEventArgs(pe));
            Refill();
            return true;
        }

        #endregion

        #region Events

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        protected virtual void OnPropertyChanging(PropertyChangingEventArgs e)
        {
            if (PropertyChanging != null)
                PropertyChanging(this, e);
        }

        protected virtual void OnPropertyButtonClicked(PropertyButtonClickedEventArgs e)
        {
            if (PropertyButtonClicked != null)
                PropertyButtonClicked(this, e);
        }

        protected virtual void OnDisplayedValuesNeeded(DisplayedValuesNeededEventArgs e)
        {
            if (DisplayedValuesNeeded != null)
                DisplayedValuesNeeded(this, e);
        }

        #endregion
    }
}
