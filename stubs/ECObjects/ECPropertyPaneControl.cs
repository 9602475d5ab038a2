// Stand-in for the EC property pane: the pane itself, a property grid showing the values of the instances it is
// given, one row a property, less those its presentation filters hide.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI
{
    public partial class ECPropertyPane : UserControl
    {
        private readonly ECFilterList m_filters;
        private readonly string m_requestor;
        private readonly PropertyGrid m_grid = new PropertyGrid ();

        public ECPropertyPane (ECInstanceListSet instanceListSet, ECFilterList filters, object hostData, string requestor, bool showCategories, bool showToolbar, bool showDescription, string stateFileName, int labelWidth)
        {
            m_filters = filters ?? new ECFilterList ();
            m_requestor = requestor;
            m_grid.Dock = DockStyle.Fill;
            m_grid.ToolbarVisible = showToolbar;
            m_grid.HelpVisible = showDescription;
            Controls.Add (m_grid);
            m_grid.SelectedGridItemChanged += OnSelectedGridItemChanged;
            SetInstanceListSet (instanceListSet);
        }

        public ECPropertyPane (ECInstanceListSet instanceListSet, ECFilterList filters, ECMenuProviderList menuProviders, string requestor, bool showCategories, bool showToolbar, bool showDescription, string stateFileName)
            : this (instanceListSet, filters, menuProviders, requestor, showCategories, showToolbar, showDescription, stateFileName, 0)
        {
        }

        public ECPropertyPane (ECInstanceListSet instanceListSet, ECFilterList filters)
            : this (instanceListSet, filters, null, null, true, true, true, null, 0)
        {
        }

        /// <summary>An empty pane; its instances are set later.</summary>
        public ECPropertyPane ()
            : this (new ECInstanceListSet (), null)
        {
        }

        private ECInstanceListSet m_instanceListSet;

        public event PropertySelectedChangedHandler PropertySelectedChanged;

        /// <summary>Whether the pane keeps the expanded state of categories from one instance to the next.</summary>
        public bool MergeState { get; set; }

        /// <summary>How the splitter between the label and value columns is sized.</summary>
        public Bentley.ECObjects.UI.MultiPropertyGrid.SplitterSizingType SplitterSizingOption { get; set; }

        /// <summary>The height that shows every row without scrolling.</summary>
        public int NaturalHeight
        {
            get { return (ShownValues.Count + 1) * (Font.Height + 4) + (m_grid.ToolbarVisible ? 25 : 0) + (m_grid.HelpVisible ? 60 : 0); }
        }

        /// <summary>Rebuilds the rows from the instances the pane shows.</summary>
        protected virtual void ReloadInstanceLists ()
        {
            SetInstanceListSet (m_instanceListSet);
        }

        public void ReloadProperties ()
        {
            ReloadInstanceLists ();
        }

        /// <summary>Shows the instances' current values again.</summary>
        public void RefreshProperties ()
        {
            m_grid.Refresh ();
        }

        /// <summary>Rebuilds the rows once the grid has ended the edit (the filters may answer differently now).</summary>
        private void ReloadAfterEdit ()
        {
            if (IsHandleCreated)
                BeginInvoke ((MethodInvoker)ReloadInstanceLists);
            else
                ReloadInstanceLists ();
        }

        private void OnSelectedGridItemChanged (object sender, SelectedGridItemChangedEventArgs e)
        {
            ECEnumerablePropertyDescriptor descriptor = e.NewSelection?.PropertyDescriptor as ECEnumerablePropertyDescriptor;
            if (null != descriptor && null != PropertySelectedChanged)
                foreach (IECPropertyValue value in descriptor)
                {
                    PropertySelectedChanged (this, new PropertySelectedChangedEventArgs (value));
                    break;
                }
        }

        /// <summary>The properties the pane shows now, after its filters.</summary>
        public List<IECPropertyValue> ShownValues { get; } = new List<IECPropertyValue> ();

        public void SetInstanceListSet (ECInstanceListSet instanceListSet)
        {
            m_instanceListSet = instanceListSet;
            ShownValues.Clear ();
            foreach (ECInstanceList list in instanceListSet ?? new ECInstanceListSet ())
                foreach (IECInstance instance in list)
                    if (null != instance)
                        foreach (IECPropertyValue value in instance)
                            if (!m_filters.Exists (f => PresentationFilterReturnValue.Hide == f.FilterProperty (m_requestor, "ECPropertyPane", null, null, null, value, instanceListSet)))
                                ShownValues.Add (value);
            m_grid.SelectedObject = new ValuesDescriptor (ShownValues, this);
        }

        /// <summary>Called before a value the user edits in the pane is set.</summary>
        public virtual void BeforePropertyChangeEventHandler (object senderIn, ECMultiInstanceChangeEventArgs argsIn)
        {
        }

        /// <summary>Called after a value the user edits in the pane is set.</summary>
        public virtual void AfterPropertyChangeEventHandler (object senderIn, ECMultiInstanceChangeEventArgs argsIn)
        {
        }

        /// <summary>A row of the pane: setting its value calls the pane's before- and after-change handlers around it.
        /// A struct's row shows its members' texts and opens into a row per member.</summary>
        private class PaneDescriptor : ECEnumerablePropertyDescriptor
        {
            private readonly ECPropertyPane m_pane;
            private readonly IECPropertyValue m_value;

            public PaneDescriptor (ECPropertyPane pane, IECPropertyValue value) : base (value.AccessString, value)
            {
                m_pane = pane;
                m_value = value;
            }

            public override TypeConverter Converter
            {
                get { return m_value.IsStruct ? new StructConverter (m_pane) : base.Converter; }
            }

            /// <summary>The display label of the property's category; the grid's own when it has none.</summary>
            public override string Category
            {
                get
                {
                    object category;
                    return m_value.Property.Attributes.TryGetValue ("Category", out category) && category is IECInstance ? ((IECInstance)category)["DisplayLabel"].StringValue : base.Category;
                }
            }

            public override object GetValue (object component)
            {
                return m_value.IsStruct ? m_value : base.GetValue (component);
            }

            public override void SetValue (object component, object value)
            {
                ECMultiInstanceChangeEventArgs args = new ECMultiInstanceChangeEventArgs (this);
                m_pane?.BeforePropertyChangeEventHandler (m_pane, args);
                base.SetValue (component, value);
                m_pane?.AfterPropertyChangeEventHandler (m_pane, args);
                if (null != m_pane && m_value.Property.Attributes.ContainsKey ("RequiresReload"))
                    m_pane.ReloadAfterEdit ();
            }
        }

        /// <summary>A struct value: shown as its members' texts, opened into its members' rows.</summary>
        private class StructConverter : ExpandableObjectConverter
        {
            private readonly ECPropertyPane m_pane;

            public StructConverter (ECPropertyPane pane)
            {
                m_pane = pane;
            }

            private static List<IECPropertyValue> Members (IECPropertyValue structValue)
            {
                List<IECPropertyValue> members = new List<IECPropertyValue> ();
                foreach (Bentley.ECObjects.Schema.IECProperty member in (Bentley.ECObjects.Schema.IECClass)structValue.Type)
                    members.Add (structValue.Instance[structValue.AccessString + "." + member.Name]);
                return members;
            }

            public override object ConvertTo (ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                IECPropertyValue structValue = value as IECPropertyValue;
                if (destinationType == typeof (string) && null != structValue)
                    return string.Join (", ", Members (structValue).ConvertAll (PropertyValueUtility.GetDefaultDisplayString).FindAll (text => text.Length > 0));
                return base.ConvertTo (context, culture, value, destinationType);
            }

            public override PropertyDescriptorCollection GetProperties (ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                return new PropertyDescriptorCollection (Members ((IECPropertyValue)value).ConvertAll (v => (PropertyDescriptor)new PaneDescriptor (m_pane, v)).ToArray ());
            }
        }

        private class ValuesDescriptor : CustomTypeDescriptor
        {
            private readonly List<IECPropertyValue> m_values;
            private readonly ECPropertyPane m_pane;

            public ValuesDescriptor (List<IECPropertyValue> values, ECPropertyPane pane = null)
            {
                m_values = values;
                m_pane = pane;
            }

            public override PropertyDescriptorCollection GetProperties (Attribute[] attributes)
            {
                return GetProperties ();
            }

            public override PropertyDescriptorCollection GetProperties ()
            {
                return new PropertyDescriptorCollection (m_values.ConvertAll (v => (PropertyDescriptor)new PaneDescriptor (m_pane, v)).ToArray ());
            }

            public override object GetPropertyOwner (PropertyDescriptor pd)
            {
                return this;
            }
        }
    }
}
